using UnityEngine;

public class RandomMovement : MonoBehaviour
{
    public float moveSpeed = 2.0f; // Adjust the movement speed as needed
    public float directionChangeTime = 2.0f; // Time in seconds to change direction

    private Vector2 movementDirection;

    private void Start()
    {
        // Start changing movement direction randomly
        InvokeRepeating("ChangeDirection", 0f, directionChangeTime);
    }

    private void Update()
    {
        // Move the GameObject in the current direction
        transform.position += (Vector3)movementDirection * moveSpeed * Time.deltaTime;
    }

    private void ChangeDirection()
    {
        // Randomly generate a new movement direction
        float randomX = Random.Range(-1f, 1f);
        float randomY = Random.Range(-1f, 1f);
        movementDirection = new Vector2(randomX, randomY).normalized;
    }
}
