using UnityEngine;

/// <summary>
/// A unit's hp bar: its fill (the HpController under it) shows CurrentValue out of MaxValue.
/// </summary>
public class HPBar : MonoBehaviour
{
    public int MaxValue;
    public int CurrentValue;

    private HpController fill;

    void Start()
    {
        fill = GetComponentInChildren<HpController>();
    }

    void Update()
    {
        fill.FillAmout = (float)CurrentValue / MaxValue;
    }
}
