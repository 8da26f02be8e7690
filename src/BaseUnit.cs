/*
 * Core enemy behaviour. Start finds the Spine avatar, runs Init (level-scaled HP and a BuffMgr),
 * fills the HP bar and idles. After that, outside code drives each turn through moveForward, the
 * attack checks and Attack. Damage comes in through the takeDamage overloads, the delayed path or
 * buff ticks. Each one checks the unit's buffs for a shield (SHD) or TRA, rolls a critical hit,
 * updates combo, HP and bar, and calls die at zero. die plays the death clip once and removes the
 * unit from GridManager after the clip ends. Trigger contacts with "Bottom" or "Finish" end the
 * unit early.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Spine.Unity;
using UnityEngine;
using Random = UnityEngine.Random;

public class BaseUnit : MonoBehaviour
{
    public enum ArmorType { fleash, light, heavy };
    public enum GameDifficultyType { Normal, Difficulty }
    public int energy = 50;
    public float hpFactor = 1.25f;
    /// <summary>
    /// Init overwrites this with maxHp. It is lowered by damage and clamped to 0 before die is
    /// called.
    /// </summary>
    public int currenthp = 50;
    /// <summary>
    /// Inspector base value. Each call to Init adds the level bonus to it again.
    /// </summary>
    public int maxHp = 100;
    public float MoveSpeed = 0.02f;
    private int MoveFrame = 45;
    public AudioClip dieSound;
    public int EnemyID;
    public int currentDifficulty;
    [Space(15)]
    public int[] ATKArray;
    public GameDifficultyType gameDifficultyType;
    [Space(25)]
    public int damage;
    public bool immune;
    public ArmorType armorType;
    public HPBar hpbar;
    /// <summary>
    /// Slot count passed to BuffMgr. It is read only in Init, so changing it later has no effect on
    /// the existing manager.
    /// </summary>
    public int MAX_BUFF_INSTANCE = 4;
    protected BuffMgr buffMgr;
    [HideInInspector]
    public bool willDieAfterBuffExecute;

    public SpineAnimationController animationController;
    /// <summary>
    /// tryIdle, tryHit, the hit variants and tryDie set this. tryWalk and tryAttack leave it
    /// unchanged.
    /// </summary>
    protected UnitState curState;
    /// <summary>
    /// Critical hits multiply and then truncate. For example, 10 becomes 15, and 7 becomes
    /// (int)10.5 = 10.
    /// </summary>
    private float critFactor = 1.5f;
    /// <summary>
    /// Damage multiplier while a TRA buff is active. Such hits are always shown and sounded as
    /// critical.
    /// </summary>
    private float sheepDmgFactor = 2;


	/// <summary>
	/// Negative, so executeWalk moves the unit downward until it passes targety.
	/// </summary>
	private float speed=-1.0f;
    private GameObject avatar;
    private GameObject secondAvatar;
    /// <summary>
    /// Compared with local y, so the attack line is reached at localPosition.y &lt;= -6.
    /// </summary>
    private float attackLineY = -6;
    protected bool isDead;
    private float targety;

    /// <summary>
    /// Created on the first ShowAttackWarning and only toggled after that.
    /// </summary>
    private GameObject warningView;



    public BuffMgr GetBuffMgr()
    {
        return buffMgr;
    }
    /// <summary>
    /// The first SpineAnimationController found in the children becomes the primary avatar that
    /// SetAvatar and revertAvatar swap against. It must run before anything uses
    /// animationController.
    /// </summary>
    private void InitAvatar()
    {
        animationController = GetComponentInChildren<SpineAnimationController>();
        avatar = animationController.gameObject;
    }

    /// <summary>
    /// Places the replacement at the primary avatar's position and parents it to the unit. If the
    /// replacement has no controller, it logs and returns, leaving both objects active and the old
    /// controller in use.
    /// </summary>
    internal void SetAvatar(GameObject change)
    {
        secondAvatar = change;
        change.transform.position = this.avatar.transform.position;
        change.transform.parent = this.transform;
        SpineAnimationController sc = change.GetComponent<SpineAnimationController>();
        if (sc == null)
        {
            Debug.LogError("no spine controller foound");
            return;
        }

        animationController = sc;

        avatar.SetActive(false);
    }

    /// <summary>
    /// Reactivates the primary avatar and destroys whichever object the last SetAvatar call stored.
    /// </summary>
    internal void revertAvatar()
    {
        avatar.SetActive(true);
        animationController = avatar.GetComponent<SpineAnimationController>();
        Object.Destroy(secondAvatar);
    }

    /// <summary>
    /// Rejects a second buff of a type already present. Treasure chests take no buffs, and
    /// ExplodeUnit refuses TRA. The bool from BuffMgr.AddBuff is ignored, so a buff is dropped
    /// without notice when every slot is full.
    /// </summary>
    public void AddBuff(BuffEntity buf)
    {
        if (buffMgr.IsBuffExist(buf.type))
        {
            return;
        }
        if (this is TreasureChestUnit)
        {
            return;
        }
        if (this is ExplodeUnit && buf.type == BuffTemplate.BuffType.TRA)
        {
            return;
        }

        buffMgr.AddBuff(buf);
    }

    public void RemoveBuff(BuffEntity buff)
    {
        buffMgr.RemoveBuff(buff);
    }
    public void RemoveAllBuff()
    {
        buffMgr.RemoveAll();
    }
    /// <summary>
    /// Runs OnEffect once for each occupied buff slot, in slot order.
    /// </summary>
    public void ExecuteBuffs()
    {
        buffMgr.UpdateAll();
    }

    /// <summary>
    /// Level bonus example: hpFactor 1.5 at level index 3 gives 4.5, which Mathf.RoundToInt rounds
    /// to the even value 4, so maxHp 100 becomes 104. The buff manager exists only after this runs,
    /// so every buff call before Start would fail.
    /// </summary>
    public virtual void Init()
    {
        maxHp += Mathf.RoundToInt(GameContext.Instance.hpFactor * GameContext.Instance.GetUserProfiles().curGameLevelIndex);
        currenthp = maxHp;
        //Init 需要在SOURCE CLEAR FINISHED 之后。
        //因为动态修改宝箱hp.
        buffMgr = new BuffMgr(this, MAX_BUFF_INSTANCE);
    }

    private int InitEnemyBaseHp(int PlayerAtk, int PlayerBallNum)
    {
        return PlayerAtk * PlayerBallNum;

    }

    private GameDifficultyType GetDifficultyType()
    {
        return GameDifficultyType.Normal;
    }

    private int GetCurrentDifficulty()
    {
        return 0;
    }

    // Use this for initialization
    protected void Start()
    {
        InitAvatar();
        Init();
        initHpBar();
        tryIdle();
    }

    
    /// <summary>
    /// One step per call. Each call starts its own coroutine, so overlapping calls stack their
    /// movement. The dust effect plays only when the level speed is above 1.
    /// </summary>
    public virtual void moveForward()
    {
        
        tryWalk();
        if(GameContext.Instance.GetCurrentGameLevelData().speed > 1)
        {
            HitEffectManager.instance.PlayRunDustEffect(transform);
        }
        StartCoroutine(moveCoroutine());
    }

	 private IEnumerator moveCoroutine()         
	 {
        // The step length is 0.9 scaled by the global mob scale and speed multiplier. With both at
        // 1, the unit moves 0.9 units over about 0.3 seconds.
        float distance = 0.9f*TestGameManager.instance.globalMobScale * TestGameManager.instance.mobSpeedMultiply;
         float DIS = distance;
		 float time = 0.3f;
         float delta= 0;
		 while(true)
		 {
            // The per-frame share of the step. At 60 fps it is 0.0167 / 0.3 × 0.9 ≈ 0.05 units, so
            // the step takes about 18 frames.
            delta = Time.deltaTime/time * DIS;

             // On the last frame the move is clamped to what remains, so the total travel is
             // exactly DIS. The unit then idles and decides whether to show the warning.
             if(distance < delta)
             {
                 delta = distance;
                 distance = 0;
                 transform.position = transform.position - new Vector3(0,delta,0);

                tryIdle();
                if (PreCheckAttackCondition())
                {
                    ShowAttackWarning();
                }
                else
                {
                    HideAttackWarning();
                }

                yield break;
             }
             transform.position = transform.position - new Vector3(0,delta,0);
             distance -= delta;

			yield return null;
		 }
	 }

    public void ShowAttackWarning()
    {
        if (warningView == null)
        {
            // Passing the unit's transform attaches the warning to the unit. It appears 0.3 above
            // the unit.
            warningView = BattleSceneUI.Instance.Warning(transform.position + Vector3.up * 0.3f, transform);
        }

        warningView.SetActive(true);
    }

    public void HideAttackWarning()
    {
        if (warningView != null)
        {
            warningView.SetActive(false);
        }
    }

   
    /// <summary>
    /// Base rule: at or below the attack line. Unlike PreCheckAttackCondition, which decides the
    /// warning after movement, overrides of this method may advance cooldown counters, so call it
    /// once per turn.
    /// </summary>
    public virtual bool CheckAttackCondition()
    {
        if (transform.localPosition.y <= attackLineY)
        {
            return true;
        }
        return false;
    }

    public virtual bool PreCheckAttackCondition()
    {
        if (transform.localPosition.y <= attackLineY)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Raises the sorting order so the unit draws above the others and hides its bar. It then hops
    /// up 0.3 in 0.1 seconds and drops 3 units over 1 second.
    /// </summary>
    public virtual void Attack()
    {
        animationController.GetComponent<MeshRenderer>().sortingOrder = 2;
        hpbar.gameObject.SetActive(false);

        Sequence sequence = DOTween.Sequence();
        float hightTopY = transform.position.y + 0.3f;
        float bottomY = transform.position.y - 3;

        sequence.Append(transform.DOMoveY(hightTopY, 0.1f));
        sequence.Append(transform.DOMoveY(bottomY, 1f));
    }

    /// <summary>
    /// A shield blocks the hit completely: there is no HP loss and no combo, only the hit effect
    /// and the shield sound. Otherwise TRA doubles the damage, or a roll in [0, 100) below
    /// currentCrtRate applies a critical hit, so a rate of 25 gives a 25% chance. The skill name
    /// picks the hit animation and the number colour, but only on non-critical hits, which are
    /// shown in red.
    /// </summary>
    public virtual void takeDamage( string skillname,int ballDamage, Vector2 hitPoint , bool isBlock)
    {
        // Vector2.zero means no hit point was given. A real hit exactly at the world origin also
        // falls back to the unit's position.
        if(hitPoint == Vector2.zero)
        {
            hitPoint = transform.position;
        }
        HitEffectManager.instance.PlayHitEffect(hitPoint);

        //buffer shield test
        if (buffMgr.IsBuffExist(BuffTemplate.BuffType.SHD))
        {
            SoundManager.instance.PlayShieldHit(this);
            return;
        }


        bool isCritical = false;
        if (buffMgr.IsBuffExist(BuffTemplate.BuffType.TRA))
        {
            ballDamage = (int)(ballDamage * sheepDmgFactor);
            isCritical = true;
            SoundManager.instance.PlayCrtHit(this);
        }
        else if (Random.Range(0f, 100f) < BattleUpgrade.Instance.currentCrtRate)
        {
            ballDamage = (int)(ballDamage * critFactor);
            isCritical = true;
            SoundManager.instance.PlayCrtHit(this);
        }
        else
        {
            SoundManager.instance.PlayHit(this);
        }

        currenthp -= ballDamage;

        if (isCritical)
        {
            HitEffectManager.instance.PlayDamageNumber(transform, ballDamage, Color.red);
        }
        else
        {
            if (skillname == "arcane")
            {
                tryArcaneHit();
                HitEffectManager.instance.PlayDamageNumber(transform, ballDamage, new Color(0.539f, 0.167f, 0.882f));
            }
            else if (skillname == "fire")
            {
                tryFireHit();
                HitEffectManager.instance.PlayDamageNumber(transform, ballDamage, new Color(1, 0.843f, 0));
            }
            else
            {
                tryHit();
                HitEffectManager.instance.PlayDamageNumber(transform, ballDamage, new Color(0.117f, 0.564f, 1));
            }
        }


        // The combo counts every unshielded hit, including the killing hit.
        TestGameManager.instance.CurrentCombo++;

        if (currenthp <= 0)
        {
            currenthp = 0;
            die();
        }

        updateHpBar();

    }
    /// <summary>
    /// Same shield, TRA and critical rules as the skill overload. The hit animation plays only if
    /// the unit survives, and the number uses the default colour.
    /// </summary>
    public virtual void takeDamage( int ballDamage, Vector2 hitPoint, bool isBlock)
    {
        if (hitPoint == Vector2.zero)
        {
            hitPoint = transform.position;
        }
        HitEffectManager.instance.PlayHitEffect(hitPoint);

        //buffer shield test
        if (buffMgr.IsBuffExist(BuffTemplate.BuffType.SHD))
        {
            SoundManager.instance.PlayShieldHit(this);
            return;
        }



        bool isCritical = false;
        if (buffMgr.IsBuffExist(BuffTemplate.BuffType.TRA))
        {
            ballDamage = (int)(ballDamage * sheepDmgFactor);
            isCritical = true;
            SoundManager.instance.PlayCrtHit(this);
        }
        else if (Random.Range(0f, 100f) < BattleUpgrade.Instance.currentCrtRate)
        {
            ballDamage = (int)(ballDamage * critFactor);
            isCritical = true;
            SoundManager.instance.PlayCrtHit(this);
        }
        else
        {
            SoundManager.instance.PlayHit(this);
        }

        currenthp -= ballDamage;

        if (isCritical)
        {
            HitEffectManager.instance.PlayDamageNumber(transform, ballDamage,Color.red);
        }
        else
        {
             HitEffectManager.instance.PlayDamageNumber(transform, ballDamage);
        }

        

        if (currenthp <= 0)
        {
            TestGameManager.instance.CurrentCombo++;

            currenthp = 0;
            die();
        }
        else
        {
            tryHit();

            TestGameManager.instance.CurrentCombo++;
        }
        updateHpBar();
    }

    /// <summary>
    /// After the delay, the hit goes through the plain takeDamage, so shield and critical rules
    /// still apply. The coroutine stops if this object is destroyed first.
    /// </summary>
    public void takeDelayDamage(int dmg, float delay)
    {
        StartCoroutine(DelayDamage(dmg, delay));
    }
    private IEnumerator DelayDamage(int dmg, float delay)
    {
        yield return new WaitForSeconds(delay);
        takeDamage(dmg, transform.position, false);
    }

    /// <summary>
    /// Buff damage skips the shield, critical hits and combo. At zero HP it sets
    /// willDieAfterBuffExecute instead of calling die.
    /// </summary>
    internal void takeBufDmg(int dmg)
    {
        HitEffectManager.instance.PlayDamageNumber(transform, dmg);
        currenthp -= dmg;


        tryHit();

        if (currenthp <= 0)
        {
            currenthp = 0;
            willDieAfterBuffExecute = true;
        }
        updateHpBar();
    }

    /// <summary>
    /// Requires an HPBar among the children.
    /// </summary>
    private void initHpBar()
    {
        hpbar = GetComponentInChildren<HPBar>();
        hpbar.MaxValue = maxHp;
        hpbar.CurrentValue = currenthp;
    }

    public void updateHpBar()
    {
        hpbar.CurrentValue = currenthp;

    }

    public bool IsDead()
    {
        return isDead;
    }

    /// <summary>
    /// The isDead guard makes repeated hits or trigger contacts count one kill and schedule one
    /// removal. The removal waits for the death clip length plus 0.1 seconds.
    /// </summary>
    public virtual void die()
    {
        if (isDead)
        {
            return;
        }
        isDead = true;

        if (buffMgr.IsBuffExist(BuffTemplate.BuffType.TRA))
        {
            PlaySheepDieSound();
           
        }
        else
        {
            PlayDieSound();
        }


        this.hpbar.gameObject.SetActive(false);
        float t = animationController.playDie();
        TestGameManager.instance.currentLevelResult.AddKill(1);

        Invoke("_die", t+0.1f);
    }

    /// <summary>
    /// Removes the unit at once, without setting isDead or counting a kill.
    /// </summary>
    public virtual void BottomDie()
    {
        HitEffectManager.instance.PlayHitWallMere(transform.position);
        GridManager.instance.removeEnemy(this.gameObject);
    }

    /// <summary>
    /// The TRA check runs again at removal time, so a buff removed during the death clip changes
    /// which effect plays.
    /// </summary>
    void _die()
    {
        if (buffMgr.IsBuffExist(BuffTemplate.BuffType.TRA))
        {
            HitEffectManager.instance.PlaySheepDieEffect(transform.position);
            
        }
        else
        {
            HitEffectManager.instance.PlayMobDieEffect(transform.position);
        }
        GridManager.instance.removeEnemy(this.gameObject);
    }

    void executeDie()
    {
        if (animationController.isCurAnimationFinished())
        {
            GridManager.instance.removeEnemy(this.gameObject);
        }
    }
    void executeIdle()
    {
    }

    internal void Sprint()
    {
        animationController.GetComponent<MeshRenderer>().sortingOrder = 2;
        hpbar.gameObject.SetActive(false);

        Sequence sequence = DOTween.Sequence();
        float hightTopY = transform.position.y + 0.3f;
        float bottomY = transform.position.y - 3;

        sequence.Append(transform.DOMoveY(hightTopY, 0.1f));
        sequence.Append(transform.DOMoveY(bottomY, 1f));
    }

    internal bool IsReachEnd()
    {

        if (transform.localPosition.y <= attackLineY)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// The setter clamps only from above: with maxHp 100, setting 130 stores 100, while negative
    /// values pass through. It does not refresh the bar.
    /// </summary>
    public int Currenthp
    {
        get
        {
            return currenthp;
        }
        set
        {
            currenthp = value;
            if (currenthp > maxHp)
            {
                currenthp = maxHp;
            }
        }
    }

    /// <summary>
    /// Changing maxHp does not clamp currenthp or update the bar.
    /// </summary>
    public int MaxHp { get => maxHp; set => maxHp = value; }

    void executeWalk()
    {
        float deltaY = speed * Time.deltaTime;
        float newPosY = transform.position.y + deltaY;
        if (newPosY < targety)
        {
            newPosY = targety;

            //this will cause a frame's move;
            transform.position = transform.position + new Vector3(0, deltaY, 0);

            tryIdle();
        }
        else
        {
            transform.position = transform.position + new Vector3(0, deltaY, 0);
        }
    }

    /// <summary>
    /// Returns to idle once the attack clip finishes.
    /// </summary>
    void executeAttack()
    {
        if (animationController.isCurAnimationFinished())
        {
            tryIdle();
        }
    }

    void executeHit()
    {
        if (animationController.isCurAnimationFinished())
        {
            tryIdle();
        }
    }

    /// <summary>
    /// Virtual because RangeBossUnit swaps in loaded-state clips.
    /// </summary>
    public virtual void tryIdle()
    {
        curState = UnitState.idle;
        animationController.playIdle();
    }
    public virtual void tryWalk()
    {
        animationController.playWalk();
    }

    public void tryAttack()
    {
        animationController.playAttack();
    }

    public virtual void tryHit()
    {
        curState = UnitState.hit;
        animationController.playHit();
    }

    public virtual void tryArcaneHit()
    {
        curState = UnitState.hit;
        animationController.playArcaneHit();
    }

    public virtual void tryFireHit()
    {
        curState = UnitState.hit;
        animationController.playFireHit();
    }

    


    /// <summary>
    /// Plays the death clip only. It neither sets isDead nor schedules removal.
    /// </summary>
    public void tryDie()
    {
        curState = UnitState.die;
        animationController.playDie();
    }
    public void PlayDieSound()
    {
        SoundManager.instance.PlayAt(transform.position, dieSound);
    }
    public void PlaySheepDieSound()
    {
        SoundManager.instance.PlaySheepDieAt(transform.position);
    }

    /// <summary>
    /// "Bottom" kills the unit through die, which counts a kill. "Finish" hurts the hero by 1 under
    /// TRA, or by damage otherwise, then removes the unit through BottomDie and shakes the camera.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Bottom")
        {
            die();

        }
        if (collision.gameObject.tag == "Finish")
        {
            if (buffMgr.IsBuffExist(BuffTemplate.BuffType.TRA))
            {
                HeroController.instance.takeDamage(1, transform);
                SoundManager.instance.PlaySheepCrashWall(transform);
            }
            else
            {
                SoundManager.instance.PlayCrashWall(transform);
                HeroController.instance.takeDamage(damage, transform);
            }
            BottomDie();
            Camera.main.GetComponent<CameraShakeEffect>().Trigger(0.2f);
        }
    }

    /// <summary>
    /// After the delay, the effect is reparented under the "sfxPool" pool's transform. It is not
    /// despawned here.
    /// </summary>
    public void ReturnEffectToPool(Transform effect, float delay)
    {
        StartCoroutine(_ReturnEffect(effect, delay));
    }
    private IEnumerator _ReturnEffect(Transform effect, float delay)
    {
        yield return new WaitForSeconds(delay);
        effect.parent = PathologicalGames.PoolManager.Pools["sfxPool"].transform;
    }
}
