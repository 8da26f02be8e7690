/*
 * Shakes this transform with the Inspector settings under an OutQuad ease, then rewinds so it
 * returns to its starting position.
 */
using UnityEngine;
using DG.Tweening;

public class DoShake : MonoBehaviour
{
    public float duration;
    public float strength;
    public int vibrato;
    [Range(0, 90)]
    public float randomness;
    public void ShakeSelf()
    {

        transform.DOShakePosition(duration, strength, vibrato, randomness, false).SetEase(DG.Tweening.Ease.OutQuad).
       OnComplete(() => { transform.DORewind(true); });
    }
}
