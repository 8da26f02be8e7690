/*
 * Cost and damage gain for one bullet upgrade level.
 */
using UnityEngine;

[System.Serializable]
public class BulletUpgradeItem
{
    public int damage;
    public int goldCost;
    public int magicStoneCost;
}
