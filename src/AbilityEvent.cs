/*
 * Base for effects that an ability trigger applies to one target unit.
 */
using UnityEngine;

public abstract class AbilityEvent : ScriptableObject
{
    public abstract void OnEventTriggered(BaseUnit target);
}
