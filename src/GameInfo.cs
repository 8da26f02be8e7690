/// <summary>
/// The chapter shown on the level map (0 is the first).
/// </summary>
public static class GameInfo
{
    public static int ChapterID;
}
