using UnityEngine;

/// <summary>
/// The player's hero in battle: hp, overload energy, the shoot/overload/spell animations and the
/// use-left texts of the overload and spell buttons.
/// </summary>
public class HeroController : MonoBehaviour
{
    public static HeroController instance;

    public int hp;
    public int energy;
    public int maxEnergy;

    public NewGuoZaiBtn guozaiBtn;
    public SkillButtonPointerDownTrigger skillBtn;

    public void takeDamage(int damage, Transform attacker)
    {
        throw new System.NotImplementedException();
    }

    public void GetHeal(int increment)
    {
        throw new System.NotImplementedException();
    }

    public void GatherEnergy(int energy)
    {
        throw new System.NotImplementedException();
    }

    public void SetFullEnergy()
    {
        throw new System.NotImplementedException();
    }

    public void SetFullMp()
    {
        throw new System.NotImplementedException();
    }

    public void SetGZUseLeftText(int useLeft)
    {
        throw new System.NotImplementedException();
    }

    public void SetSpellUseLeftText(int useLeft)
    {
        throw new System.NotImplementedException();
    }

    public void tryShoot()
    {
        throw new System.NotImplementedException();
    }

    public void tryGZ()
    {
        throw new System.NotImplementedException();
    }

    public void trySkill()
    {
        throw new System.NotImplementedException();
    }

    public void tryIdle()
    {
        throw new System.NotImplementedException();
    }

    public void TryPreGZ()
    {
        throw new System.NotImplementedException();
    }

    public void TryPreSkill()
    {
        throw new System.NotImplementedException();
    }
}
