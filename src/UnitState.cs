/// <summary>
/// What a monster on the grid is doing.
/// </summary>
public enum UnitState
{
    idle,
    hit,
    die
}
