/// <summary>
/// Base for achievements: each subclass supplies a target value, current progress and a type, with
/// an optional reward that starts as null.
/// </summary>
public abstract class AbstractAchievement
{
    public AchievementReward reward = null;
    public abstract int GetDemandValue();
    public abstract int GetCurrentValue();
    public abstract AchievementEnum GetAchieveType();
}
