/// <summary>
/// The upgrade cards of a hero; the value is the card's index in UpgradeWindowInfoPack.GetUpgradeCard.
/// </summary>
public enum PlayerCardType
{
    Ball,
    Defence,
    PassiveSkill
}
