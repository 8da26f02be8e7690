/*
 * Runs one player skill from aiming through a timed, multi-hit cast. Start builds the patch list,
 * sets the remaining uses and sizes the child "Range" area. OnAimingAt moves the skill and turns
 * on the area's scanning, but only while skillState is isUseable. Cast copies the units the area
 * has collected into targets, recomputes Damage and, 0.3 s later, InvokeSkillLogic schedules one
 * SingleSkillEvent per entry of hitTimestamps plus a final ClearSkillState. The hit events share
 * targets and the hitsDone counter.
 */
using System.Collections.Generic;
using UnityEngine;

public class SimpleSkill : MonoBehaviour {
    public string skillName = "unamed";
    public enum SkillState{isUseable, isCasting}
    [HideInInspector]
    public int useLeft;
    public int Damage=10;
    public int Consume=10;
    public int useLimit=2;
    public float[] hitTimestamps;
    public AudioClip skillAudio;
    public float range = 1.5f;

    public AbilityPatch[] DefaultPatches;
    public List<AbilityPatch> upgradePatches;
    protected List<AbilityPatch> patchedList;

    public int defaultEnergyCost = 30;
    [HideInInspector]
    public int EnergyCost = 100;

    protected SkillState skillState = SkillState.isUseable;
    public SkillEffectPlayer mainEffect;

