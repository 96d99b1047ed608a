using UnityEngine;

public class CameraDrag : MonoBehaviour
{
    public Camera mainCamera;            // Reference to the camera
    public float dragSpeed = 2f;         // Speed multiplier for dragging
    public float smoothTime = 0.3f;      // Time for smooth stop
    public float keyboardMoveSpeed = 5f; // Speed for keyboard movement

    private Vector3 dragOrigin;
    private float minX;                  // Minimum X position
    private float maxX;                  // Maximum X position
    private Vector3 velocity = Vector3.zero; // For SmoothDamp
    public float moveSpeed = 5f;         // Speed at which to move between points
    private Vector3 targetPosition;      // Target position for smooth movement
    private bool isMoving;               // Track if the camera should move

    void Start()
    {
        minX = -26f;
        maxX = 10.3f;
    }

    void OnEnable()
    {
        PlayerManager.Instance.SetUpRoomCamera(this);
    }

    void LateUpdate()
    {
        HandleMouseDrag();

        // Move the camera smoothly towards the target position
        if (isMoving)
        {
            mainCamera.transform.position = Vector3.Lerp(mainCamera.transform.position, targetPosition, moveSpeed * Time.deltaTime);

            // Stop moving when close enough to the target position
            if (Vector3.Distance(mainCamera.transform.position, targetPosition) < 0.01f)
            {
                mainCamera.transform.position = targetPosition;
                isMoving = false; // Stop moving
            }
        }
    }

    void HandleMouseDrag()
    {
        // Right mouse button pressed (1)
        if (Input.GetMouseButtonDown(1))
        {
            // Capture initial mouse position when the drag begins
            dragOrigin = Input.mousePosition;
            return;
        }

        // Right mouse button held down (1)
        if (Input.GetMouseButton(1))
        {
            isMoving = false;

            // Calculate how much the mouse has moved
            float dragValue = (Input.mousePosition - dragOrigin).x / Screen.width;

            // Move the camera based on mouse drag
            Vector3 newPosition = mainCamera.transform.position + new Vector3(-dragValue * dragSpeed, 0, 0);

            // Use SmoothDamp for a soft stop when releasing the mouse button
            mainCamera.transform.position = Vector3.SmoothDamp(mainCamera.transform.position, newPosition, ref velocity, smoothTime);

            // Clamp the camera position within the allowed range
            ClampCameraPosition();

            // Update drag origin for next frame
            dragOrigin = Input.mousePosition;
        }
    }

    // Clamp the camera's X position to stay within the min and max bounds
    void ClampCameraPosition()
    {
        float clampedX = Mathf.Clamp(mainCamera.transform.position.x, minX, maxX);
        mainCamera.transform.position = new Vector3(clampedX, mainCamera.transform.position.y, mainCamera.transform.position.z);
    }

    // Helper function to set the target position and start movement
    private void SetTargetPosition(Vector3 newPosition)
    {
        targetPosition = newPosition;
        isMoving = true; // Set flag to start moving
    }

    public void CameraGoMid()
    {
        SetTargetPosition(new Vector3(0f, mainCamera.transform.position.y, mainCamera.transform.position.z));
    }

    public void CameraGoBedroom()
    {
        SetTargetPosition(new Vector3(-21f, mainCamera.transform.position.y, mainCamera.transform.position.z));
    }
    public void CameraGoBedroomShelf()
    {
        SetTargetPosition(new Vector3(-25.2f, mainCamera.transform.position.y, mainCamera.transform.position.z));
    }

    public void CameraGoMidLeft()
    {
        SetTargetPosition(new Vector3(-3f, mainCamera.transform.position.y, mainCamera.transform.position.z));
    }

    public void CameraGoRight()
    {
        SetTargetPosition(new Vector3(7f, mainCamera.transform.position.y, mainCamera.transform.position.z));
    }

    public void CameraGoLeft()
    {
        SetTargetPosition(new Vector3(-8f, mainCamera.transform.position.y, mainCamera.transform.position.z));
    }
}
