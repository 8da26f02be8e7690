/*
 * A bullet skill that keeps pools of inactive normal and super bullets sized to the magazine. On a
 * hit it checks a circle around the hit point for other units and may buff them. InitSkill builds
 * both pools before PatchAll, so bullets take Damage as it stands before the patches run, while
 * the Magazine setter can later grow both pools. Each hit callback finds nearby eligible units and
 * lets TriggerEffect roll EffectRate out of 100 to add the skill's buff.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class BulletSkill : SimpleSkill {

    public GameObject bulletsPrefab;
    public GameObject superBulletPrefab;
    public BuffTemplate buff;

    [HideInInspector]
    public List<Bullet> normalBullets;
    [HideInInspector]
    public List<Bullet> superBullets;
    [HideInInspector]
    public List<Bullet> currentBullets;

    /// <summary>
    /// The magazine size is the target size for both bullet pools.
    /// </summary>
    private int magazine;
    /// <summary>
    /// A percent chance from 0 to 100, compared against a roll from 0 to 99.
    /// </summary>
    private int effectRate;
    private float effectRange = 1f;

    public void InitSkill()
    {
        // Energy cost and use limit are reset before patching so that modifiers adjust fresh
        // values.
        EnergyCost = defaultEnergyCost;
        // The use limit comes from the user profile, and useLeft is copied from it only after
        // patches that may raise it have run.
        useLimit = GameContext.Instance.GetUserProfiles().guoZaiAmount;
        //Init
        InitNormalBulletList(Magazine);
        InitSuperBulletList(Magazine);

        //PatchAll
        PatchAll();
        useLeft = useLimit;
        // Sets the splash radius to 0.7, which replaces the field default of 1.
        effectRange = 0.7f;
    }

    #region bullet list processing
    /// <summary>
    /// Rebuilds the normal pool from scratch, with each bullet inactive, bound to this skill and
    /// routed to OnNormalHit.
    /// </summary>
    void InitNormalBulletList(int length)
    {
        normalBullets = new List<Bullet>();
        for (int i = 0; i < length; i++)
        {
            Bullet b = GameObject.Instantiate(bulletsPrefab).GetComponent<Bullet>();
            b.Init(this);
            b.OnHit = OnNormalHit;
            b.type = Bullet.bulletType.normal;
            b.damage = Damage;
            b.gameObject.SetActive(false);
            normalBullets.Add(b);
        }
    }


    /// <summary>
    /// The pool only grows. A smaller or equal length does nothing, while 6 bullets with length 8
    /// adds 2.
    /// </summary>
    public void ResizeBulletList(int length)
    {
        int def = length - normalBullets.Count;
        if (def <= 0)//no need to extend
        {
            return;
        }
        else
        {
            for (int i = 0; i < def; i++)
            {
                Bullet b = GameObject.Instantiate(bulletsPrefab).GetComponent<Bullet>();
                b.Init(this);
                b.OnHit = OnNormalHit;
                b.type = Bullet.bulletType.normal;
                if (normalBullets != null 
                    && normalBullets.Count > 0 
                    && normalBullets[0] != null)
                {
                    // New bullets copy the first bullet's damage, so they match any damage already
                    // applied to the pool.
                    b.damage = normalBullets[0].damage;
                }
                else
                {
                    b.damage = Damage;
                }
                b.gameObject.SetActive(false);
                normalBullets.Add(b);
            }
        }
    }

    /// <summary>
    /// Super bullets start at double the skill Damage, for example 10 becomes 20.
    /// </summary>
    public void InitSuperBulletList(int length)
    {
        superBullets = new List<Bullet>();
        for (int i = 0; i < length; i++)
        {
            Bullet b = GameObject.Instantiate(superBulletPrefab).GetComponent<Bullet>();
            b.Init(this);
            b.OnHit = OnSuperHit;
            b.type = Bullet.bulletType.ultra;

            b.damage = Damage * 2;
            superBullets.Add(b);
            b.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets every super bullet to the prefab's bullet damage times the normal pool size, for
    /// example 4 × 6 = 24.
    /// </summary>
    void UpdateSuperBulletDamage()
    {
        int damage = bulletsPrefab.GetComponent<Bullet>().damage * normalBullets.Count;
        for (int i = 0; i < superBullets.Count; i++)
        {
            superBullets[i].damage = damage;
        }
    }

    /// <summary>
    /// Works like ResizeBulletList, but grows the super pool, falling back to Damage × 2.
    /// </summary>
    public void ResizeSuperBulletList(int length)
    {
        int def = length - superBullets.Count;
        if (def <= 0)//no need to extend
        {
            return;
        }
        else
        {
            for (int i = 0; i < def; i++)
            {
                Bullet b = GameObject.Instantiate(superBulletPrefab).GetComponent<Bullet>();
                b.Init(this);
                b.OnHit = OnSuperHit;
                b.type = Bullet.bulletType.ultra;
                if (superBullets != null 
                    && superBullets.Count > 0 
                    && superBullets[0] != null)
                {
                    b.damage = superBullets[0].damage;
                }
                else 
                {
                    b.damage = Damage * 2;
                }
                superBullets.Add(b);
                b.gameObject.SetActive(false);
            }
        }
    }
    #endregion

    #region member access
    public int Magazine
    {
        get
        {
            return magazine;
        }
        // Setting the magazine grows both pools to the new size. Lowering it leaves the extra
        // bullets in place.
        set
        {
            magazine = value;
            ResizeBulletList(magazine);
            ResizeSuperBulletList(magazine);
        }
    }
    public int EffectRate
    {
        get
        {
            return effectRate;
        }
        set
        {
            effectRate = value;
        }
    }
    public float EffectRange
    {
        get
        {
            return effectRange;
        }
        set
        {
            effectRange = value;
        }
    }
    #endregion

    //OnHit logic
    #region effect logic
    public void OnNormalHit(BaseUnit target,Vector3 hitPoint,bool isBlock)
    {
        //get collider 
        Collider2D[] colliders = Physics2D.OverlapCircleAll(hitPoint, EffectRange);
        // A splash victim must be another living unit that is not a boss and has no SHD buff. The
        // directly hit target is excluded.
        for (int i = 0; i < colliders.Length; i++)
        {
            BaseUnit victim = colliders[i].GetComponent<BaseUnit>();
            if (victim != null && victim != target 
                && !victim.IsDead() 
                && !(victim is BaseBossUnit)
                && !victim.GetBuffMgr().IsBuffExist(BuffTemplate.BuffType.SHD))
            {
                TriggerEffect(victim);
            }
        }
    }

    public void OnSuperHit(BaseUnit target, Vector3 hitPoint, bool isBlock)
    {
        //get collider 
        Collider2D[] colliders = Physics2D.OverlapCircleAll(hitPoint, EffectRange * 1.5f);
        // The super hit uses 1.5 times the radius, for example 0.7 becomes 1.05.
        for (int i = 0; i < colliders.Length; i++)
        {
            BaseUnit victim = colliders[i].GetComponent<BaseUnit>();
            if (victim != null && victim != target
                && !victim.IsDead()
                && !(victim is BaseBossUnit)
                && !victim.GetBuffMgr().IsBuffExist(BuffTemplate.BuffType.SHD))
            {
                TriggerEffect(victim);
            }
        }
    }

    public void TriggerEffect(BaseUnit tgt)
    {
        // The integer Random.Range excludes 100, so EffectRate 15 gives a 15% chance, 0 never
        // fires and 100 always fires.
        int p = UnityEngine.Random.Range(0, 100);
        if (p < EffectRate)
        {
            // Each successful roll adds a new buff entity built from the skill's buff template.
            BuffEntity be = new BuffEntity(buff);
            tgt.AddBuff(be);
        }
    }
    #endregion
}
