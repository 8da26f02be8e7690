/// <summary>
/// The PlayerPrefs key of the novice gift offer.
/// </summary>
public static class NewBieTextCountTime
{
    public static readonly string NewBieGift = "NewBieGift";
}
