/*
 * Shakes a transform around the local position it had when enabled, for as long as shakeDuration
 * stays positive, then snaps it back. Setting shakeDuration starts a shake. It counts down at
 * decreaseFactor times elapsed seconds, so 0.5 with a factor of 1 lasts about half a second, with
 * offsets up to shakeAmount in any direction.
 */
using UnityEngine;

public class StaticCameraShake : MonoBehaviour
{

    public Transform camTransform;

    public float shakeDuration = 0f;
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;

    Vector3 originalPos;


    void Awake()
    {
        if (camTransform == null)
        {
            camTransform = GetComponent(typeof(Transform)) as Transform;
        }
    }

    void OnEnable()
    {
        // Captured on enable. The else branch rewrites this position every frame, so any other
        // change to the local position is undone on the next frame.
        originalPos = camTransform.localPosition;
    }

    void Update()
    {
		if(shakeDuration>0)
        {
            camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;

            shakeDuration -= Time.deltaTime * decreaseFactor;
        }
        else
        {
            shakeDuration = 0f;
            camTransform.localPosition = originalPos;
        }
    }
}
