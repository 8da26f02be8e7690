/*
 * Drives one physics ball from launch until it leaves the play area. Init must run first: it
 * caches the Rigidbody2D, the effect player and the owning BulletSkill. launchBall applies a
 * force, and Update then turns the sprite to face its velocity and speeds it up on a timer. Brick
 * hits deal damage, raise OnHit and nudge a ball that keeps repeating the same bounce. Hitting a
 * "Finish" or "Bottom" trigger hands the ball to BulletsManager.OnBulletOut, which calls resetBall
 * to stop and hide it.
 */
using System;
using UnityEngine;

public class Bullet : MonoBehaviour
{
    private float smooth = 80f;
    private float BallSpeed = 600f;
    [Tooltip("这个prefab应该在poolmananger中有对应缓存")]
    public Transform hitEffect;

    /// <summary>
    /// Set by Init. Ultra bullets pass its skillName into takeDamage.
    /// </summary>
    private BulletSkill bulletSkill;
    /// <summary>
    /// Time of the launch or of the last speed-up. Update measures each 4-second wait from this
    /// value.
    /// </summary>
    private float launchTime;
    public Rigidbody2D BallRb2d;
    public bool IsLaunch
    {
        get
        {
            return isLaunch;
        }
    }

    [HideInInspector]
    public Vector2 oldVelocity;

    public bulletType type;

    
    public enum bulletType {
        normal,
        ultra
    }

    public ParticleEffectPlayer visualEffect;
    public ParticleEffectPlayer cancelEffect;

    private bool isLaunch;
    private Vector3 initPos;
    private Quaternion initRot;
    /// <summary>
    /// Shared by two checks: a run of brick hits from below, and non-brick collisions with almost
    /// no vertical speed. Either one can clear the other's progress.
    /// </summary>
    private int hitCounter = 0;
    private int shieldCount = 0;
    /// <summary>
    /// Counts speed-ups since launch and is capped at 2, so speed rises at most 1.5 × 1.5 = 2.25
    /// times.
    /// </summary>
    private int speedIncrease = 0;
    public Action<BaseUnit, Vector3, bool> OnHit;

    public int damage = 1;

    /// <summary>
    /// Must be called before launchBall or resetBall, because both use BallRb2d, which is only
    /// assigned here.
    /// </summary>
    public void Init(BulletSkill bulletSkill) {
        BallRb2d = GetComponent<Rigidbody2D>();
        visualEffect = GetComponent<ParticleEffectPlayer>();
        this.bulletSkill = bulletSkill;
    }
    // Use this for initialization
    void Start()
    {
    }

    private void Update()
    {
        if (isLaunch)
        {
            AdjustBallRotation();
            //加速
            if (Time.time - launchTime > 4f && speedIncrease < 2)
            {
                BallRb2d.velocity *= 1.5f;
                launchTime = Time.time;
                speedIncrease += 1;
                MCSingleton.Singleton<BattleSceneUI>.Instance.Flicker();
            }
        }

    }

    public void launchBall(Vector2 force)
    {
        // The body has to be dynamic before AddForce, or the force does nothing. resetBall sets it
        // back to kinematic.
        BallRb2d.isKinematic = false;

        BallRb2d.AddForce(force);
        isLaunch = true;
        launchTime = Time.time;

        speedIncrease = 0;

    }

    /// <summary>
    /// Makes the body kinematic and zeroes its velocity so a hidden ball keeps no motion. It then
    /// restores the saved position and rotation, clears the rotation to identity, and deactivates
    /// the object.
    /// </summary>
    public void resetBall()
    {
        
        BallRb2d.isKinematic = true;
        BallRb2d.velocity = Vector2.zero;
        isLaunch = false;
        resetInitPosRot();

        resetBallRotation();


        gameObject.SetActive(false);
    }

    //--------------------method

    private void AdjustBallRotation()
    {
        // Angle from straight up to the velocity. A ball moving to the right gives −90, so the
        // sprite's up axis points along the flight path.
        float angle = Vector2.SignedAngle(Vector2.up, BallRb2d.velocity);
        transform.rotation = Quaternion.Euler(0, 0, angle);
    }

