/// <summary>
/// The heroes by role index (the order of RolesManager's roles and of CharID).
/// </summary>
public enum Character
{
    Arcane,
    Fire,
    Lightning
}
