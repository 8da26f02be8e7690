// The tutorial as Unity would load it: the TutorialManager (kept across scenes) with its two canvases
// holding what its scene fields point at (the black full-screen button tagged TutorialPanel, the mask,
// arrow and bubble places, the bubble with its typed text tagged TutorialTipsText, thumbs, tracks,
// GoUpgrade, the spell animation), the eight tutorial tables of data/tutorial, the tutorial's Resources
// prefabs as blank objects (GuideTipsPos/<aspect>/Class<stage + 1>/Pos<i>, WindowMask/<aspect>/<cut>,
// RedArrow/<aspect>/<arrow>, NewSkill/UnlockMagicBall and UnlockSpell), and the TutorialStepExecuter
// each scene holds (menu: scene 2, battle: scene 3). "fightBtn" and the tagged level buttons are the menu scene's.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static partial class TutorialStage
{
    public static readonly string[] WindowCuts = { "windowMask_2Enemies", "windowMask_BounceUseEnemies", "windowMask_ComboRewardBar",
        "windowMask_DefenceBar", "windowMask_SkillMagicBall", "windowMask_SkillSpellBtn", "windowMask_SkillUpgradeBar" };
    public static readonly string[] Arrows = { "Arrow2Enemies", "ArrowBounceEnemiesShort", "ArrowChapter", "ArrowComboBar",
        "ArrowDefence", "ArrowSkillBall", "ArrowSpellBtn" };

    public static TutorialManager Manager { get { return TutorialManager.Instance; } }

    /// <summary>The black full-screen button: the tap most steps wait for.</summary>
    public static Button Black { get { return Manager.FullScreenTranslucentBlack.GetComponent<Button>(); } }

    /// <summary>The bubble's text, typed by its TextTyperCtr.</summary>
    public static Text Tip { get { return Manager.tutorialTipsText.GetComponent<Text>(); } }

    /// <summary>
    /// Stores the game as it stands at the start of stage (PlayerPrefs "Tutorial" = stage; from stage 1 the
    /// story is watched and the first battle won, "Tutorial1" = 1; from stage 3 level 1's tutorial is done,
    /// "TutorialClass3" = -1), registers the tutorial's prefabs and, at each load of scene 2 or 3, stands
    /// the manager (once, so that the finished one MainMenu.Open or Battle.Open stands leaves again) and
    /// the scene's executer; stage 0 stands the battle itself (Battle.Last, with its UI camera tagged UICam and
    /// the hero's defence bar tagged DefenceBar) when the story opens it.
    /// Call before Boot, MainMenu.Open or Battle.Open (both keep a preset "Tutorial").
    /// </summary>
    public static void Start(int stage)
    {
        PlayerPrefs.SetInt("Tutorial", stage);
        if (stage != 0)
        {
            PlayerPrefs.SetInt("WatchedPlot", 1);
            PlayerPrefs.SetInt("Tutorial1", 1);
        }
        if (stage >= 3)
        {
            PlayerPrefs.SetInt("TutorialClass3", -1);
        }
        Register();
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.buildIndex != 2 && scene.buildIndex != 3)
            {
                return;
            }
            if (TutorialManager.Instance == null)
            {
                Stand();
            }
            if (stage == 0 && scene.buildIndex == 3)
            {
                Battle.Last = Battle.Stand();
                GameObject.Find("UI Camera").tag = "UICam";
                GameObject defence = new GameObject("DefenceBar", typeof(RectTransform));
                defence.tag = "DefenceBar";
                defence.transform.position = Battle.HeroPos;
            }
            Stage.Stand<TutorialStepExecuter>("TutorialStepExecuter", e => e.m_GameScene = scene.buildIndex == 3 ? TutorialStepExecuter.GameScene.Battle : TutorialStepExecuter.GameScene.MainMenu);
        };
    }

    /// <summary>The tutorial's prefabs under Resources, and the sounds it plays.</summary>
    public static void Register()
    {
        for (int i = 0; i < 31; i++)
        {
            EngineHost.RegisterResource("Sound/" + i, new AudioClip());
        }
        for (int stage = 0; stage <= 10; stage++)
        {
            for (int i = 0; i < 6; i++)
            {
                EngineHost.RegisterResource(TutorialUIData.TipsPos + "/Class" + (stage + 1) + "/Pos" + i, Prefab("Pos" + i));
            }
        }
        foreach (string cut in WindowCuts)
        {
            EngineHost.RegisterResource(TutorialUIData.WindowMaskPath + cut, Prefab(cut));
        }
        foreach (string arrow in Arrows)
        {
            EngineHost.RegisterResource(TutorialUIData.RedArrow + arrow, Prefab(arrow));
        }
        EngineHost.RegisterResource("NewSkill/UnlockMagicBall", Prefab("UnlockMagicBall"));
        EngineHost.RegisterResource("NewSkill/UnlockSpell", Prefab("UnlockSpell"));
    }

    /// <summary>The manager as its prefab holds it; it wakes (runs the stored stage's class) and stays.</summary>
    public static TutorialManager Stand()
    {
        GameObject root = new GameObject("TutorialManager");
        root.SetActive(false);
        TutorialManager t = root.AddComponent<TutorialManager>();
        Transform canvas = Part("TutorialCanvas", root.transform, typeof(Canvas)).transform;
        Part("TutorialGameTime", root.transform);
        Image black = Part("FullScreenTranslucentBlack", canvas, typeof(Image), typeof(Button)).GetComponent<Image>();
        black.GetComponent<Button>().image = black;
        black.gameObject.tag = "TutorialPanel";
        black.gameObject.SetActive(false);
        t.FullScreenTranslucentBlack = black.gameObject;
        t.windowMaskPos = Part("windowMaskPos", canvas);
        t.ArrowTipsPos = Part("ArrowTipsPos", canvas);
        t.GuideTipsPos = Part("GuideTipsPos", canvas);
        t.shootTrackTutorial = Part("shootTrack", canvas);
        t.FingerSliding = Part("Thumb", canvas);
        t.BounceTrack = Part("BounceTrack", canvas);
        t.DefeatOthers = Part("DefeatOthers", canvas);
        t.DefeatOthers.tag = "DefeatOthers";
        t.animaThumbSpine = Part("ThumbMainMenu", canvas);
        Part("ThumbSpine", t.animaThumbSpine.transform);
        t.GoUpgrade = Part("GoUpgrade", canvas, typeof(Image), typeof(Button)).GetComponent<Button>();
        t.TutorialBattleTimeParent = root.transform.GetChild(1).gameObject;

        GameObject tips = Part("GuideTips", canvas);
        tips.SetActive(false);
        GuideTipsCtr guide = tips.AddComponent<GuideTipsCtr>();
        guide.guides = Part("Guides", tips.transform, typeof(Image)).transform;
        guide.GuideBreathTween = guide.guides.gameObject.AddComponent<DG.Tweening.DOTweenAnimation>();
        guide.GuideBreathTween.autoPlay = false;
        guide.PopOutTime = 0.3f;
        guide.stayTime = 0.3f;
        guide.nextGuideInterval = 0.1f;
        guide.PopOutEnd = new UnityEngine.Events.UnityEvent();
        t.GuideTips = guide;
        t.tutorialTipsText = Part("TutorialTipsText", guide.guides, typeof(Text), typeof(TextTyperCtr));
        t.tutorialTipsText.tag = "TutorialTipsText";

        SpellAnimation spell = Part("SpellAnimation", canvas).AddComponent<SpellAnimation>();
        spell.parent = spell.gameObject;
        Stage.Fill(spell);

        Tables(t);
        root.SetActive(true);
        return t;
    }

    /// <summary>The eight languages' tutorial tables (data/tutorial), as the manager's inspector holds them.</summary>
    public static void Tables(TutorialManager t)
    {
        t.tutorialTipsEn = GameStart.LoadAsset<TutorialEn>("tutorial/TutorialEn");
        t.tutorialTipsZh = GameStart.LoadAsset<TutorialZh>("tutorial/TutorialZh");
        t.tutorialTipsFan = GameStart.LoadAsset<TutorialFan>("tutorial/TutorialFan");
        t.tutorialTipsFa = GameStart.LoadAsset<TutorialFa>("tutorial/TutorialFa");
        t.tutorialTipsDe = GameStart.LoadAsset<TutorialDe>("tutorial/TutorialDe");
        t.tutorialTipsXiBanYa = GameStart.LoadAsset<TutorialXiBanYa>("tutorial/TutorialXiBanYa");
        t.tutorialTipsPuTaoYa = GameStart.LoadAsset<TutorialPuTaoYa>("tutorial/TutorialPuTaoYa");
        t.tutorialTipsTuerQi = GameStart.LoadAsset<TutorialTuerQi>("tutorial/TutorialTuerQi");
    }

    /// <summary>A tap on the screen (press, release); the button under it, if any, is clicked at the release.</summary>
    public static void Tap(Button button = null)
    {
        EngineHost.PressMouseButton(0);
        EngineHost.Step();
        EngineHost.ReleaseMouseButton(0);
        if (button != null)
        {
            button.OnPointerClick(new PointerEventData(EventSystem.current));
        }
        EngineHost.Step();
    }

    /// <summary>Runs frames until the bubble's line is typed out whole.</summary>
    public static bool Typed(string line, float maxSeconds = 5f)
    {
        return EngineHost.RunUntil(() => Manager.tutorialTipsText.activeInHierarchy && Tip.text == line, maxSeconds);
    }

    static GameObject Part(string name, Transform parent, params Type[] components)
    {
        GameObject part = new GameObject(name, typeof(RectTransform));
        part.transform.SetParent(parent, false);
        foreach (Type component in components)
        {
            part.AddComponent(component);
        }
        return part;
    }

    static GameObject Prefab(string name)
    {
        GameObject prefab = new GameObject(name, typeof(RectTransform));
        EngineHost.MakeAsset(prefab);
        return prefab;
    }
}
