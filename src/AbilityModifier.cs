/*
 * Base for asset-defined changes applied to a skill when it is patched.
 */
using UnityEngine;
using PathologicalGames;

public abstract class AbilityModifier:ScriptableObject {
	public abstract void OnActive(SimpleSkill ability);
}
