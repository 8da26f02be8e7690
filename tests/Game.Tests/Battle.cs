// The battle scene (build index 3, "xh3_battleScene") as Unity would load it: the camera, the walls
// and the hero's line ("Finish", a trigger the aim ignores), the "Hero" with its AimLine, avatar and
// HeroController, the grid with its anchor and monster prefabs (iconMobPrefabs, index = id - 1: 1 and
// 2 melee, 4 ranger, 6 magician, 16 chest (BattleBuffs.cs); the other kinds are left out, so their
// cells hold stubs), the chest panel and side asset bar, the ball,
// spell, effect and sound managers, the effect and text pools, the overload and spell buttons, the
// intro, the pause button, the win and lose panels and the revive window (Resources "Resurrection").
// What the round, the result and the revive read is set; the rest is blank. The TutorialManager comes
// from the menu, finished. Physics is not simulated: Hit, Return and Reach deliver what it would.
using System;
using System.Collections.Generic;
using DG.Tweening;
using PathologicalGames;
using Spine.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public partial class Battle
{
    public TestGameManager Manager;
    public HeroController Hero;
    public GridManager Grid;
    public BulletsManager Bullets;
    public WinLosePaneCallBack WinPanel;
    public WinLosePaneCallBack LosePanel;
    public Collider2D Finish;

    /// <summary>The battle stood up at the latest load of scene 3.</summary>
    public static Battle Last;

    // The grid's first row, the hero and the hero's line, in world units (camera: 5 high).
    public static readonly Vector3 Anchor = new Vector3(-2.25f, 3.5f, 0f);
    public static readonly Vector3 HeroPos = new Vector3(0f, -3.8f, 0f);

    /// <summary>
    /// Saves progress past the story and the tutorial with every monster met, starts the game with
    /// boot (GameTest.Boot), lets the loader open the menu, then enters the level as the pre-battle
    /// panel's Fight does (prepare may change the profile or the level first), stands the battle
    /// up when scene 3 loads and runs its first frame. Input stays off until Begin.
    /// </summary>
    public static Battle Open(Func<GameContext> boot, int level, Action<GameContext> prepare = null)
    {
        PlayerPrefs.SetInt("WatchedPlot", 1);
        PlayerPrefs.SetInt("Tutorial1", 1);
        PlayerPrefs.SetInt("Tutorial", PlayerPrefs.GetInt("Tutorial", 100)); // a stage preset by TutorialStage.Start stays
        GameContext context = boot();
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 2, 20f));
        for (int i = 0; i < 31; i++)
        {
            EngineHost.RegisterResource("Sound/" + i, new AudioClip());
        }
        Stage.Stand<TutorialManager>("TutorialManager", t =>
        {
            t.FullScreenTranslucentBlack.SetActive(false);
            t.tutorialTipsEn = Stage.Fill(ScriptableObject.CreateInstance<TutorialEn>());
        });
        UserProfiles profile = context.GetUserProfiles();
        profile.curGameLevelIndex = level;
        profile.curLevelIndex = Math.Max(profile.curLevelIndex, level);
        profile.mobTipsRecord1 = profile.mobTipsRecord2 = -1;
        if (prepare != null)
        {
            prepare(context);
        }
        GameContext.gaming = true;
        context.ApplyAllSpecialUpgrade();
        EngineHost.RegisterResource("Resurrection", Resurrection());
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            if (scene.buildIndex == 3)
            {
                Last = Stand();
            }
        };
        SceneManager.LoadScene(3);
        Assert.True(EngineHost.RunUntil(() => SceneManager.GetActiveScene().buildIndex == 3, 2f));
        EngineHost.Step();
        return Last;
    }

    /// <summary>Runs the intro until it has turned the player's input on.</summary>
    public void Begin()
    {
        EngineHost.Run(3.5f);
    }

    public static Battle Stand()
    {
        Battle battle = new Battle();
        GameObject camera = new GameObject("Main Camera", typeof(Camera), typeof(AudioSource), typeof(CameraShakeEffect));
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 0f, -10f);
        new GameObject("UI Camera", typeof(Camera));
        new GameObject("textCanvas", typeof(RectTransform), typeof(Canvas));

        Wall("TopWall", new Vector3(0f, 4.6f, 0f), new Vector2(6f, 0.2f));
        Wall("LeftWall", new Vector3(-2.9f, 0f, 0f), new Vector2(0.2f, 10f));
        Wall("RightWall", new Vector3(2.9f, 0f, 0f), new Vector2(0.2f, 10f));
        battle.Finish = Wall("HeroLine", new Vector3(0f, -3.2f, 0f), new Vector2(6f, 0.4f));
        battle.Finish.tag = "Finish";
        battle.Finish.isTrigger = true;
        battle.Finish.gameObject.layer = 2;
        new GameObject("ResurrectLocation", typeof(RectTransform));
        new GameObject("restartFlyHpPos", typeof(RectTransform));
        new GameObject("StaminaPosition", typeof(RectTransform));

        Pool("sfxPool", "chuxian", "Hit_a", "Hit_b", "hit_last", "xiaoshi", "xiaoshi_boss", "xiaoshi_sheep", "fx_dust", "Hit_fangyu", "Fx_NengLiang_blast", "fx_stun", "heal");
        Pool("UIObjPool", "TextUI").prefabs[0].gameObject.AddComponent<TextCtrl>();
        Stage.Stand<SoundManager>("SoundManager");
        Stage.Stand<HitEffectManager>("HitEffectManager");
        // The spells (BattleSpells.cs) are instantiated by the manager; its HideInInspector slots stay empty.
        GameObject skills = new GameObject("SkillMgr");
        skills.SetActive(false);
        SkillMgr skillMgr = skills.AddComponent<SkillMgr>();
        skillMgr.skillPrefab1 = Prefab("ArcaneSpell");
        skillMgr.skillPrefab2 = Prefab("FireSpell");
        skillMgr.skillPrefab3 = Prefab("LightningSpell");
        Spells(skillMgr);
        skills.SetActive(true);
        Put<BattleUpgrade>("BattleUpgrade", Upgrades);
        Put<BattleSceneUI>("BattleSceneUI", u =>
        {
            u.tips = Stage.Make<DOTweenAnimation>("Tips", u.transform).gameObject;
            Field<BattleSceneUI>("sideAsset").SetValue(u, SideAsset(u.transform));
            u.treasureChest = ChestPanel(u.transform);
        });
        battle.Bullets = Put<BulletsManager>("BulletsManager", b => b.curSkill = GameContext.Instance.selectedBullet);
        NewGuoZaiBtn overload = Stage.Stand<NewGuoZaiBtn>("GuoZaiButton");
        SkillButtonPointerDownTrigger spell = Stage.Stand<SkillButtonPointerDownTrigger>("SkillButton", b => b.gameObject.AddComponent<AudioSource>());
        battle.Hero = Put<HeroController>("Hero", h =>
        {
            h.transform.position = HeroPos;
            h.gameObject.AddComponent<Hero>().animationController = Avatar<HeroSpineController>("Avatar", h.transform);
            Put<AimLine>("AimLine", a =>
            {
                a.line1 = Stage.Make<SpriteRenderer>("Line1", a.transform).transform;
                a.line2 = Stage.Make<SpriteRenderer>("Line2", a.transform).transform;
                a.endpoint = Stage.Make<SpriteRenderer>("End", a.transform).transform;
            }, h.transform);
            h.guozaiBtn = overload;
            h.skillBtn = spell;
        });
        battle.Grid = Put<GridManager>("GridManager", g =>
        {
            g.borderAnchor = new GameObject("BorderAnchor").transform;
            g.borderAnchor.position = Anchor;
            g.StubMob = Prefab("StubMob");
            g.StubMob.AddComponent<StubUnit>();
            g.iconMobPrefabs = new GameObject[16];
            g.iconMobPrefabs[0] = Mob<BaseUnit>("Melee1");
            g.iconMobPrefabs[1] = Mob<BaseUnit>("Melee2");
            g.iconMobPrefabs[5] = Magician();
            g.iconMobPrefabs[15] = Mob<TreasureChestUnit>("Chest");
            g.iconMobPrefabs[3] = Mob<RangerUnit>("Ranger", r =>
            {
                r.shootRange = 4f;
                r.shootCoolDown = 1;
                r.gunPoint = Part("GunPoint", r.transform).transform;
                r.bulletPrefab = Prefab("MobBullet");
                r.bulletPrefab.AddComponent<BoxCollider2D>().isTrigger = true;
                r.bulletPrefab.AddComponent<MobBulletScript>();
            });
        });

        Transform ui = Stage.Stand<CanvasRoot>("Canvas").transform;
        battle.WinPanel = Panel(1, ui);
        battle.LosePanel = Panel(0, ui);
        Put<WinSpineAnimation>("WinSpine", w =>
        {
            Stage.Make<RectTransform>("Animation", w.transform);
            w.win = battle.WinPanel;
        }, ui);
        battle.Pause = PausePanel(ui);
        Put<BattlePauseButton>("PauseButton", b =>
        {
            b.gameObject.AddComponent<Image>();
            b.battlePausePanel = battle.Pause.gameObject;
        }, ui);
        Stage.Stand<BeforeFightingUI>("BeforeFightingUI", b =>
        {
            Transform tips = Stage.Make<RectTransform>("Tips", b.transform);
            tips.SetSiblingIndex(0);
            Stage.Make<RectTransform>("Title", tips);
            Stage.Make<RectTransform>("Start", tips);
        }, ui);

        battle.Manager = Put<TestGameManager>("TestGameManager", m =>
        {
            m.BallSpeed = 10f;
            m.winPanel = battle.WinPanel;
            m.losePanel = battle.LosePanel;
            m.energyParticle = Prefab("EnergyParticle").AddComponent<EnergyParticle>().transform;
            Combos(m, ui);
        });
        return battle;
    }

    // ---- what the player and the physics engine do ----

    /// <summary>A drag from the hero toward the world point, released there (one frame each).</summary>
    public void Shoot(Vector3 worldPoint)
    {
        Vector3 screen = Camera.main.WorldToScreenPoint(worldPoint);
        EngineHost.SetMousePosition(screen);
        EngineHost.PressMouseButton(0);
        EngineHost.Step();
        EngineHost.Step();
        EngineHost.ReleaseMouseButton(0);
        EngineHost.Step();
    }

    /// <summary>The balls of the current launch (the active ones).</summary>
    public List<Bullet> Balls()
    {
        return Bullets.curSkill.normalBullets.FindAll(b => b.gameObject.activeSelf);
    }

    /// <summary>A ball hits a monster from below, as the physics engine reports it.</summary>
    public static void Hit(Bullet ball, BaseUnit mob)
    {
        Vector2 point = mob.transform.position + Vector3.down * 0.4f;
        ball.transform.position = point + Vector2.down * 0.15f;
        ball.gameObject.SendMessage("OnCollisionEnter2D", EngineHost.MakeCollision2D(mob.GetComponent<Collider2D>(), point));
    }

    /// <summary>A ball falls back onto the hero's line.</summary>
    public void Return(Bullet ball)
    {
        ball.BallRb2d.velocity = Vector2.down * 10f;
        ball.gameObject.SendMessage("OnTriggerEnter2D", Finish);
    }

    /// <summary>A monster (or its bullet) enters the hero's line.</summary>
    public void Reach(Component mob)
    {
        mob.gameObject.SendMessage("OnTriggerEnter2D", Finish);
    }

    /// <summary>The monsters alive on the grid.</summary>
    public List<BaseUnit> Mobs()
    {
        return Grid.enemyList.FindAll(m => !m.IsDead());
    }

    // ---- the scene's parts ----

    /// <summary>A live object with the component, preset before its unset fields are filled and it wakes.</summary>
    static T Put<T>(string name, Action<T> preset = null, Transform parent = null) where T : Component
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.SetActive(false);
        go.transform.SetParent(parent, false);
        T component = go.GetComponent<T>() ?? go.AddComponent<T>();
        if (preset != null)
        {
            preset(component);
        }
        Stage.Fill(component);
        go.SetActive(true);
        return component;
    }

    static BoxCollider2D Wall(string name, Vector3 position, Vector2 size)
    {
        BoxCollider2D wall = new GameObject(name).AddComponent<BoxCollider2D>();
        wall.transform.position = position;
        wall.size = size;
        return wall;
    }

    static GameObject Prefab(string name, params Type[] components)
    {
        GameObject prefab = new GameObject(name, components);
        EngineHost.MakeAsset(prefab);
        return prefab;
    }

    /// <summary>A child made while its parent is a prefab or asleep, so nothing wakes yet.</summary>
    static GameObject Part(string name, Transform parent)
    {
        GameObject part = new GameObject(name, typeof(RectTransform));
        part.transform.SetParent(parent, false);
        return part;
    }

    static SpawnPool Pool(string name, params string[] prefabs)
    {
        return Put<SpawnPool>(name, p =>
        {
            foreach (string prefab in prefabs)
            {
                p.prefabs.Add(Prefab(prefab, typeof(Text)).transform);
            }
        });
    }

    static T Avatar<T>(string name, Transform parent) where T : SpineAnimationController
    {
        GameObject avatar = Part(name, parent);
        avatar.AddComponent<MeshRenderer>();
        avatar.AddComponent<SkeletonAnimation>();
        return avatar.AddComponent<T>();
    }

    /// <summary>A monster prefab: its collider, avatar and hp bar; 3 hp (plus the level's), 1 damage.</summary>
    public static GameObject Mob<T>(string name, Action<T> setup = null) where T : BaseUnit
    {
        GameObject mob = Prefab(name);
        mob.tag = "Brick";
        mob.AddComponent<BoxCollider2D>().size = new Vector2(0.8f, 0.8f);
        Avatar<SpineAnimationController>("Avatar", mob.transform);
        GameObject bar = Part("HpBar", mob.transform);
        bar.AddComponent<HPBar>();
        Part("Fill", bar.transform).AddComponent<SpriteRenderer>().gameObject.AddComponent<HpController>();
        T unit = mob.AddComponent<T>();
        unit.maxHp = 3;
        unit.damage = 1;
        if (setup != null)
        {
            setup(unit);
        }
        return mob;
    }

    /// <summary>A result panel (1 win, 0 lose) with its top bar, stars, reward lines and buttons.</summary>
    static WinLosePaneCallBack Panel(int id, Transform canvas)
    {
        return Put<WinLosePaneCallBack>(id == 1 ? "WinPanel" : "LosePanel", p =>
        {
            p.PanelID = id;
            Bar(p.transform, "Hp", "staminaText", "Button");
            Bar(p.transform, "diamond", "diamondText", "adddiamondButton");
            Bar(p.transform, "coin", "coinText", "addcoinButton");
            p.objStars = Part("Stars", p.transform).transform;
            p.contentElements = new GameObject[6];
            for (int i = 0; i < 6; i++)
            {
                p.contentElements[i] = Part("Reward" + i, p.transform);
            }
            for (int i = 0; i < 3; i++)
            {
                Part("Star" + i, p.objStars);
            }
            // The level's stored stars: child n shows n stars.
            Transform stored = Part("StoredStars", p.transform).transform;
            for (int i = 0; i <= 3; i++)
            {
                Part(i + "Stars", stored);
            }
            stored.gameObject.AddComponent<GameWinStarCtr>();
            p.TutorialBlack = Stage.Make<Image>("TutorialBlack", p.transform).gameObject;
            p.staminaPrefab = Prefab("FlyingStamina");
            p.gameObject.AddComponent<DOTweenAnimation>().autoPlay = false;
            Stage.Make<SkeletonGraphic>("StarsSpine", p.transform).gameObject.AddComponent<GameWinStarSpineCtr>();
        }, canvas);
    }

    static void Bar(Transform panel, string name, string text, string button)
    {
        Transform bar = Part(name, panel).transform;
        Stage.Make<Text>(text, bar).text = "0";
        Stage.Make<Button>(button, bar);
    }

    /// <summary>The revive window prefab (Resources "Resurrection").</summary>
    static GameObject Resurrection()
    {
        GameObject prefab = Prefab("Resurrection");
        ResurrectGameObjCtr window = prefab.AddComponent<ResurrectGameObjCtr>();
        GameObject ad = Part("ADButton", prefab.transform);
        ad.AddComponent<Button>().image = ad.AddComponent<Image>();
        window.ADBtn = ad.GetComponent<Button>();
        Part("Icon", ad.transform);
        Field<ResurrectGameObjCtr>("resurrectBt").SetValue(window, ad.AddComponent<ADButton>());
        ad.GetComponent<ADButton>().adTYPE = ADButton.ADTYPE.getRevive;
        Stage.Fill(window);
        return prefab;
    }

    static System.Reflection.FieldInfo Field<T>(string name)
    {
        return typeof(T).GetField(name, System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
    }
}
