using UnityEngine;

/// <summary>
/// A bullet shot by a ranged monster at the hero.
/// </summary>
public class MobBulletScript : MonoBehaviour
{
    public void InitBullet(int damage, Vector2 direction)
    {
        throw new System.NotImplementedException();
    }

    public void Shoot(Vector3 position)
    {
        throw new System.NotImplementedException();
    }
}
