using System.Collections;
using System.Collections.Generic;
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Battle-scene manager: holds the level being played, its result, the current combat mode and the
/// round flow. The player's turn ends with a launch or a spell; when the balls are back (or the
/// spell is over, or the last monster is gone) the monsters take their turn: buffs, attacks, one
/// step forward and the next row, then the player plays again. No row left and no monster alive
/// wins the level; the hero's hp reaching 0 loses it, until a revive gives it back.
/// </summary>
public class TestGameManager : MonoBehaviour
{
    public static TestGameManager instance;

    public LevelData currentLevelData;
    public LevelResult currentLevelResult;

    public CombatMode CurMode;
    public bool IsUserInteractFinished;
    public bool isLose;

    public float BallSpeed;
    public float globalMobScale = 1f;
    public float mobSpeedMultiply = 1f;

    public ComboCtrl comboCtrl;
    public ComboWidiget comboWidiget;
    private int currentCombo;

    /// <summary>The hits of the player's turn (and a spell's cast), shown as they come.</summary>
    public int CurrentCombo
    {
        get { return currentCombo; }
        set
        {
            currentCombo = value;
            comboCtrl.Show();
            comboCtrl.ComboChange(value);
            comboWidiget.Show();
            comboWidiget.ComboChange(value);
        }
    }

    public WinLosePaneCallBack winPanel;
    public WinLosePaneCallBack losePanel;
    [Tooltip("sfxPool 中的能量粒子")]
    public Transform energyParticle;

    // The monsters' attacks (a melee drop lasts 1.1 s) and their step (0.3 s) are let finish.
    private const float AttackTime = 1.2f;
    private const float MoveTime = 0.4f;
    private const int ReviveDiamonds = 10;

    private NormalMode normalMode = new NormalMode();
    private SkillMode skillMode = new SkillMode();
    private SuperMode superMode = new SuperMode();

    private bool interactable;
    // Set from the start of the monsters' turn until the player's turn begins.
    private bool isMobsTurn;
    private Coroutine mobsTurn;

    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        currentLevelData = GameContext.Instance.GetCurrentGameLevelData();
        currentLevelResult = new LevelResult(currentLevelData);
        mobSpeedMultiply = currentLevelData.speed;

        GridManager.instance.InitGrid();
        GridManager.instance.PrespawnMobs();
        GridManager.instance.SpawnCurrentRound();

        normalMode.initContext();
        skillMode.initContext();
        superMode.initContext();
        CurMode = normalMode;
        CurMode.enterMode();

