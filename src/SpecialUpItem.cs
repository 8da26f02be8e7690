/*
 * One purchasable level of a special upgrade: gold, stone, and the patch it grants.
 */
using UnityEngine;

[System.Serializable]
public class SpecialUpItem
{
    public int goldCost;
    public int magicStoneCost;
    public AbilityPatch patch;
}
