using UnityEngine;

public class Parallax : MonoBehaviour
{
    public Transform[] backgrounds; // Array of all the background transforms
    public float smoothing = 1f; // How smooth the parallax effect is
    public float movementThreshold = 0.01f; // Threshold for camera movement
    public float[] parallaxScales; // Parallax scale for each background

    private Vector3 previousCameraPosition;
    private Camera mainCamera;

    private void Start()
    {
        mainCamera = Camera.main;
        previousCameraPosition = mainCamera.transform.position;

        // Ensure the parallaxScales array matches the backgrounds array
        if (parallaxScales.Length != backgrounds.Length)
        {
            // Defaults apply only when the lengths differ. The resize trims them or pads with
            // zeros: six backgrounds give 0.01, 0.05, 0.1, 1, 0, 0, and zero-scale layers never
            // move.
            parallaxScales = new float[] { 0.01f, 0.05f, 0.1f, 1f }; // Default scales if not set
            System.Array.Resize(ref parallaxScales, backgrounds.Length);
        }
    }

    /// <summary>
    /// LateUpdate runs after camera moves made in Update. Small moves under the threshold return
    /// early without resetting previousCameraPosition, so they add up until they pass it.
    /// </summary>
    private void LateUpdate()
    {
        // Calculate the delta movement of the camera
        Vector3 deltaCameraPosition = mainCamera.transform.position - previousCameraPosition;

        // Check if the camera movement exceeds the threshold
        if (deltaCameraPosition.sqrMagnitude < movementThreshold * movementThreshold)
            return;

        // A camera step of +2 on x with scale 0.1 gives an offset of -0.2. The Lerp applies only
        // smoothing * deltaTime of it, about 1.6% at 60 fps. The rest is dropped because
        // previousCameraPosition is reset below.
        for (int i = 0; i < backgrounds.Length; i++)
        {
            // Calculate the parallax effect based on camera movement and scale for each background
            float parallaxOffset = (previousCameraPosition.x - Camera.main.transform.position.x) * parallaxScales[i];

            // Calculate the target position for the background
            float backgroundTargetPositionX = backgrounds[i].position.x + parallaxOffset;

            // Maintain the original y and z positions
            Vector3 targetPosition = new Vector3(backgroundTargetPositionX, backgrounds[i].position.y, backgrounds[i].position.z);

            // Fade to the target position with smoothing
            backgrounds[i].position = Vector3.Lerp(backgrounds[i].position, targetPosition, smoothing * Time.deltaTime);
        }

        // Update the previous camera position
        previousCameraPosition = Camera.main.transform.position;
    }
}
