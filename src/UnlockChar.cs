/*
 * Unlock state and requirements for one character, with Unlock and Select callbacks for whoever
 * handles it.
 */
using System;

/// <summary>
/// 角色解锁信息
/// </summary>
public class UnlockChar
{
    public bool isUnlocked;
    public bool isEnabled;
    public CharID type;
    public int level;
    public int curLevel;
    public bool levelCheck;
    public int star;
    public int curStar;
    public bool starCheck;
    public int price;
    public Action Unlock;
    public Action Select;
}
