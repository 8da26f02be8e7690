/*
 * One HP upgrade level: the HP gained and its costs.
 */
using UnityEngine;

[System.Serializable]
public class HPIncreItem
{
    public int hp;
    public int goldCost;
    public int magicStoneCost;
}
