/*
 * A plain data holder for a character: upgrade levels, derived base stats, and their current
 * runtime values.
 */
using UnityEngine;

public class CharState 
{
    public CharID type;
    public int hpLevel;
    public int dmgLevel;
    public int effectLevel;
    //all states
    public int maxHp;
    public int dmg;
    public int bulletAmount;
    public int effectRate;
    public int gzEnergyCost;
    public int spEnergyCost;

    //all runtime states
    public int curHP;
    public int curDmg;
    public int curBulletAmount;
    public int curEffectRate;
    public int curCriticalRate;
    public int curCriticalMultiplier;
    public int curGzEnergy;
    public int curSpEnergy;
}
