/*
 * One effect-rate level: the rate and its gold and stone costs.
 */
using UnityEngine;

[System.Serializable]
public class EffectUpgradeItem {
	public int rate;
	public int goldCost;
    public int magicStoneCost;
}
