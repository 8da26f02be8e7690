/// <summary>
/// The heroes; the value is the hero's index (UserProfiles.curBullet, the role buttons).
/// </summary>
public enum CharID
{
    AO_SHU,
    HUO_YAN,
    LEI_DIAN
}
