/// <summary>
/// The steps of casting a skill.
/// </summary>
public interface ISkill
{
    void preCast();
    void cast();
    void onCast();
    void onFinished();
}
