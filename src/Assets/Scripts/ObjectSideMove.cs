using UnityEngine;

/// <summary>
/// Script for moving an object horizontally in a specified direction.
/// </summary>
public class ObjectSideMove : MonoBehaviour
{
    // Speed of movement
    /// <summary>
    /// Speed of movement.
    /// </summary>
    public float speed = 5f;

    // Direction of movement
    /// <summary>
    /// Direction of movement.
    /// </summary>
    public bool moveLeft;

    // Vector representing the direction of movement
    Vector3 moveDirection;

    void Start()
    {
        // Determine the movement direction based on the value of moveLeft
        moveDirection = moveLeft ? Vector3.right : Vector3.left;
    }

    void Update()
    {
        // Move the object in the specified direction at the specified speed
        transform.position += moveDirection * speed * Time.deltaTime;
    }

    /// <summary>
    /// Sets the direction of movement.
    /// </summary>
    /// <param name="newMoveLeft">True to move right, false to move left.</param>
    public void SetDirection(bool newMoveLeft)
    {
        // Update the movement direction
        moveLeft = newMoveLeft;
        moveDirection = moveLeft ? Vector3.right : Vector3.left;
    }
}
