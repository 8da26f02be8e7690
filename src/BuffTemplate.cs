/*
 * The abstract base for buff assets: a name, a type, a lifetime, effect names, and the add,
 * remove, tick and hit hooks.
 */
using UnityEngine;

public abstract class BuffTemplate : ScriptableObject {
	public string buffName = "buff1";
	public BuffType type;
	/// <summary>
	/// The default lifetime value is 2.
	/// </summary>
	public int TTL = 2;
    public string effectName;
    public string endEffectName;
	/// <summary>
	/// BulletSkill checks for SHD to leave shielded units out of splash effects.
	/// </summary>
	public enum BuffType{
        DMG = 0,
        TRA = 1,
        SHD = 2
	}

	public abstract void OnAdd(BaseUnit target);

	public abstract void OnRemove(BaseUnit target);

    public abstract void OnEffect(BaseUnit target);

    /// <summary>
    /// An empty virtual hook, so subclasses override it only when they react to hits.
    /// </summary>
    public virtual void OnHit(BaseUnit target)
    {

    }
}
