using UnityEngine;

public class MoveToPosition : MonoBehaviour
{
    public GameObject targetObject; // Public object to set the target for movement
    public float speed = 5f; // Movement speed

    void Update()
    {
        if (targetObject != null) // Check if targetObject is set
        {
            // Move towards targetObject's position
            transform.position = Vector2.MoveTowards(transform.position, targetObject.transform.position, speed * Time.deltaTime);
        }
    }
}
