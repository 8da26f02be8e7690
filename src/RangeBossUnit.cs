/*
 * A ranged boss that keeps one bullet made in Init. Its attacks alternate: one turn loads, with
 * the charge clip, and the next fires after fireDelay. While loaded, the idle, walk and hit clips
 * switch to their "2" variants. Update returns the boss to idle whenever a clip finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RangeBossUnit : BaseBossUnit
{

    [Tooltip("射程")]
    public float shootRange;
    [Tooltip("隔几回合射击一次")]
    public int shootCoolDown;
    private int coolDownProgress;
    public Transform gunPoint;
    public AudioClip shootSound;
    public GameObject bulletPrefab;
    private GameObject bullet;
    private MobBulletScript mobBulletScript;
    private bool IsReloaded;


    private Vector2 shootDir = Vector2.down;
    public float fireDelay = 0.4f;






    /// <summary>
    /// The bullet is parented to the boss, so it is destroyed with the boss. Its damage is fixed at
    /// Init.
    /// </summary>
    public override void Init()
    {
        base.Init();

        //创建子弹并且缓存
        bullet = Instantiate(bulletPrefab);
        bullet.transform.parent = this.transform;

        mobBulletScript = bullet.GetComponent<MobBulletScript>();

        mobBulletScript.InitBullet(damage, Vector2.down * 0.5f);

    }
    /// <summary>
    /// The counter advances only while in range. With shootCoolDown 2, calls give 0&lt;2 false,
    /// 1&lt;2 false, then 2&lt;2 fails, so it resets and returns true.
    /// </summary>
    public override bool CheckAttackCondition()
    {
        float distance = GetDistance();

        if (shootRange < distance)
        {
            return false;
        }
        else
        {
            if (coolDownProgress++ < shootCoolDown)
            {
                return false;
            }
            else
            {
                coolDownProgress = 0;
                return true;
            }
        }
    }

    private float GetDistance()
    {
        // Height above world y = -4. For example, y = 2 gives 6, which is out of range when
        // shootRange is 5.
        return transform.position.y - -4f;
    }

    public override void Attack()
    {
        if (buffMgr.IsBuffExist(BuffTemplate.BuffType.TRA))
        {
            return;
        }
        if (!IsReloaded)
        {
            LoadAmmo();
        }
        else
        {

            tryAttack();
            Shoot();
        }
    }
    private void Shoot()
    {
        StartCoroutine(_shoot(fireDelay));
    }
    /// <summary>
    /// Aborts if the boss died during the delay. The single bullet is moved to the gun point and
    /// reused. Unload makes the next Attack reload.
    /// </summary>
    private IEnumerator _shoot(float delay)
    {
        yield return new WaitForSeconds(delay);
        if (isDead)
            yield break;
        bullet.transform.position = gunPoint.position;
        bullet.SetActive(true);
        mobBulletScript.Shoot(gunPoint.position);
        SoundManager.instance.PlayAt(this.transform.position, shootSound);
        Unload();
    }

    /// <summary>
    /// Ignores TRA and always plays the boss effect after the death clip.
    /// </summary>
    public override void die()
    {
        if (isDead)
        {
            return;
        }
        isDead = true;
        Camera.main.GetComponent<CameraShakeEffect>().Trigger();

        this.hpbar.gameObject.SetActive(false);
        float t = animationController.playDie();
        TestGameManager.instance.currentLevelResult.AddKill(1);
        Invoke("_bossDie", t + 0.1f);
    }

    private void _bossDie()
    {
        HitEffectManager.instance.PlayBoss1DieEffect(transform.position);
        GridManager.instance.removeEnemy(this.gameObject);
    }

    public void Unload()
    {
        IsReloaded = false;
    }

    public void Load()
    {
        animationController.playCharge();
        IsReloaded = true;
    }

    public void LoadAmmo()
    {
        Load();
    }

    /// <summary>
    /// Unlike the base version, this does not set curState.
    /// </summary>
    public override void tryIdle()
    {
        if (!IsReloaded)
            animationController.playIdle();
        else
            animationController.playIdle2();
    }
    public override void tryWalk()
    {
        if (!IsReloaded)
            animationController.playWalk();
        else
            animationController.playWalk2();
    }

    public override void tryHit()
    {
        curState = UnitState.hit;

        if (!IsReloaded)
            animationController.playHit();
        else
            animationController.playHit2();
    }

    public override void tryArcaneHit()
    {
        curState = UnitState.hit;

        if (!IsReloaded)
            animationController.playArcaneHit();
        else
            animationController.playArcaneHit2();
    }
    public override void tryFireHit()
    {
        curState = UnitState.hit;

        if (!IsReloaded)
            animationController.playFireHit();
        else
            animationController.playFireHit2();
    }

    /// <summary>
    /// Runs every frame, so any finished clip, including hit or attack, falls back to the idle clip
    /// that matches the load state.
    /// </summary>
    void Update()
    {
        if (animationController.isCurAnimationFinished())
        {
            tryIdle();
        }
    }
}
