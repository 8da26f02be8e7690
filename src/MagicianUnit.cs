/*
 * A caster unit. Its Start hides BaseUnit's non-virtual Start, calls it, then links the MobSkill.
 * The attack check ignores position: with coolDown 1, successive calls give 1>1 false, then 2>1
 * true and a reset, so it attacks every second turn.
 */
using UnityEngine;

public class MagicianUnit : BaseUnit
{
    [Tooltip("技能覆盖的范围")]
    public float AiblityRadius = 3;
    [Tooltip("技能同时对几个目标")]
    public int targetNum = 1;
    [Tooltip("每隔几回合放一次技能")]
    public int coolDown = 1;

    private int currentCoolDown = 0;
    public AudioClip skillSound;
    public MobSkill skillScript;


    public override void Init()
    {
        base.Init();
    }

    void Start()
    {
        base.Start();
        skillScript = GetComponent<MobSkill>();
        skillScript.owner = this;
    }
    public override void Attack()
    {
        if (buffMgr.IsBuffExist(BuffTemplate.BuffType.TRA))
        {
            return;
        }
        tryAttack();
        skillScript.Cast(this.transform.position);
        SoundManager.instance.PlayAt(transform.position,skillSound);
    }

    public override bool CheckAttackCondition()
    {
        if (++currentCoolDown > coolDown)
        {
            currentCoolDown = 0;
            return true;
        }

        return false;
    }
}
