/*
 * Monster behaviours built on BaseUnit: a ranged unit that fires one reused bullet, a shield unit
 * that turns blocked hits into a block reaction, a stub that slides down one step and leaves the
 * grid at the finish trigger, a summoning boss driven only by its cooldown check, and a chest that
 * opens a reward panel when it dies. The attack and cooldown checks count calls, so each call
 * stands for one turn of the battle loop. Under the TRA buff, the ranged unit skips its attack and
 * the shield unit loses its block.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.Events;

public class RangerUnit: BaseUnit
{
    [Tooltip("射程")]
    public float shootRange;
    
    [Tooltip("隔几回合射击一次")]
    public int shootCoolDown;
    /// <summary>
    /// Counts turns since the last shot and is reset to 0 when a shot is allowed.
    /// </summary>
    private int coolDownProgress;
    
    public float fireDelay = 0.4f;

    public Transform gunPoint;
    public GameObject bulletPrefab;
    public AudioClip shootSound;

    private GameObject bullet;
    private MobBulletScript mobBulletScript;
    private Vector2 shootDir = Vector2.down;



    /// <summary> 二次实例化 </summary>
    public override void Init()
    {
        base.Init();
        // Each ranger creates one bullet here, parents it to itself and reuses it for every shot,
        // so Init must run before Attack.
        bullet = Instantiate(bulletPrefab);
        bullet.transform.parent = this.transform;
        mobBulletScript = bullet.GetComponent<MobBulletScript>();
       mobBulletScript.InitBullet(this.damage, Vector2.down * 0.1f);
    }

    public override bool CheckAttackCondition()
    {
        float curDis = GetDistance();
        // The range check comes first, so turns spent out of range don't advance the cooldown.
        if (shootRange < curDis)
        {
            return false;
        }
        // Post-increment: with shootCoolDown 2, successive in-range calls read 0, 1 and 2, and
        // only the third passes, so a ranger fires every shootCoolDown + 1 turns.
        if (coolDownProgress++ < shootCoolDown)
        {
            return false;
        }
        coolDownProgress = 0;

        return true;
    }

    public override bool PreCheckAttackCondition()
    {
        float curDis = GetDistance();
        if (shootRange < curDis)
        {
            return false;
        }
        // Looks one turn ahead without counting. It passes once the counter reaches shootCoolDown
        // - 1, one call before CheckAttackCondition would pass, and leaves the counter as it is.
        if (coolDownProgress + 1 < shootCoolDown)
        {
            return false;
        }

        return true;
    }

    private float GetDistance()
    {
        // Height above y = -4: a unit at y = 1 gives 5, which is compared against shootRange.
        return this.transform.position.y - -4f;
    }

    public override void Attack()
    {
        if (buffMgr.IsBuffExist(BuffTemplate.BuffType.TRA))
            return;
        tryAttack();
        Shoot();
    }

    private void Shoot()
    {
        StartCoroutine(_shoot(fireDelay));
    }

    IEnumerator _shoot(float delay)
    {
        // The bullet appears fireDelay seconds after tryAttack. It is then moved to the gun point,
        // reactivated and fired from there.
        yield return new WaitForSeconds(delay);
        if (isDead)
            yield break;
        bullet.transform.position = gunPoint.position;
        bullet.SetActive(true);
        mobBulletScript.Shoot(gunPoint.position);

        SoundManager.instance.PlayAt(this.transform.position, this.shootSound);
    }
}

public class ShieldUnit : BaseUnit
{
    public override void takeDamage(int ballDamage, Vector2 hitPoint, bool isBlock)
    {
        // Under the TRA buff, every hit goes to the base damage path, whether it was blocked or
        // not.
        if (buffMgr.IsBuffExist(BuffTemplate.BuffType.TRA))
        {
            base.takeDamage(ballDamage, hitPoint, isBlock);
            return;
        }
        // A blocked hit deals no damage. It only plays the block effect, the text and the block
        // animation.
        if (isBlock == true)
        {
            HitEffectManager.instance.PlayBlockEffect(hitPoint);
            HitEffectManager.instance.PlayHitBlockText(this.transform);
            block();
        }
        else
        {
            base.takeDamage(ballDamage, hitPoint, isBlock);
        }
    }

    private void block()
    {
        SoundManager.instance.PlayBlock(this);
        curState = UnitState.hit;
        animationController.playBlock();
    }
}

public class StubUnit : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Finish")
        {
            GridManager.instance.RemoveStubMob(gameObject);
        }
    }

    public void moveForward()
    {
        StartCoroutine(moveCoroutine());
    }

    IEnumerator moveCoroutine()
    {
        // One step is 0.9 world units, scaled by the global mob scale and the speed multiplier,
        // and takes about 0.3 seconds.
        float distance = 0.9f * TestGameManager.instance.globalMobScale * TestGameManager.instance.mobSpeedMultiply;
        float DIS = distance;
        float time = 0.3f;
        float delta = 0f;

        while (true)
        {
            // Each frame moves DIS * deltaTime / 0.3, so with DIS 0.9 and 0.02 s frames that is
            // 0.06 per frame. The last step is clamped to the remaining distance, so the stub ends
            // exactly one step lower.
            delta = Time.deltaTime / time * DIS;
            if (distance < delta)
            {
                delta = distance;
                distance = 0;
                this.transform.position -= new Vector3(0, delta, 0);
                break;
            }

            this.transform.position -= new Vector3(0, delta, 0);
            distance -= delta;
            yield return null;
        }

    }
}

/// <summary>
/// 召唤型 boss，可召唤出的 boss，应为非召唤型的。
/// </summary>
public class SummonBossUnit : BaseBossUnit
{
    [Tooltip("每隔几回合放一次技能")]
    public int coolDown = 1;
    public AudioClip skillSound;
    public MobSkill skillScript;

    int currentCoolDown = 0;

    public override void Init()
    {
        base.Init();
    }

    void Start()
    {
        // The MobSkill component is fetched here and given this boss as its owner, so skillScript
        // is only set after Start.
        base.Start();
        skillScript = GetComponent<MobSkill>();
        skillScript.owner = this;
    }

    // Update is called once per frame
    void Update()
    {

    }

    // 此处的 Attack 方法不启作用，只有AttackCheck中 CheckAttackCondition 启作用。
    public override void Attack()
    {

    }

    public override bool CheckAttackCondition()
    {
        // Pre-increment: with coolDown 1, the first call gives 1 (false) and the second gives 2
        // (true), so the skill goes off every coolDown + 1 turns.
        if (++currentCoolDown > coolDown)
        {
            currentCoolDown = 0;
            return true;
        }

        return false;
    }

    public static Vector2 FindSummonPosition()
    {
        return Vector2.zero;
    }
}

public class TreasureChestUnit : BaseUnit
{

    static UnityAction sb;
    public override void die()
    {
        base.die();

        #region 开宝箱
        GameContext ctx = GameContext.Instance;
        // Chests are looked up by curGameLevelIndex, so a level with no chest entry shows no
        // panel.
        int lvIndex = ctx.GetUserProfiles().curGameLevelIndex;
        ChestMob chest = ctx.chestMgr.GetChest(lvIndex);
        if (chest != null)
        {
            ctx.chestMgr.RedeemChest(lvIndex);

            // Bullets stay paused while the reward panel is open, and only the panel's close
            // callback resumes them.
            BulletsManager.instance.PauseAllCurrentBullets();

            MCSingleton.Singleton<BattleSceneUI>.Instance.treasureChest
                .Open()
                .SetCoinNum(chest.gold)
                .SetDiamondNum(chest.diamond)
                .AfterClosedBox(() =>
                {
                    BulletsManager.instance.ResumeAllCurrentBullets();
                });
        }
        #endregion
    }
}
