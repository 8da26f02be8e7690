/*
 * Supplies the starting text parameter as a progress fraction: type 0 gives level, e.g. 3 of 5 as
 * "3/5", type 1 gives stars, and other types give null.
 */
using UnityEngine;

public class ControlTextDisplay : ITextFormatter {

    public RoleCtr roleCtr;
    public int type;

    public override object GetParameterAtStart()
    {
        switch (type)
        {
            case 0:
                return roleCtr.CurrentLevelV.ToString() + "/" + roleCtr.NeededLevelV.ToString();
            case 1:
                return roleCtr.CurrentStarlV.ToString() + "/" + roleCtr.NeededStarV.ToString();
            default:
                return null;
        }
    }
}
