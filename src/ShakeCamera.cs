/*
 * Shakes the object's local position around where it sat when enabled, while a countdown in shake
 * stays above zero.
 */
using UnityEngine;

public class ShakeCamera : MonoBehaviour
{
    private Transform camTransform;

    public float shakeAmount = 0.7f;            // Desired amount of shake
    public float decreaseFactor = 1.0f;       // Desired amount of decrease
    /// <summary>
    /// Seconds of shake left at decreaseFactor 1: 0.5 gives about half a second.
    /// </summary>
    public float shake = 0f;                    // Leave at 0

    private Vector3 originalPos;

    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        // Position is captured on each enable and is where the object returns after shaking.
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
        if (shake > 0)
        {
            // Each frame moves to a random offset within a sphere of radius shakeAmount around the
            // saved position.
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            shake -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shake = 0f;
            // Once the countdown ends, the position is pinned back every frame.
            camTransform.localPosition = originalPos;
        }
    }
}
