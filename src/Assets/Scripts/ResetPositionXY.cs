using System.Collections;
using UnityEngine;

public class ResetPositionXY : MonoBehaviour
{
    public Transform startPosition; // Position to reset to when reaching the end position
    public Transform endPosition; // Position where the object is considered to have reached the end
    public Sprite[] sprites;
    public SpriteRenderer spriteRenderer; // Reference to the SpriteRenderer component

    private void Start()
    {
        // Start the coroutine to continuously check position and reset as needed
        StartCoroutine(CheckPositionRoutine());
    }

    private IEnumerator CheckPositionRoutine()
    {
        while (true)
        {
            // Check if the object has reached the end position
            if (transform.position.x == endPosition.position.x && transform.position.y == endPosition.position.y)
            {
                // Reset position
                ResetPositionAndSprite();
            }

            // Wait for 2 seconds before checking again
            yield return new WaitForSeconds(2f);
        }
    }

    private void ResetPositionAndSprite()
    {
        // Set the object's position to the start position
        transform.position = new Vector3(startPosition.position.x, startPosition.position.y, transform.position.z);
    }
}
