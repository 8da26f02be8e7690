using UnityEngine;

/// <summary>
/// A unit's hp bar.
/// </summary>
public class HPBar : MonoBehaviour
{
    public int MaxValue;
    public int CurrentValue;
}
