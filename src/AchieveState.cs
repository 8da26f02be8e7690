/// <summary>
/// The state of an achievement in the list, in display order: the list sorts by this value, so
/// rewards to claim come first and finished achievements last.
/// </summary>
public enum AchieveState
{
    Null,
    CanGet,
    OnGoing,
    NotStart,
    Finish
}