        // The intro (BeforeFightingUI) or the tutorial turns input on.
        SetInteractable(false);
    }

    void Update()
    {
        if (!interactable)
            return;

        if (Input.GetMouseButtonDown(0))
        {
            CurMode.onTouchBegin();
        }
        else if (Input.GetMouseButtonUp(0))
        {
            CurMode.onTouchEnd(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            CurMode.onTouchContinue(Input.mousePosition);
        }
    }

    public void SetInteractable(bool interactable)
    {
        this.interactable = interactable;
    }

    public bool IsInteractable
    {
        get { return interactable; }
    }

    #region modes
    private void switchMode(CombatMode mode)
    {
        CurMode.exitMode();
        CurMode = mode;
        CurMode.enterMode();
    }

    public void switchToNormalMode()
    {
        switchMode(normalMode);
    }

    public void switchToSkillMode(int skillIndex)
    {
        // The spell is the one of the hero in battle.
        switch (GameContext.Instance.curCharID)
        {
            case CharID.HUO_YAN:
                SkillMgr.instance.selectSkill2();
                break;
            case CharID.LEI_DIAN:
                SkillMgr.instance.selectSkill3();
                break;
            default:
                SkillMgr.instance.selectSkill1();
                break;
        }
        switchMode(skillMode);
    }

    public void switchToSuperMode()
    {
        switchMode(superMode);
    }
    #endregion

    #region round
    /// <summary>
    /// Starts the monsters' turn once the player has acted; further calls before the player acts
    /// again (a spell ending after the last monster fell, say) do nothing.
    /// </summary>
    public void startNextRound()
    {
        if (isMobsTurn || isLose || !IsUserInteractFinished)
            return;
        isMobsTurn = true;
        mobsTurn = StartCoroutine(MobsTurn());
    }

    public void cancelBulletsStartNextRound()
    {
        BulletsManager.instance.cancelAliveBullets();
        // The last monster may leave in the player's turn, after the monsters' turn has run.
        if (!IsUserInteractFinished)
            CheckWinAllEnemiesDied();
        startNextRound();
    }

    IEnumerator MobsTurn()
    {
        GridManager grid = GridManager.instance;

        // The player's turn is over: its combo is judged, gives its reward and counts for the
        // achievements; a heal it gives comes before the attacks.
        comboWidiget.Finish();
        BattleUpgrade.Instance.OnComboComplete(currentCombo);
        currentCombo = 0;
        yield return new WaitWhile(() => BattleUpgrade.Instance.isHealing);

        // Buffs take effect; a monster their damage has killed dies now.
        List<BaseUnit> mobs = new List<BaseUnit>(grid.enemyList);
        foreach (BaseUnit mob in mobs)
        {
            mob.ExecuteBuffs();
        }
        foreach (BaseUnit mob in mobs)
        {
            if (mob.willDieAfterBuffExecute)
            {
                mob.die();
            }
        }

        if (AttackCheck())
        {
            yield return new WaitForSeconds(AttackTime);
            if (isLose)
                yield break;
        }

        foreach (BaseUnit mob in new List<BaseUnit>(grid.enemyList))
        {
            if (!mob.IsDead())
            {
                mob.moveForward();
            }
        }
        foreach (StubUnit stub in new List<StubUnit>(grid.stubMobList))
        {
            stub.moveForward();
        }
        yield return new WaitForSeconds(MoveTime);
        if (isLose)
            yield break;

        grid.SpawnCurrentRound();

        CheckWinAllEnemiesDied();
        if (currentLevelResult.IsWin)
            yield break;

        // The player's turn.
        comboCtrl.Hide();
        comboWidiget.Hide();
        IsUserInteractFinished = false;
        BulletsManager.instance.IsShooting = false;
        BulletsManager.instance.cancelBtn.interactable = false;
        skillMode.IsCasting = false;
        switchToNormalMode();
        isMobsTurn = false;
    }

    /// <summary>Each living monster that may attack this turn attacks; true if any did.</summary>
    private bool AttackCheck()
    {
        bool attacked = false;
        foreach (BaseUnit mob in new List<BaseUnit>(GridManager.instance.enemyList))
        {
            if (!mob.IsDead() && mob.CheckAttackCondition())
            {
                mob.Attack();
                attacked = true;
            }
        }
        return attacked;
    }

    /// <summary>
    /// The first ball back marks where the next launch starts: the hero moves there along its line.
    /// </summary>
    public void saveInitPosRot(Transform bullet)
    {
        Transform hero = HeroController.instance.transform;
        hero.GetComponent<Hero>().MoveToPosition(new Vector3(bullet.position.x, hero.position.y, hero.position.z));
    }

    public void CreateEnergyParticle(Vector3 position, Transform gzPanelTran)
    {
        Transform particle = PoolManager.Pools["sfxPool"].Spawn(energyParticle, position, Quaternion.identity);
        particle.GetComponent<EnergyParticle>().Init(position, gzPanelTran);
    }
    #endregion

    #region win, lose, revive
    /// <summary>With no row left to deploy and no monster alive, the level is won.</summary>
    public void CheckWinAllEnemiesDied()
    {
        if (currentLevelResult.IsWin || GridManager.instance.currentRound < currentLevelData.mobDeploy.Length
            || GridManager.instance.enemyList.Count > 0)
            return;

        currentLevelResult.IsWin = true;
        SetInteractable(false);
        // The reward is taken against the stars held before this result is stored.
        currentLevelResult.SetFinalReward();
        GameContext.Instance.UpdateLevelResult(currentLevelResult);
        GameContext.Instance.SaveAll();
        winPanel.Open(currentLevelResult);
    }

    /// <summary>The hero's hp is gone: the balls and the monsters stop and the lose panel opens.</summary>
    internal void Lose()
    {
        isLose = true;
        BulletsManager.instance.cancelAliveBullets();
        losePanel.Open(currentLevelResult);
    }

    public bool IsDaimondEnoughToRevive()
    {
        return GameContext.Instance.GetUserProfiles().Diamond >= ReviveDiamonds;
    }

    /// <summary>The diamonds are paid (by the revive window): the hero comes back with full hp.</summary>
    public void ConfirmRevive()
    {
        Revive(HeroController.instance.maxHp);
    }

    /// <summary>
    /// The hero comes back with hp; the monsters on the grid are cleared away (no kill counts) and
    /// the battle goes on from a new monsters' turn, which brings the next row, or the win.
    /// </summary>
    public void Revive(int hp)
    {
        if (mobsTurn != null)
        {
            StopCoroutine(mobsTurn);
        }
        isLose = false;
        isMobsTurn = false;
        IsUserInteractFinished = true;
        HeroController.instance.GetHeal(hp);
        SoundManager.instance.PlayReviveSound();
        SetInteractable(true);

        foreach (BaseUnit mob in new List<BaseUnit>(GridManager.instance.enemyList))
        {
            mob.BottomDie();
        }
        startNextRound();
    }
    #endregion
}
