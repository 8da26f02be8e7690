/*
 * An event that kills the target outright through die().
 */
using UnityEngine;

[CreateAssetMenu(menuName = "AbilitySystem/events/DieInstantlyEvent")]
public class DieInstantlyEvent : AbilityEvent
{
    public override void OnEventTriggered(BaseUnit target)
    {
        Debug.Log("触发了即死被动");
        target.die();
    }
}
