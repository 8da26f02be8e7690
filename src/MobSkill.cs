/*
 * A mob's area skill. Cast plays a sound and collects living units other than the owner in a
 * circle, and a coroutine waits before running the patch triggers on those still alive. The target
 * list and skill state are cleared afterwards, which makes the skill usable again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MobSkill : SimpleSkill {
    public BaseUnit owner;
    public float forceLogicDelay = 0.5f;
	// Use this for initialization
	void Start () {
        // Both lists are created before PatchAll so that patching and casting have lists to use.
        targets = new List<BaseUnit>();
        patchedList = new List<AbilityPatch>();
        PatchAll();
    }

	public override void Cast(Vector3 position)
    {
        SoundManager.instance.PlayAt(position, skillAudio);
        //Get Collider
        Collider2D[] colliders = Physics2D.OverlapCircleAll(position, Range * 0.9f * 0.5f);
        for (int i = 0; i < colliders.Length; i++)
        {
            BaseUnit victim = colliders[i].GetComponent<BaseUnit>();
            if (victim != null && !victim.IsDead() && victim != owner)
            {
                targets.Add(victim);
            }
        }
        StartCoroutine(MobSkillLogic());
    }

    IEnumerator MobSkillLogic()
    {
        if(mainEffect != null)
        {
            // Trigger logic waits for the main effect's duration, or for forceLogicDelay when
            // there is no effect.
            yield return new WaitForSeconds(mainEffect.GetDuration());
        } else 
        {
            yield return new WaitForSeconds(forceLogicDelay);
        }
        foreach (BaseUnit target in targets)
        {
            // Targets are checked again because they may have died or been destroyed during the
            // wait.
            if(target != null && !target.IsDead())
            {
                RunTrigger(target);
            }
        }
        ClearSkillState();
    }

    void ClearSkillState()
    {
        targets.Clear();
        // Resetting the state to usable lets the skill cast again.
        skillState = SkillState.isUseable;
    }
}
