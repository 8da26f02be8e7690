using System;

/// <summary>
/// The saved user profile: assets, hero levels, level progress, timers and one-time flags.
/// Saved as JSON by PlayerPrefsExtend under GameContext.USER_PROFILE.
/// </summary>
[Serializable]
public class UserProfiles : UserModelTest
{
    #region Assets
    public int gold;
    public int diamond;
    public int stamina = 10;    // a new player starts full (GameContext.MAX_STAMINA)
    public int MagicStone;
    public int BookPage;
    public int hpStone;
    public int dmgStone;
    public int effectStone;

    public int Gold { get { return gold; } set { gold = value; } }
    public int Diamond { get { return diamond; } set { diamond = value; } }
    public int Stamina { get { return stamina; } set { stamina = value; } }
    #endregion

    #region Heroes
    public int curBullet;
    public int huoyanUnlock;
    public int leidianUnlock;

    public int HPLevel_aoshu;
    public int HPLevel_huoyan;
    public int HPLevel_leidian;
    public int bulletLevel_aoshu;
    public int bulletLevel_huoyan;
    public int bulletLevel_leidian;
    public int EffectLevel_aoshu;
    public int EffectLevel_huoyan;
    public int EffectLevel_leidian;

    // Uses left of the overload (at most 3) and of the spell.
    public int guoZaiAmount = 3;
    public int skillAmount = 3;
    public int gzEnergyleft;
    #endregion

    #region Levels
    // The highest level opened, and the level chosen to play. Level 0 is the first battle, played
    // before the map; the map's levels are 1 to 100 (4 chapters of 25).
    public int curLevelIndex = 1;
    public int curGameLevelIndex;

    // One digit per level (see GameContext.EncodeLevelResult): a bit per star won, "0" for an open
    // level without stars, "9" for a locked one. Levels 0 and 1 start open; the last digit is the
    // slot that passing level 100 opens.
    public string encodedLevelResult = "00" + new string('9', 100);

    // Bit n set: the tips of monster n (n - 32 in the second record) have been shown.
    public int mobTipsRecord1;
    public int mobTipsRecord2;
    #endregion

    #region Login and timers
    public int loginTimes;
    public int firstLoginDay;
    public int lastCheckDay;
    public string lastLoginDatetime = "";

    public int isInfinitePower;
    public int isIn24hourCountDown;
    public string startDatetime = "";
    public string m_10minutesTimeStamp = "";
    public string dueDatetime = "";

    public string lastStarAdDatetime = "";
    public string lastStaminaAdDatetime = "";
    public string lastReviveAdDatetime = "";
    #endregion

    #region Flags
    public int removeAd;
    public int isRateUsEverShowLevel4;
    public int isRateUsEverShowDay3;
    public int isRateUsEverShowFire;
    #endregion
}
