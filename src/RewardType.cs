/// <summary>
/// 激励广告的奖励
/// </summary>
public enum RewardType
{
    Gold,
    Energy,
    Star,
    Resurrection,
}
