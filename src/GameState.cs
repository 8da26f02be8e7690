/// <summary>
/// Where the battle scene stands: playing, clearing the result, or on the way back to the main menu.
/// </summary>
public enum GameState
{
    Gaming,
    Clearing,
    WaitingBack2MainMenu
}
