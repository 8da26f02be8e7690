// The spells as their prefabs hold them (SimpleSkill with its hit times, its Spine effect and its
// area "Range": a trigger circle on the Ignore Raycast layer with its sprite), and the finger's drag
// in spell mode, with the area's trigger contacts that the physics engine would report.
using System.Collections.Generic;
using UnityEngine;

public partial class Battle
{
    /// <summary>Gives the scene's spell prefabs what they hold.</summary>
    static void Spells(SkillMgr skills)
    {
        Spell(skills.skillPrefab1, "arcane");
        Spell(skills.skillPrefab2, "fire");
        Spell(skills.skillPrefab3, "lightning");
    }

    static void Spell(GameObject prefab, string skillName)
    {
        SimpleSkill skill = prefab.AddComponent<SimpleSkill>();
        skill.skillName = skillName;
        skill.hitTimestamps = new[] { 0.2f, 0.5f };
        skill.DefaultPatches = new AbilityPatch[0];
        skill.upgradePatches = new List<AbilityPatch>();
        GameObject range = Part("Range", prefab.transform);
        range.layer = 2;
        range.AddComponent<CircleCollider2D>().isTrigger = true;
        SkillAreaTrigger area = range.AddComponent<SkillAreaTrigger>();
        area.render = range.AddComponent<SpriteRenderer>();
        area.targets = new List<BaseUnit>();
        skill.skillArea = range;
        GameObject avatar = Part("Effect", prefab.transform);
        avatar.AddComponent<MeshRenderer>();
        avatar.AddComponent<Spine.Unity.SkeletonAnimation>();
        SkillEffectPlayerSpine effect = avatar.AddComponent<SkillEffectPlayerSpine>();
        effect.effectName = skillName;
        skill.mainEffect = effect;
    }

    // The colliders in the spell area's trigger, as the physics engine last reported them.
    readonly List<Collider2D> inArea = new List<Collider2D>();

    /// <summary>
    /// The finger goes down at the first world point and moves through the points (two frames
    /// each); at the physics step after each move (after the frame's Start calls) the shown spell
    /// area hears the monsters that enter and leave it. The finger stays down.
    /// </summary>
    public void Aim(params Vector3[] worldPoints)
    {
        EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(worldPoints[0]));
        EngineHost.PressMouseButton(0);
        EngineHost.Step();
        foreach (Vector3 point in worldPoints)
        {
            EngineHost.SetMousePosition(Camera.main.WorldToScreenPoint(point));
            EngineHost.Step();
            EngineHost.Step();
            GameObject area = SkillMgr.instance.curSkillScript.skillArea;
            if (!area.activeInHierarchy)
            {
                continue;
            }
            CircleCollider2D trigger = area.GetComponent<CircleCollider2D>();
            List<Collider2D> now = new List<Collider2D>(Physics2D.OverlapCircleAll(area.transform.position, trigger.radius * area.transform.lossyScale.x));
            foreach (Collider2D other in inArea.FindAll(c => c != null && !now.Contains(c)))
            {
                area.SendMessage("OnTriggerExit2D", other);
            }
            foreach (Collider2D other in now.FindAll(c => !inArea.Contains(c)))
            {
                area.SendMessage("OnTriggerEnter2D", other);
            }
            inArea.Clear();
            inArea.AddRange(now);
        }
    }

    /// <summary>The finger lifts where it is (one frame).</summary>
    public void Release()
    {
        EngineHost.ReleaseMouseButton(0);
        EngineHost.Step();
    }
}
