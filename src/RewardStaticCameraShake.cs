/*
 * Shakes a transform around the local position captured on enable, then restores it.
 * SetCameraShake arms a one-second, 0.05-amplitude shake that Update counts down.
 */
using UnityEngine;

    public class RewardStaticCameraShake : MonoBehaviour
    {
        public Transform camTransform;
        public float shakeDuration;
        public float shakeAmount = 0.7f;
        public float decreaseFactor = 1.0f;

		private Vector3 originalPos;

        public void SetCameraShake()
        {
            shakeDuration = 1f;
            shakeAmount = 0.05f;
        }

        void Awake()
        {
            if (camTransform == null)
            {
                camTransform = (Transform)GetComponent(typeof(Transform));
            }
        }

        void OnEnable()
        {
            originalPos = camTransform.localPosition;
        }

        void Update()
        {
            if (shakeDuration > 0)
            {
                camTransform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
                // With decreaseFactor 1, a duration of 1 lasts about one second, and a factor of 2
                // halves it.
                shakeDuration -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                // Clamps overshoot below zero and holds the rest position.
                shakeDuration = 0f;
                camTransform.localPosition = originalPos;
            }
        }
    }
