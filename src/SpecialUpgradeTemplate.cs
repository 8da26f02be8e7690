/*
 * An asset for an overload or active skill's upgrade levels, with localized text. It also writes
 * the bought patches onto the skill component of its skill prefab.
 */
using UnityEngine;
using System.Collections.Generic;

[CreateAssetMenu(menuName = "过载和主动技能升级表")]
public class SpecialUpgradeTemplate : ScriptableObject
{
    public GameObject skillObject;

    public SpecialUpItem[] upgradeItems;

    public string desc_en;
    public string desc_cn;
    public string title_en;
    public string title_cn;

    public string GetTitle()
    {
        // ID 0 is English and 1 is Chinese. Other IDs fall back to English.
        if (LanguageIDRecord.LanguageID == 0)
        {
            return title_en;
        }
        else if (LanguageIDRecord.LanguageID == 1)
        {
            return title_cn;
        }

        return title_en;
    }

    public string GetDescription()
    {
        if (LanguageIDRecord.LanguageID == 0)
        {
            return desc_en;
        }
        else if (LanguageIDRecord.LanguageID == 1)
        {
            return desc_cn;
        }

        return desc_en;
    }

    public void ApplyUpgrade(int curLevel)
    {
        // This writes to the component on the referenced skillObject, not to a copy.
        SimpleSkill skill = skillObject.GetComponent<SimpleSkill>();
        // A fresh list means repeated calls replace the patches instead of adding more. For
        // example, curLevel 2 gives the patches of items 0 and 1.
        skill.upgradePatches = new List<AbilityPatch>();
        for (int i = 0; i < curLevel; i++)
        {
            skill.upgradePatches.Add(upgradeItems[i].patch);
        }
    }

    public SimpleSkill GetSkill()
    {
        return skillObject.GetComponent<SimpleSkill>();
    }

    public bool IsResourceEnoughToUpgrade(int level, int gold, int stone)
    {
        // level indexes the item being checked, so level 0 reads the first item's cost. An index
        // outside the table throws.
        SpecialUpItem item = upgradeItems[level];
        // The comparisons are inclusive, so exactly enough gold and stone passes.
        if (gold >= item.goldCost && stone >= item.magicStoneCost)
        {
            return true;
        }
        return false;
    }
}
