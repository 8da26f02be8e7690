/*
 * Wraps one BuffTemplate for a single application of a timed effect on a BaseUnit. The constructor
 * copies the template's type and TTL. OnAdd runs the template's add hook and attaches a pooled
 * looping effect to the target. Each OnEffect call either applies the template effect and counts
 * down, or asks the target to remove the buff once the count is used up. OnRemove returns the
 * looping effect to "sfxPool", plays a short end effect, then runs the template's remove hook.
 */
using PathologicalGames;
using UnityEngine;

/// <summary>
/// Buff的基本信息
/// Buff：增减益效果.
/// </summary>
public class BuffEntity
{
    BuffTemplate buffTempl;
    /// <summary>
    /// 储存持续伤害的值
    /// </summary>
    int buffHp;
    /// <summary>
    /// 持续回合数
    /// </summary>
    private int timeleft;
    protected Transform sfxgo;
    private BaseUnit target;
    private GameObject caster;
    public BuffTemplate.BuffType type;

    public BuffEntity(BuffTemplate t)
    {
        this.buffTempl = t;
        type = buffTempl.type;
        // With TTL 3, OnEffect applies the effect three times (3→2→1→0) and the fourth call
        // removes the buff; with TTL 0 the first call removes it without applying anything.
        Timeleft = buffTempl.TTL;
    }

    public void OnAdd(BaseUnit target)
    {
        buffTempl.OnAdd(target);

        // With no effect name nothing is spawned and sfxgo stays null, so OnRemove has nothing to
        // despawn.
        if (buffTempl.effectName == null || buffTempl.effectName == string.Empty)
        {
            return;
        }

        sfxgo = PoolManager.Pools["sfxPool"].Spawn(buffTempl.effectName, target.transform.position, target.transform.rotation);
        // Parenting to the target makes the effect follow the unit as it moves.
        sfxgo.parent = target.transform;
    }

    public void OnRemove(BaseUnit target)
    {
        if (sfxgo != null)
        {
            // Re-parenting under the pool first detaches the effect from the target before it goes
            // back to the pool.
            sfxgo.parent = PoolManager.Pools["sfxPool"].transform;
            PoolManager.Pools["sfxPool"].Despawn(sfxgo);
        }

        if (buffTempl.endEffectName != null && buffTempl.endEffectName != string.Empty)
        {
            Transform endEffect = PoolManager.Pools["sfxPool"].Spawn(buffTempl.endEffectName, target.transform.position, target.transform.rotation);
            // The end effect is not kept in a field; the pool despawns it by itself 0.9 seconds
            // later.
            PoolManager.Pools["sfxPool"].Despawn(endEffect, 0.9f);
        }
        buffTempl.OnRemove(target);
    }

    /// <summary>
    /// Buff在Unit身上的索引.
    /// </summary>
    /// <value>The index.</value>
    public int Index { get; set; }

    /// <summary>
    /// Buff的目标单位
    /// </summary>
    /// <value>The target.</value>
    public BaseUnit Target
    {
        get
        {
            return target;
        }

        set
        {
            target = value;
        }
    }

    /// <summary>
    /// Buff的施加单位
    /// </summary>
    /// <value>The caster.</value>
    public GameObject Caster
    {
        get
        {
            return caster;
        }

        set
        {
            caster = value;
        }
    }

    /// <summary>
    /// 持续时间.
    /// </summary>
    /// <value>The timeleft.</value>
    public int Timeleft
    {
        get
        {
            return timeleft;
        }

        set
        {
            this.timeleft = value;
        }
    }

    public void OnEffect(BaseUnit target)
    {
        // The count is checked before applying, so a buff at zero is removed rather than applied
        // once more.
        if (Timeleft <= 0)
        {
            target.RemoveBuff(this);
            return;
        }
        buffTempl.OnEffect(target);
        Timeleft--;
    }

    public string GetName()
    {
        return buffTempl.name;
    }

    public BuffTemplate.BuffType getType()
    {
        return buffTempl.type;
    }
}
