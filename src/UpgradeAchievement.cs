/*
 * Upgrade-count achievement that compares its serialized target against the upgrade tally kept in
 * the shared achievement profile.
 */
using System;
[System.Serializable]
public class UpgradeAchievement : AbstractAchievement
{
    public int upgradeTimes;
    public override int GetDemandValue()
    {
        return upgradeTimes;
    }
    public override int GetCurrentValue()
    {
        // Read fresh on each call, so progress always reflects the profile's current count.
        return GameContext.Instance.GetAchieveProfiles().upGradeTimes;
    }
    public override AchievementEnum GetAchieveType()
    {
        return AchievementEnum.Upgrade;
    }

}
