/*
 * Keeps a reset type string and the upgrade skill items a reset click controls.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResetSkillUpgradeBtn : MonoBehaviour
{
    public string resetType;

    public UpgradeSkillItem[] controlledItems;

    public void OnResetClick()
    {
    }
}
