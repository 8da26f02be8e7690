using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's hero in battle: hp, overload energy, the shoot/overload/spell animations and the
/// use-left texts of the overload and spell buttons.
/// </summary>
public class HeroController : MonoBehaviour
{
    public static HeroController instance;

    public int hp;
    public int maxHp;
    public int energy;

    public NewGuoZaiBtn guozaiBtn;
    public SkillButtonPointerDownTrigger skillBtn;

    public Text hpText;
    public Text gzUseLeftText;
    public Text spellUseLeftText;

    private HeroSpineController animationController;

    void Awake()
    {
        instance = this;
        animationController = GetComponent<Hero>().animationController;

        // The max hp of the hero chosen for this battle, as the upgrades set it before the battle.
        GameContext ctx = GameContext.Instance;
        switch (ctx.curCharID)
        {
            case CharID.HUO_YAN:
                maxHp = ctx.huoyanMaxHP;
                break;
            case CharID.LEI_DIAN:
                maxHp = ctx.leidianMaxHP;
                break;
            default:
                maxHp = ctx.aoshuMaxHP;
                break;
        }
        hp = maxHp;
    }

    /// <summary>The energy of one overload ball: what the ball skill costs.</summary>
    public int maxEnergy
    {
        get { return BulletsManager.instance.curSkill.EnergyCost; }
    }

    void Start()
    {
        hpText.text = hp.ToString();
        SetGZUseLeftText(GameContext.Instance.GetUserProfiles().guoZaiAmount);
        SetSpellUseLeftText(GameContext.Instance.GetUserProfiles().skillAmount);
        tryIdle();
    }

    public void takeDamage(int damage, Transform attacker)
    {
        if (hp <= 0)
        {
            return;
        }
        hp = Mathf.Clamp(hp - damage, 0, maxHp);
        hpText.text = hp.ToString();
        TestGameManager.instance.currentLevelResult.OnDamaged(damage);
        animationController.playHit();

        if (hp == 0)
        {
            TestGameManager.instance.Lose();
        }
    }

    public void GetHeal(int increment)
    {
        hp = Mathf.Clamp(hp + increment, 0, maxHp);
        hpText.text = hp.ToString();
        HitEffectManager.instance.PlayHealNumber(increment);
        SoundManager.instance.PlayHpSound();
    }

    public void GatherEnergy(int energy)
    {
        // The button turns each full bar into one more overload and writes the rest back here.
        guozaiBtn.SetProgress(this.energy + energy, maxEnergy);
    }

    public void SetFullEnergy()
    {
        guozaiBtn.SetFullEnergy();
    }

    public void SetFullMp()
    {
        skillBtn.GetOneMore();
        skillBtn.PlayFullSound();
    }

    public void SetGZUseLeftText(int useLeft)
    {
        gzUseLeftText.text = useLeft.ToString();
    }

    public void SetSpellUseLeftText(int useLeft)
    {
        spellUseLeftText.text = useLeft.ToString();
    }

    public void tryShoot()
    {
        animationController.playAttack();
    }

    public void tryGZ()
    {
        animationController.playAttack();
    }

    public void trySkill()
    {
        animationController.playAttack();
    }

    public void tryIdle()
    {
        animationController.playIdle();
    }

    public void TryPreGZ()
    {
        animationController.playCharge();
    }

    public void TryPreSkill()
    {
        animationController.playCharge();
    }
}
