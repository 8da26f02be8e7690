/*
 * A modifier that gives a skill a new main effect made from skillEffectPrefab.
 */
using UnityEngine;
using PathologicalGames;

[CreateAssetMenu(menuName = "AbilitySystem/Modifier/VisualEffectChange")]
public class VisualEffectChange : AbilityModifier
{
    public GameObject skillEffectPrefab;
    /// <summary>
    /// These fields live on the shared asset, so only one instance is tracked across all calls.
    /// </summary>
    SkillEffectPlayer changeEffect;
    GameObject skillEffectInstance;
    public override void OnActive(SimpleSkill ability)
    {
        if(skillEffectInstance!= null)
        {
            // The previous instance is destroyed, so applying this to a second skill removes the
            // first skill's effect.
            Destroy(skillEffectInstance);
        }
        skillEffectInstance = Instantiate(skillEffectPrefab);
        skillEffectInstance.transform.parent = ability.transform;
        // A zero local position centers the effect on the skill object.
        skillEffectInstance.transform.localPosition = Vector3.zero;
        changeEffect = skillEffectInstance.GetComponent<SkillEffectPlayer>();
        // MobSkill reads mainEffect's duration to time its trigger logic.
        ability.mainEffect = changeEffect;
    }
}