    public GameObject skillArea;
    protected SkillAreaTrigger targetArea;
    [HideInInspector]
    public List<BaseUnit> targets;
    /// <summary>
    /// Rebuilds patchedList from scratch, default patches first and then upgrade patches, so a
    /// later patch with triggers displaces an earlier one. Null entries are skipped, but both
    /// collections must themselves be non-null.
    /// </summary>
    public void PatchAll()
    {
        patchedList = new List<AbilityPatch>();
        for (int x = 0; x < DefaultPatches.Length; x++)
        {
            AbilityPatch patch = DefaultPatches[x];
            if(DefaultPatches[x] != null)
            {
                Patch(patch);
            }
        }
        for (int x = 0; x < upgradePatches.Count; x++)
        {
            AbilityPatch patch = upgradePatches[x];
            if (patch != null)
            {
                Patch(patch);
            }
        }
    }
    /// <summary>
    /// Modifiers take effect on this skill at once, whichever patches are kept. At most one patch
    /// with triggers stays in the list, while patches without triggers pile up. Example:
    /// [A(triggers), B(none)] plus C(triggers) gives [B, C]. The loop runs backwards so RemoveAt
    /// never shifts an index it has yet to visit.
    /// </summary>
    public void Patch(AbilityPatch patch)
    {
        patch.ApplyModifiers(this);
        if(patch.abilityTriggers.Length>0)
        {
            for (int x = patchedList.Count-1; x >=0; x--)
            {
                if (patchedList[x].abilityTriggers.Length > 0)
                {
                    patchedList.RemoveAt(x);
                }
            }
        }
        patchedList.Add(patch);
    }
    /// <summary>
    /// Applies every kept patch's triggers to the unit in list order; boss units get none.
    /// </summary>
    public void RunTrigger(BaseUnit target)
    {
        if (target is BaseBossUnit) return;
        for (int x = 0; x < patchedList.Count; x++)
        {
            patchedList[x].ApplyTriggers(this,target);
        }
    }
    /// <summary>
    /// Setting Range rescales the area object right away through updateRange.
    /// </summary>
    public virtual float Range { get { return range; } set { range = value; updateRange(); } }
	// Use this for initialization
	void Start () {
        // The Inspector's defaultEnergyCost replaces the hidden default of 100 on every start.
        EnergyCost = defaultEnergyCost;
        useLimit = GameContext.Instance.GetUserProfiles().skillAmount;
        targets = new List<BaseUnit>();
        // A child named "Range" with a SkillAreaTrigger must exist. Scanning is turned off so the
        // area stays hidden until the player aims.
        skillArea = transform.Find("Range").gameObject;
        targetArea = skillArea.GetComponent<SkillAreaTrigger>();
        targetArea.stopScanning();
        patchedList = new List<AbilityPatch>();
        PatchAll();
        // The use count comes from the user profile's skillAmount and is shown on the hero UI.
        useLeft = useLimit;
        HeroController.instance.SetSpellUseLeftText(useLeft);
        // updateRange returns early while skillArea is null, so the scale is first applied here,
        // once the child has been found.
        updateRange();
    }
    void updateRange()
    {
        if (skillArea == null) return;
        // Uniform scale: Range 1.5 gives localScale (1.5, 1.5, 1.5).
        skillArea.transform.localScale = Vector3.one * Range;
    }
	// Update is called once per frame
	void Update () {
		
	}
    /// <summary>
    /// Called while aiming. The first call starts scanning so units under the area get collected
    /// and highlighted, and each call moves the skill to the aim point.
    /// </summary>
    public void OnAimingAt(Vector3 position)
    {
        if (skillState !=  SkillState.isUseable) return;
        if (!targetArea.IsScanning)
        {
            targetArea.startScanning();
        }
        transform.position = position;
    }
    /// <summary>
    /// Whatever skillName holds, the call first adds one to the combo. "fire" and "arcane" raise
    /// their own context events, and any other name raises the lightning one.
    /// </summary>
    public virtual void Cast(Vector3 position)
    {
        TestGameManager.instance.CurrentCombo += 1;
        targets.Clear();
        // A copy is taken so units leaving the trigger after the cast are still hit.
        targetArea.targets.ForEach(t => targets.Add(t));
        if(skillName == "fire") {
            GameContext.Instance.OnSpellFire();
        } else if(skillName =="arcane") {
            GameContext.Instance.OnSpellArcane();
        } else {
            GameContext.Instance.OnSpellLightning();
        } 

        transform.position = position;
        targetArea.stopScanning();
        foreach (BaseUnit target in targets)
        {
            // Highlighting is cleared because scanning has stopped; entries may be null, so each
            // is checked.
            if(target != null)
                target.animationController.resetColor();
        }      
        UpgradeWindowInfoPack info = new UpgradeWindowInfoPack();
        // Damage is recomputed on every cast: the first upgrade card value for the current
        // character times two, rounded. For example, 7.3 gives 14.6, which rounds to 15.
        Damage = Mathf.RoundToInt(info.GetUpgradeCard(GameContext.Instance.curCharID)[0].value * 2);
        HeroController.instance.trySkill();
        // Invoke finds the method by name, so renaming InvokeSkillLogic silently stops the hits.
        Invoke("InvokeSkillLogic", 0.3f);
    }
    /// <summary>
    /// Counts the hits already dealt in the current cast; SingleSkillEvent uses it to size each
    /// share.
    /// </summary>
    int hitsDone;//已打出的伤害次数
    /// <summary>
    /// Every hit and the cleanup are scheduled at once, each timestamp measured from now.
    /// ClearSkillState runs 0.2 s after the last entry, which is assumed to be the latest. An empty
    /// hitTimestamps throws on the Length - 1 index.
    /// </summary>
    protected void InvokeSkillLogic()
    {
        hitsDone = 0;
        mainEffect.Play();
        SoundManager.instance.PlayAt(transform.position, skillAudio);
        for (int x = 0; x < hitTimestamps.Length; x++)
        {
            Invoke("SingleSkillEvent", hitTimestamps[x]);
        }
        Invoke("ClearSkillState", hitTimestamps[hitTimestamps.Length - 1] + 0.2f);
    }
    /// <summary>
    /// Runs once per timestamp. Integer division pushes the remainder into later hits: Damage 10
    /// over 3 hits gives 3, 3 and 4.
    /// </summary>
    void SingleSkillEvent()
    {
        // Each hit takes its share of Damage; the shares add up to Damage.
        int share = Damage * (hitsDone + 1) / hitTimestamps.Length - Damage * hitsDone / hitTimestamps.Length;
        hitsDone++;
        foreach (BaseUnit target in targets)
        {
            if (target != null)
            {
                target.takeDamage(this.skillName, share, Vector2.zero, false); 

                // Patch triggers run only on units that survived this hit.
                if(!target.IsDead())
                    RunTrigger(target);
            }
        }
    }
    /// <summary>
    /// Makes the skill aimable again, hides the range object and starts the next round.
    /// </summary>
    void ClearSkillState()
    {
        skillState = SkillState.isUseable;
        skillArea.SetActive(false);
        TestGameManager.instance.startNextRound();
    }
}
