using UnityEngine;
using UnityEngine.Rendering.Universal;

public class CandleLightFlicker : MonoBehaviour
{
    public Light2D light2D;
    public float minIntensity = 0.5f;
    public float maxIntensity = 1.5f;
    public float flickerSpeed = 0.1f; // Time it takes for one "blink" to complete

    private float targetIntensity; // Target intensity for smooth transition
    private float currentIntensity; // Current intensity of the light
    private float intensityVelocity; // Internal velocity used by SmoothDamp

    void Start()
    {
        currentIntensity = light2D.intensity;
        targetIntensity = currentIntensity; // Start with the current intensity as the target
    }

    void Update()
    {
        // Randomize the target intensity within the desired range
        if (Random.value < flickerSpeed) // Controls how often the target intensity changes
        {
            targetIntensity = Random.Range(minIntensity, maxIntensity); // Set a random target intensity
        }

        // Use SmoothDamp to gradually move the current intensity towards the target intensity
        currentIntensity = Mathf.SmoothDamp(currentIntensity, targetIntensity, ref intensityVelocity, flickerSpeed);

        // Apply the smoothed intensity to the light
        light2D.intensity = currentIntensity;
    }
}
