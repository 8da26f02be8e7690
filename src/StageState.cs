/// <summary>
/// The stage the player is at, for the tutorial steps that wait for it.
/// </summary>
public static class StageState
{
    public enum StageName
    {
        NULL,
        ChooseLevel,
        BattleTimeLevel4,
        BattleTimeLevel11
    }

    public static StageName stageName = StageName.NULL;
}
