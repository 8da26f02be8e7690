/// <summary>
/// Set when a battle screen sends the player to the store: the main menu opens the coin or the
/// diamond store when it loads.
/// </summary>
public static class Back2Shop
{
    public static bool gotoCoinShop;
    public static bool gotoDiamondShop;
}
