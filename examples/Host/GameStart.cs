// Does Unity's part at the start: the build list of scenes, the GameContext prefab with the
// inspector values and assets of data/, and the loading scene's objects when that scene loads.
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameStart
{
    // The build settings; the index is the build index (SceneBuildIndex names 2, 3 and 6).
    public static readonly string[] Scenes = {
        "xh0_Start", "xh1_Loading", "BattleMainScene", "xh3_battleScene",
        "xh4_EnterGameLoading", "xh5_BackFromGameLoading", "Plot"
    };

    public static string DataDir = Path.Combine(System.AppContext.BaseDirectory, "data");

    /// <summary>
    /// Gives the engine the scenes and the GameContext prefab, puts the GameContext into the
    /// first scene (its Awake creates or loads the profiles) and loads the loading scene.
    /// </summary>
    public static GameContext Boot()
    {
        EngineHost.SetBuildScenes(Scenes);
        EngineHost.RegisterResource("GameContext", CreateGameContextPrefab());
        RegisterLanguages();
        RegisterTips();
        SceneManager.sceneLoaded += OnSceneLoaded;
        GameObject context = (GameObject)Object.Instantiate(Resources.Load("GameContext"));
        context.name = "GameContext";
        SceneManager.LoadScene(1);
        return context.GetComponent<GameContext>();
    }

    static void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        if (scene.buildIndex == 1)
        {
            CreateLoadingScene();
        }
    }

    /// <summary>The GameContext prefab: the context with its ad manager, reminders and chest records.</summary>
    public static GameObject CreateGameContextPrefab()
    {
        GameObject prefab = new GameObject("GameContext");
        EngineHost.MakeAsset(prefab);
        GameContext context = prefab.AddComponent<GameContext>();
        prefab.AddComponent<AndroidAdMobMgr>();
        prefab.AddComponent<GamePushNotification>();
        context.chestMgr = prefab.AddComponent<ChestMobMgr>();
        context.chestMgr.chestMobConfig = LoadAsset<ChestMobConfig>("ChestMobConfig");

        JsonUtility.FromJsonOverwrite(ReadData("GameContext"), context);
        JsonUtility.FromJsonOverwrite(ReadData("levels"), context);
        context.charInfoTemplateList = new[] {
            LoadAsset<CharInfoTemplate>("CharInfoTemplate_aoshu"),
            LoadAsset<CharInfoTemplate>("CharInfoTemplate_huoyan"),
            LoadAsset<CharInfoTemplate>("CharInfoTemplate_leidian")
        };
        context.storeConfig = LoadAsset<StoreConfig>("StoreConfig");
        context.achievementMgr = LoadAsset<AchievementMgr>("AchievementMgr");

        context.arcaneBulletPrefab = CreateBulletPrefab("arcaneBullet", CreateBuff<BuffTransToAnimal>("sheep", BuffTemplate.BuffType.TRA));
        context.fireBulletPrefab = CreateBulletPrefab("fireBullet", CreateBuff<BuffSetOnFire>("burn", BuffTemplate.BuffType.DMG));
        context.lightningBulletPrefab = CreateBulletPrefab("lightningBullet", CreateBuff<BuffStune>("stun", BuffTemplate.BuffType.DMG));
        context.selectedBullet = context.arcaneBulletPrefab.GetComponent<BulletSkill>();
        return prefab;
    }

    /// <summary>A hero's ball skill as its prefab holds it, with its ball, super ball and the buff its balls may cast.</summary>
    public static GameObject CreateBulletPrefab(string name, BuffTemplate buff)
    {
        GameObject prefab = new GameObject(name);
        EngineHost.MakeAsset(prefab);
        BulletSkill skill = prefab.AddComponent<BulletSkill>();
        skill.bulletsPrefab = CreateBall(name + "Ball");
        skill.superBulletPrefab = CreateBall(name + "SuperBall");
        skill.buff = buff;
        return prefab;
    }

    /// <summary>A buff asset: the arcane sheep gets its avatar, the lightning stun its effect in the battle's sfxPool.</summary>
    static BuffTemplate CreateBuff<T>(string name, BuffTemplate.BuffType type) where T : BuffTemplate
    {
        T buff = ScriptableObject.CreateInstance<T>();
        buff.name = buff.buffName = name;
        buff.type = type;
        if (buff is BuffTransToAnimal sheep)
        {
            sheep.avatar = new GameObject("Sheep");
            EngineHost.MakeAsset(sheep.avatar);
            sheep.avatar.AddComponent<MeshRenderer>();
            sheep.avatar.AddComponent<Spine.Unity.SkeletonAnimation>();
            sheep.avatar.AddComponent<SpineAnimationController>();
        }
        if (buff is BuffStune stun)
        {
            stun.instantEffectName = "fx_stun";
        }
        return buff;
    }

    static GameObject CreateBall(string name)
    {
        GameObject ball = new GameObject(name);
        EngineHost.MakeAsset(ball);
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>().radius = 0.15f;
        ball.AddComponent<ParticleEffectPlayer>();
        ball.AddComponent<Bullet>();
        return ball;
    }

    /// <summary>The loading scene: its progress bar and label, the logo and the loader.</summary>
    public static LoadingController CreateLoadingScene()
    {
        GameObject canvas = new GameObject("Canvas", typeof(RectTransform));
        LoadingController loader = canvas.AddComponent<LoadingController>();
        loader.loadingProgress = Child<Slider>(canvas, "LoadingProgress");
        loader.loadingProgressText = Child<Text>(canvas, "LoadingProgressText");
        Child<LogoCtr>(canvas, "Logo");
        return loader;
    }

    /// <summary>
    /// The pop-out tips prefab (Resources "GameTipsPool"): the eight languages' tips tables of data/tips
    /// and the tip that shows a line. The tutorial and enemy tables (data/tutorial, data/enemies) are
    /// inspector values of scene objects: LoadAsset&lt;TutorialZh&gt;("tutorial/TutorialZh") ...
    /// </summary>
    public static GamePopOutTips RegisterTips()
    {
        GameObject prefab = new GameObject("GameTipsPool");
        EngineHost.MakeAsset(prefab);
        GamePopOutTips tips = prefab.AddComponent<GamePopOutTips>();
        tips.enTipsPackage = LoadAsset<EnTips>("tips/EnTips");
        tips.zhTipsPackage = LoadAsset<ZhTips>("tips/ZhTips");
        tips.zhFanTipsPackage = LoadAsset<ZhFanTips>("tips/ZhFanTips");
        tips.faTipsPackage = LoadAsset<FaTips>("tips/FaTips");
        tips.deTipsPackage = LoadAsset<DeTips>("tips/DeTips");
        tips.xiBanYaTipsPackage = LoadAsset<XiBanYaTips>("tips/XiBanYaTips");
        tips.puTaoYaTipsPackage = LoadAsset<PuTaoYaTips>("tips/PuTaoYaTips");
        tips.tuerQiTipsPackage = LoadAsset<TuerQiTips>("tips/TuerQiTips");
        tips.tip = new GameObject("Tip", typeof(RectTransform));
        tips.tip.AddComponent<TipInGame>().content = Child<Text>(tips.tip, "Content");
        EngineHost.MakeAsset(tips.tip);
        EngineHost.RegisterResource("GameTipsPool", prefab);
        return tips;
    }

    /// <summary>
    /// The eight language tables of data/language under Resources "Language/&lt;table&gt;", and the fonts
    /// their rows name under "Fonts/&lt;font&gt;" (blank fonts).
    /// </summary>
    public static void RegisterLanguages()
    {
        EngineHost.RegisterResource("Language/EnLanguage", LoadAsset<EnLanguage>("language/EnLanguage"));
        EngineHost.RegisterResource("Language/ZhLanguage", LoadAsset<ZhLanguage>("language/ZhLanguage"));
        EngineHost.RegisterResource("Language/ZhFanLanguage", LoadAsset<ZhFanLanguage>("language/ZhFanLanguage"));
        EngineHost.RegisterResource("Language/FaYu", LoadAsset<FaYu>("language/FaYu"));
        EngineHost.RegisterResource("Language/DeYu", LoadAsset<DeYu>("language/DeYu"));
        EngineHost.RegisterResource("Language/XiBanYa", LoadAsset<XiBanYa>("language/XiBanYa"));
        EngineHost.RegisterResource("Language/PuTaoYa", LoadAsset<PuTaoYa>("language/PuTaoYa"));
        EngineHost.RegisterResource("Language/TuErQi", LoadAsset<TuErQi>("language/TuErQi"));
        foreach (string font in new[] { "LatinFont", "ChineseFont" })
        {
            EngineHost.RegisterResource("Fonts/" + font, new Font { name = font });
        }
    }

    public static T Child<T>(GameObject parent, string name) where T : Component
    {
        GameObject child = new GameObject(name, typeof(RectTransform));
        child.transform.SetParent(parent.transform, false);
        return child.AddComponent<T>();
    }

    public static T LoadAsset<T>(string name) where T : ScriptableObject
    {
        T asset = ScriptableObject.CreateInstance<T>();
        asset.name = name;
        JsonUtility.FromJsonOverwrite(ReadData(name), asset);
        return asset;
    }

    static string ReadData(string name)
    {
        return File.ReadAllText(Path.Combine(DataDir, name + ".json"));
    }
}
