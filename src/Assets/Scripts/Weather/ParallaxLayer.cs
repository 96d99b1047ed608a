/*
 * Moves this layer by a fraction of the main camera's movement each frame, leaving z unchanged.
 */
using UnityEngine;

public class ParallaxLayer : MonoBehaviour
{
    public float parallaxFactor = 0.5f;  

    private Transform cam;               
    private Vector3 previousCamPos;       

    void Start()
    {
        cam = Camera.main.transform; 
        previousCamPos = cam.position; 
    }

    void LateUpdate()
    {
        Vector3 delta = cam.position - previousCamPos;
        // With a factor of 0.5, a camera step of 2 units moves the layer 1 unit.
        transform.position += new Vector3(delta.x * parallaxFactor, delta.y * parallaxFactor, 0);  
        previousCamPos = cam.position;  
    }
}
