/*
 * An asset holding a bullet upgrade table plus English and Chinese text.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "子弹升级表")]
public class BulletUpgradeTemplate : ScriptableObject
{
    public BulletUpgradeItem[] upgradeItems;

    public string desc_en;
    public string desc_cn;
    public string title_en;
    public string title_cn;

    public string GetTitle()
    {
        // Language ID 0 selects the English fields and 1 the Chinese ones. Any other ID falls back
        // to English.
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

    /// <summary>
    /// Follows the same language rule as GetTitle.
    /// </summary>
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
}
