using System;

/// <summary>
/// The saved achievement counters, and for each achievement list the index of the last stage
/// whose reward was claimed (-1: none yet). Saved as JSON by PlayerPrefsExtend under
/// GameContext.ACHIEV_PROFILE.
/// </summary>
[Serializable]
public class AchievementProfiles
{
    public int completeLevel;
    public int perfectCompleteLevel;
    public int killMonsters;
    public int comboTimes;
    public int gainGold;
    public int gainMagicStone;
    public int upGradeTimes;
    public int learnGZ;
    public int learnSpell;
    public int useArcaneSpellTimes;
    public int useFireSpellTimes;
    public int useLightningSpellTimes;

    public int CompletedLevel = -1;
    public int CompletedPerfectLevel = -1;
    public int CompletedkillMonsters = -1;
    public int CompletedComboTimes = -1;
    public int CompletedGainGold = -1;
    public int CompletedUpgradeTimes = -1;
    public int CompletedLearnGZ = -1;
    public int CompletedLearnSpell = -1;
}