    private void resetInitPosRot()
    {
        transform.rotation = initRot;
        transform.position = initPos;
    }

    private void resetBallRotation()
    {
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        Vector2 hitPoint = Vector2.zero;
        if (collision.gameObject.tag == "Brick")
        {
            if (collision.contacts.Length != 0)
            {
                hitPoint = collision.contacts[0].point;
            }

            bool hitDown = false;
            BaseUnit baseUnit = collision.gameObject.GetComponent<BaseUnit>();
            //方块长度一半
            float halfWidth = collision.gameObject.GetComponent<BoxCollider2D>().size.x / 2;
            float brickY = collision.transform.position.y;
            float brickX = collision.transform.position.x;

            // A hit counts as from below when the ball's centre lies inside the brick's horizontal
            // span and under the brick's centre. Example: brick at x=0 with collider width 2 gives
            // a span of −1..1, so a ball at x=0.5 and y below the brick sets hitDown. The span
            // uses the collider's local size.
            float ballX = transform.position.x;
            float ballY = transform.position.y;

            //prevent ball from bouncing throught the bricks
            if (ballX > brickX - halfWidth && ballX < brickX + halfWidth)
            {
                if(ballY < brickY)
                    hitDown = true;
            }

            if (hitEffect != null)
            {
                HitEffectManager.instance.PlayHitEffect(hitPoint, hitEffect);
            }

            //心眼BUFF
            if (baseUnit.GetBuffMgr().IsBuffExist(BuffTemplate.BuffType.SHD))
            {
                shieldCount++;
            }

            // On the 11th hit against a brick with the SHD buff, the ball gets a random vertical
            // kick and the count restarts.
            if (shieldCount > 10)
            {
                // The integer overload of Random.Range returns −4..3. Multiplied by Vector2.down,
                // this changes vertical speed by +4 to −3, and the change can be zero.
                BallRb2d.velocity += Vector2.down * UnityEngine.Random.Range(-4, 4);
                shieldCount = 0;
                MCSingleton.Singleton<BattleSceneUI>.Instance.Flicker();
            }
            // Ultra bullets name the skill in the damage call. Normal bullets use the overload
            // without a name.
            if (type == bulletType.ultra)
                baseUnit.takeDamage(bulletSkill.skillName, damage, hitPoint, hitDown);
            else
                baseUnit.takeDamage(damage, hitPoint, hitDown);
         
            OnHit(baseUnit, hitPoint, hitDown);
            
            // Any brick hit from above or from the side ends the streak. Only more than 10 hits
            // from below in a row trigger the kick.
            if (!hitDown)
            {
                hitCounter = 0;
            }
            else
            {
                hitCounter++;
                if (hitCounter > 10)
                {
                    BallRb2d.velocity += Vector2.down * UnityEngine.Random.Range(-4, 4);
                    hitCounter = 0;

                    MCSingleton.Singleton<BattleSceneUI>.Instance.Flicker();
                }
            }

        }
        else
        {
            // A non-brick collision counts when vertical speed is under 0.1. On the 4th such
            // bounce the ball is pushed down by 2 or 3 units, because the int range excludes 4.
            if(Mathf.Abs(BallRb2d.velocity.y) < 0.1f)
            {
                hitCounter++;
            }
            if (hitCounter > 3)
            {
                //用负数 让子弹往下掉。 令方块有足够时间移动下来;
                BallRb2d.velocity += Vector2.down * UnityEngine.Random.Range(2, 4);
                hitCounter = 0;
            }
        }
    }

    /// <summary>
    /// A "Finish" trigger returns the ball only while it moves level or downward, so a ball passing
    /// up through it keeps flying. A "Bottom" trigger always returns it.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Finish")
        {
            //ball出rebut to clicker position

            if(BallRb2d.velocity.y <= 0)
            {
                BulletsManager.instance.OnBulletOut(this);
            }
        }


        if (collision.gameObject.tag == "Bottom")
        {
            BulletsManager.instance.OnBulletOut(this);
        }

    }

}
