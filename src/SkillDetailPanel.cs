/*
 * Holds text fields for a skill's level, name and description, plus an Init entry that takes an
 * upgrade skill item.
 */
using Talvetia.UI;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

public class SkillDetailPanel : MonoBehaviour
{
    public Text lv;
    public Text skillName;
    public Text skillDesc;

    void Start()
    {
    }

    void Update()
    {
    }

    internal void Init(UpgradeSkillItem upgradeSkillItem)
    {
    }
}
