// The battle scene's parts the battle stages use, as the scene holds them: the BattleTime that names the
// level's stage, the UI camera tagged UICam, and the game-time canvas (GraphicRaycaster with its
// GraphicRaycasterCtr) over the super-ball and spell buttons, tagged MagicBallSkill and SpellSkill.
using System;
using UnityEngine;
using UnityEngine.UI;

public static partial class TutorialStage
{
    /// <summary>The buttons' places on the screen (pixels), where a tap reaches them.</summary>
    public static readonly Vector3 MagicBallAt = new Vector3(100f, 100f, 0f), SpellAt = new Vector3(400f, 100f, 0f);

    /// <summary>The battle at the level with the tutorial stored at stage, its tutorial parts stood up.</summary>
    public static Battle OpenBattle(Func<GameContext> boot, int stage, int level, Action<GameContext> prepare = null)
    {
        Start(stage);
        Battle battle = Battle.Open(boot, level, prepare);
        GameObject.Find("UI Camera").tag = "UICam";
        Transform canvas = new GameObject("GameTimeCanvas", typeof(RectTransform), typeof(Canvas), typeof(GraphicRaycaster), typeof(GraphicRaycasterCtr)).transform;
        Button(battle.Hero.guozaiBtn, "MagicBallSkill", MagicBallAt, canvas);
        Button(battle.Hero.skillBtn, "SpellSkill", SpellAt, canvas);
        Stage.Stand<BattleTime>("BattleTime");
        EngineHost.Step();
        return battle;
    }

    static void Button(Component button, string tag, Vector3 at, Transform canvas)
    {
        button.transform.SetParent(canvas, false);
        button.tag = tag;
        button.transform.position = at;
        Image image = button.GetComponent<Image>() ?? button.gameObject.AddComponent<Image>();
        image.rectTransform.sizeDelta = new Vector2(80f, 80f);
    }

    /// <summary>A tap on the screen at the point (pixels).</summary>
    public static void TapAt(Vector3 screen)
    {
        EngineHost.SetMousePosition(screen);
        Tap();
    }
}
