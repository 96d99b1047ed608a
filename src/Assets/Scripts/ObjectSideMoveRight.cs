using UnityEngine;

/// <summary>
/// Script for moving an object horizontally to the right at a specified speed.
/// </summary>
public class ObjectSideMoveRight : MonoBehaviour
{
    // Speed of movement
    /// <summary>
    /// Speed of movement.
    /// </summary>
    public float speed = 5f;

    void Update()
    {
        // Move the object to the right at the specified speed
        transform.position += new Vector3(speed * Time.deltaTime, 0, 0);
    }
}
