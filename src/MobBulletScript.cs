using UnityEngine;

/// <summary>
/// A bullet shot by a ranged monster at the hero. Its owner makes it once and reuses it: it waits
/// hidden, flies its direction once shot, and when it reaches the hero's line (the "Finish"
/// trigger) it damages the hero and hides again.
/// </summary>
public class MobBulletScript : MonoBehaviour
{
    // The direction its owner gives is the step of one frame at 60 frames a second.
    private const float StepsPerSecond = 60f;

    private int damage;
    private Vector2 direction;

    public void InitBullet(int damage, Vector2 direction)
    {
        this.damage = damage;
        this.direction = direction;
        gameObject.SetActive(false);
    }

    public void Shoot(Vector3 position)
    {
        transform.position = position;
    }

    void Update()
    {
        transform.position += (Vector3)direction * (StepsPerSecond * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Finish")
        {
            SoundManager.instance.PlayShootWall(transform);
            HitEffectManager.instance.PlayHitWallRange(transform.position);
            HeroController.instance.takeDamage(damage, transform);
            gameObject.SetActive(false);
        }
    }
}
