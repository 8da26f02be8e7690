/*
 * Shakes its transform. Trigger sets a shake amount, and each Update moves the object to a random
 * point on a sphere of that radius around the position recorded in Awake. The amount shrinks by
 * decreaseFactor per second until Stop restores that position.
 */
using UnityEngine;
/// <summary>
/// 震动类
/// </summary>
public class CameraShakeEffect : MonoBehaviour
{
    public float shakeAmount = 0.7f;
    public float decreaseFactor = 1.0f;
    private float shake;
    private bool isShaking;
    private Vector3 originalPos;

    void Awake()
    {
        originalPos = transform.position;
    }

    public void Trigger()
    {
        shake = shakeAmount;
        isShaking = true;
    }

    public void Trigger(float amount)
    {
        shake = amount;
        isShaking = true;
    }

    public void Stop()
    {
        shake = 0;
        transform.position = originalPos;
        isShaking = false;
    }

    void Update()
    {
        if (isShaking)
        {
            if (shake > 0)
            {
                transform.position = originalPos + Random.onUnitSphere * shake;
                // With the defaults 0.7 and 1.0, a plain Trigger shakes for about 0.7 seconds.
                shake -= Time.deltaTime * decreaseFactor;
            }
            else
            {
                Stop();
            }
        }
    }
}
