// The main menu scene (build index 2, "BattleMainScene") as Unity would load it: the canvas with the
// menu controller and its view holders, the buy-stamina panel, the store's tabs and packs, the
// tutorial manager at rest, and the sounds and red dots the menu loads from Resources. What the
// menu's jobs read is set; the rest is blank. Other screens add their panels under Canvas.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public partial class MainMenu
{
    public GameObject Canvas;
    public GameUIController Ui;
    public BuyHpPanelCtr BuyHp;
    public StoreCategory Store;
    public TopPanel Top;
    public BottomPanel Bottom;
    public SidePanel Side;
    public Chapter Chapter;
    public Characters Characters;
    public Achievement Achievement;
    public Store StorePanel;

    /// <summary>The menu stood up at the latest load of scene 2.</summary>
    public static MainMenu Last;

    /// <summary>
    /// Saves progress past the story and the tutorial, starts the game with boot (GameTest.Boot),
    /// runs prepare, lets the loader open scene 2, stands the menu up with the extra parts a job
    /// needs and runs its first frame.
    /// </summary>
    public static MainMenu Open(Func<GameContext> boot, Action<MainMenu> parts = null, Action<GameContext> prepare = null)
    {
        PlayerPrefs.SetInt("WatchedPlot", 1);
        PlayerPrefs.SetInt("Tutorial1", 1);
        PlayerPrefs.SetInt("Tutorial", PlayerPrefs.GetInt("Tutorial", 100)); // a stage preset by TutorialStage.Start stays
        GameContext context = boot();
        if (prepare != null)
        {
            prepare(context);
        }
        StandOnLoad(parts);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 20f));
        EngineHost.Step();
        return Last;
    }

    /// <summary>Comes back from a battle as the player does: through scene 5's loader into the menu.</summary>
    public static void BackFromBattle()
    {
        GameContext.enterGame = true;
        SceneManager.LoadScene(5);
        EngineHost.Step();
        Stage.Stand<BackFromGameLoading>("Loader");
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 5f));
    }

    /// <summary>Stands the menu up (into Last) with its extra parts each time scene 2 loads; call after Boot.</summary>
    public static void StandOnLoad(Action<MainMenu> parts = null)
    {
        for (int i = 0; i < 31; i++)
        {
            EngineHost.RegisterResource("Sound/" + i, new AudioClip());
        }
        EngineHost.RegisterResource("RedPoint/RedPointPoolManager", new GameObject("RedPointPoolManager", typeof(RedPointPoolManager)));
        EngineHost.RegisterResource("RedPoint/RedPointCharacter", new GameObject("RedPointCharacter", typeof(RedPointCtr)));
        EngineHost.RegisterResource("RedPoint/RedPointAchievement", new GameObject("RedPointAchievement", typeof(RedPointCtr)));
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.buildIndex == 2)
            {
                Last = Stand();
                if (parts != null)
                {
                    parts(Last);
                }
            }
        };
    }

    public static MainMenu Stand()
    {
        MainMenu menu = new MainMenu();
        menu.Canvas = Stage.Stand<CanvasRoot>("Canvas").gameObject;
        Transform canvas = menu.Canvas.transform;
        if (TutorialManager.Instance == null) // a kept one (TutorialStage) would destroy this copy after its first Update
        Stage.Stand<TutorialManager>("TutorialManager", t =>
        {
            t.FullScreenTranslucentBlack.SetActive(false);
            t.tutorialTipsEn = Stage.Fill(ScriptableObject.CreateInstance<TutorialEn>());
            TutorialStage.Tables(t); // its dialogue follows a language switch (settings)
            t.tutorialTipsText.AddComponent<TextTyperCtr>();
        });
        menu.BuyHp = Stage.Stand<BuyHpPanelCtr>("BuyHpPanel", p =>
        {
            BuyHpParts(p);
            Button ad = Stage.Make<Button>("ADButton", p.transform);
            ad.targetGraphic = ad.gameObject.AddComponent<Image>();
            ad.gameObject.AddComponent<ADButton>();
            Stage.Make<RectTransform>("Icon", ad.transform);
        }, canvas);
        Stage.Make<UnlockNewRoleCtr>("UnlockNewRole", canvas);
        menu.Ui = Stage.Stand<GameUIController>("GameUIController", c =>
        {
            UnityEngine.Object.DestroyImmediate(c.buyHpInstance.gameObject);
            c.buyHpInstance = menu.BuyHp;
            c.popOutPanel.buyHpPanel = new PopOutPanel.BuyHpPanel { BuyHpPanelObj = menu.BuyHp.gameObject };
            c.popOutPanel.settingPanel.SetPanel = Stage.Make<RectTransform>("SettingPanel", canvas).gameObject;
            c.popOutPanel.BgPanel = Stage.Make<RectTransform>("BgPanel", canvas).gameObject;
            c.clickTopCoinButton.AddListener(() => menu.Store.ClickCategoryButton(0));
            c.clickTopDiamondButton.AddListener(() => menu.Store.ClickCategoryButton(1));
            menu.Top = Field<TopPanel>(c, "topPanel");
            menu.Bottom = Field<BottomPanel>(c, "bottomPanel");
            menu.Side = Field<SidePanel>(c, "sidePanel");
            menu.Chapter = Field<Chapter>(c, "chapter");
            menu.Characters = Field<Characters>(c, "charactersPanel");
            menu.Achievement = Field<Achievement>(c, "achievementPanel");
            menu.StorePanel = Field<Store>(c, "store");
            menu.Store = Stage.Stand<StoreCategory>("Store", s =>
            {
                s.scrollviews = new GameObject[3];
                s.categoryBtns = new Button[3];
                for (int i = 0; i < 3; i++)
                {
                    s.scrollviews[i] = Stage.Make<RectTransform>("Page" + i, s.transform).gameObject;
                    Transform tab = Stage.Make<RectTransform>("Tab" + i, s.transform);
                    Stage.Make<RectTransform>("Off", tab);
                    Stage.Make<RectTransform>("On", tab);
                    s.categoryBtns[i] = Stage.Make<Button>("Button", tab);
                }
            }, menu.StorePanel.storePanel.transform);
            Stage.Stand<PackageGenerater>("Packs", null, menu.Store.transform);
            menu.Top.hp.HpNum.text = menu.Top.readyPanleStamina.text = menu.Top.coin.CoinNum.text = menu.Top.diamond.DiamondNum.text = "0";
            Stage.Make<GameObjectIdentifier>("RedPointPlace", menu.Bottom.character.button.transform).m_name = GameObjectIdentifier.IDName.characterBottom;
            Stage.Make<GameObjectIdentifier>("RedPointPlace", menu.Bottom.achievement.button.transform).m_name = GameObjectIdentifier.IDName.achievment;
        }, canvas);
        menu.StandStore();
        return menu;
    }

    /// <summary>The store's goods (MenuStore.cs).</summary>
    partial void StandStore();

    /// <summary>A private field of a scene object, as the inspector shows it.</summary>
    public static T Field<T>(object target, string name)
    {
        return (T)target.GetType().GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(target);
    }
}
