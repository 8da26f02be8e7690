// The battle scene's combo parts (the combo bar, the combo widget, the battle upgrade with its reward
// pop-up and the values of data/BattleUpgrade.json) and the buy tips of the overload and spell
// buttons, whose grey button shows a pop-out tip.
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public partial class Battle
{
    /// <summary>The battle upgrade and its reward pop-up: six reward icons, each with the place it flies to.</summary>
    static void Upgrades(BattleUpgrade upgrade)
    {
        JsonUtility.FromJsonOverwrite(File.ReadAllText(Path.Combine(GameStart.DataDir, "BattleUpgrade.json")), upgrade);
        upgrade.comboRewardCtrl = Stage.Stand<ComboRewardCtrl>("ComboReward", r =>
        {
            r.gameObject.AddComponent<AudioSource>();
            r.en_zh_Fonts = new Font[2];
            r.allIcons = new Image[6];
            r.allIconFlyPos = new Transform[6];
            for (int i = 0; i < 6; i++)
            {
                r.allIcons[i] = Stage.Make<Image>("Icon" + i, r.transform);
                r.allIconFlyPos[i] = Stage.Make<RectTransform>("IconTarget" + i, r.transform);
            }
        }, upgrade.transform);
    }

    /// <summary>The combo bar (one level-up clip, two hit colours) and the combo widget on the canvas.</summary>
    static void Combos(TestGameManager manager, Transform canvas)
    {
        manager.comboCtrl = Stage.Stand<ComboCtrl>("comboBar", c =>
        {
            c.ComboLevelAudio = new[] { new AudioClip() };
            c.textColors = new[] { Color.white, Color.red };
        }, canvas);
        manager.comboWidiget = Stage.Stand<ComboWidiget>("ComboWidiget", null, canvas);
    }

    /// <summary>A buy tip (BuySkillTips or BuySpellTips) on the canvas, with the panel its grey button shakes.</summary>
    public static T BuyTips<T>(string name) where T : Component
    {
        return Stage.Stand<T>(name, t => Stage.Make<DoShake>("Panel", t.transform), GameObject.Find("Canvas").transform);
    }
}
