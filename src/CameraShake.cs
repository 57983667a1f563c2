using UnityEngine;

/// <summary>
/// Shakes the camera around where it stood when enabled, for shakeDuration seconds, then puts it
/// back there and turns itself off.
/// </summary>
public class CameraShake : MonoBehaviour
{
    public float shakeDuration = 0f;

    [SerializeField]
    private float shakeAmount = 0.3f;

    private Vector3 originalPos;

    void OnEnable()
    {
        originalPos = transform.position;
    }

    void Update()
    {
        if (shakeDuration > 0)
        {
            transform.position = originalPos + new Vector3(Random.Range(-shakeAmount, shakeAmount), Random.Range(-shakeAmount, shakeAmount), 0);
            shakeDuration -= Time.deltaTime;
        }
        else
        {
            shakeDuration = 0f;
            transform.position = originalPos;
            enabled = false;
        }
    }
}
