/// <summary>
/// The kinds of achievement.
/// </summary>
public enum AchievementEnum
{
    none,
    FinishLevel,
    PerfectFinishLevel,
    Combo,
    UnlockGZ,
    UnlockSpell,
    Upgrade,
    EarnGold,
    killEnemy
}
