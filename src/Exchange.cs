/*
 * A serializable set of diamond conversion rates, with CalcChange scaling an amount by a rate and
 * rounding to an int.
 */
using UnityEngine;

[System.Serializable]
public class Exchange  {
    public float diamondToGold;
    public float diamondToStamina;
    public float diamondToMagicStone;
    public float diamondToBookPage;

    public int CalcChange(int src, float rate)
    {
        // Mathf.RoundToInt rounds halves to even: 5 × 0.5 = 2.5 gives 2, while 7 × 0.5 = 3.5 gives
        // 4.
        return Mathf.RoundToInt(src * rate);
    }
}
