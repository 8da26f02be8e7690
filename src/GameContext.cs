/*
 * Holds the player's saved progress, currency, stamina and achievement counters for the whole run
 * as one persistent Unity object, loaded from PlayerPrefs in Init and written back through the
 * Save methods. Level progress lives in one string with one digit per level, each digit a
 * three-bit star mask that the Encode/Decode pair converts and that the star counters, unlock
 * checks and UpdateLevelResult all read. GetUserProfiles runs the daily reset before returning, so
 * any caller going through it sees refreshed stamina and purchase counts. Stamina regeneration is
 * polled through UpdateStaminaRecover and keeps its anchor time in PlayerPrefs between sessions.
 * Purchases, ad prompts and analytics events are routed here as well, and most mutators change
 * memory only, leaving persistence to a later save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using DG.Tweening;
using UnityEngine.Rendering;


/// <summary>
/// Game context -- a singleton that hold the game data record in the entire game lifecycle.
/// </summary>
public class GameContext : MonoBehaviour
{
		/// <summary>
		/// PlayerPrefs keys used by PlayerPrefsExtend to store and load each serialized profile
		/// object.
		/// </summary>
		public static readonly string USER_PROFILE = "UserProfiles";
		public static readonly string ACHIEV_PROFILE = "achievementProfiles";
		public static readonly string STORE_PROFILE= "storeprofiles";
		public static readonly string GAME_CONFIG = "GameConfigs";
		public static readonly string SKILL_ARCANE = "arcane";
		public static readonly string SKILL_FIRE = "fire";

	/// <summary>
	/// Unlock rules for the second and third characters, read by SwitchUnlockChar and
	/// CheckUnlockCondition; c3unlockLevel is also used as the 25-level chapter size in
	/// GetChapterStars.
	/// </summary>
	public const int c2unlockLevel = 10;
	public const int c2unlockStar = 0;
	public const int c2buyPrice = 2000;
	public const int c3unlockLevel = 25;
	public const int c3unlockStar = 0;
	public const int c3buyPrice = 5000;
		
		private AchievementProfiles achievementProfiles;
		private StoreProfile storeProfiles;
		private UserProfiles userProfiles;
		private GameConfigs gameConfigs;

    [Tooltip("解锁所有关卡、所有角色，仅限测试使用")]
    public bool isFullUnlock;
    [Tooltip("体力最大值，奖励的体力可以突破此上限")]
    public int MAX_STAMINA=10;
		/// <summary>
		/// CheckDayChange does not read this value; the daily purchase allowance it writes comes
		/// from buyStaminaMaxTimes.
		/// </summary>
		public readonly int Max_Stamina_BuyTimes = 3;
    [Header("一天最大购买体力次数")]
    public int buyStaminaMaxTimes =3;

    [Tooltip("连击奖励第一级的连击数")]
    public int bonusStartCombo = 30;
    [Tooltip("连击奖励每升一级的连击数")]
    public int bonusLevelUpCombo = 20;

    [HideInInspector]
		public string heroName = "aoshu";
		private const string namePrefix = "Spine_hero_";

		public float hpFactor = 1f;

		/// <summary>
		/// Per-character tables searched linearly by GetCharInfo, by either charID or charName.
		/// </summary>
		public CharInfoTemplate[] charInfoTemplateList;

    [Header("是否显示广告按钮")]
    public bool isShowADbutton;
    public IAdMgr admgr;

		public ChestMobMgr chestMgr;
		public CombatPurchase combatPurchase;
		public AchievementMgr achievementMgr;
    [Tooltip("胜利后看广告得金币，每章的金币数量")]
    public int[] AdGoldReward;
    /// <summary>
    /// Indexed by the zero-based chapter from GetChapter, so it needs an entry for every chapter
    /// reachable by curGameLevelIndex.
    /// </summary>
    public int[] chapterHpRequirement;

    public LevelData[] levelDatas;

		internal readonly int UnlockSpellLevel = 6;
		internal readonly int UnlockMagicSkillLevel = 3;

		/// <summary>
		/// Singleton backing field; set either by Awake on the first instance or by the lazy
		/// Instance getter.
		/// </summary>
		private static GameContext instance = null;
		private static object _lock = new object();
		private static Dictionary<string, int> hz;
		/// <summary>
		/// Anchor time for stamina regeneration; each whole hour after it grants one stamina, and
		/// it is also mirrored to PlayerPrefs so it survives restarts.
		/// </summary>
		DateTime lastCheckTime;
		/// <summary>
		/// True while a regeneration cycle is running; UpdateStaminaRecover uses it to choose
		/// between starting and checking.
		/// </summary>
		private bool isRecovering;

		public StoreConfig storeConfig;

		public static bool enterGame = false;
		public static bool gaming = false;
		public static bool playerHasPlayedGame = false;
		public static int WinCount = 0;

		/// <summary>
		/// Filled from the upgrade tables by ApplyAllSpecialUpgrade; heroFormalMaxHP takes the same
		/// value as aoshuMaxHP.
		/// </summary>
		public int heroFormalMaxHP = 0;
		public int aoshuMaxHP = 0;
		public int huoyanMaxHP = 0;
		public int leidianMaxHP = 0;

		public GameObject arcaneBulletPrefab;
		public GameObject arcaneSpellPrefab;
		public GameObject fireBulletPrefab;
		public GameObject fireSpellPrefab;
		public GameObject lightningBulletPrefab;
		public GameObject LightningSpellPrefab;

		/// <summary>
		/// Seconds accumulated toward the 30-second idle check on the level selection scene.
		/// </summary>
		private float playerNoActionsTimes = 0f;
		public BulletSkill selectedBullet;
		public CharID curCharID;
		public static int RecentlyUsedRole = 0;
    public static bool WinGameOnTheLastOne = false;

		/// <summary>
		/// Runs the day-change check first, so every caller receives a profile whose stamina and
		/// purchase counts already reflect today.
		/// </summary>
		public UserProfiles GetUserProfiles()
		{
				this.CheckDayChange();
				return userProfiles;
		}
		public AchievementProfiles GetAchieveProfiles()
		{
				return achievementProfiles;
		}
		public StoreProfile GetStoreProfiles()
		{
				return storeProfiles;
		}
		public GameConfigs GetGameConfigProfiles()
		{
				return gameConfigs;
		}

		/// <summary>
		/// Maps the currently played level to its chapter and returns that chapter's HP
		/// requirement.
		/// </summary>
		internal int GetCurrentLevelHpRequirement()
		{
				var chapterIndex = GetChapter((GetUserProfiles().curGameLevelIndex));
				return chapterHpRequirement[chapterIndex];
		}
		/// <summary>
		/// Chapters are 25 levels wide and zero-based: level 0 is treated as level 1, so levels 0
		/// to 25 give 0, 26 to 50 give 1 and 51 gives 2, via ceil(level/25) - 1.
		/// </summary>
		public int GetChapter(int level)
		{
				if (level == 0)
				{
						level++;
				}
				return (int)Math.Ceiling(level / 25.0f) - 1;
		}

		public static GameContext Instance
		{
				get
				{
						// The lock serializes lazy creation so concurrent first calls cannot both
						// instantiate a prefab.
						lock (_lock)
						{
								if (instance == null)
								{
										instance = FindObjectOfType<GameContext>();

										// With duplicates in the scenes the first one found is
										// kept and the error is only logged.
										if (FindObjectsOfType<GameContext>().Length > 1)
										{
												Debug.LogError("One more GameContext found");
												return instance;
										}

										if (instance == null)
										{
												// When no scene object exists, the GameContext
												// prefab is loaded from Resources and kept across
												// scene loads; its Awake runs during Instantiate and
												// already registers it as the instance.
												GameObject gameContextObj = Instantiate(Resources.Load("GameContext"), Vector3.zero, Quaternion.identity) as GameObject;
												gameContextObj.name = "GameContext";
												DontDestroyOnLoad(gameContextObj);
												instance = gameContextObj.GetComponent<GameContext>();

												// A prefab without this component leaves the getter
												// returning null, so callers would fail on first
												// use.
												if (instance == null)
												{
														Debug.LogError("no GameContext script attached to GameContext GameObject");
														return null;
												}
												return instance;
										}
								}

								return instance;
						}
				}
		}

		void Awake ()
		{
				// The first instance survives scene loads and runs Init once; any later copy, such
				// as one placed in a reloaded scene, destroys itself so only one set of profiles
				// stays in memory.
				if (instance == null)
				{
						instance = this;
						DontDestroyOnLoad(gameObject);
						this.Init();
				}  
				else if (instance != this)
				{
						Destroy(gameObject);
				}
		}

		private void Init()
		{
				// The ad manager is taken from an Android ad component on the same object; daily
				// refresh and idle ads call into it.
				admgr = this.GetComponent<AndroidAdMobMgr>();
				combatPurchase = new CombatPurchase(this);

				// 初始化数据配置
				this.userProfiles = PlayerPrefsExtend.GetValue<UserProfiles>(USER_PROFILE);
				this.achievementProfiles = PlayerPrefsExtend.GetValue<AchievementProfiles>(ACHIEV_PROFILE);
				this.storeProfiles = PlayerPrefsExtend.GetValue<StoreProfile>(STORE_PROFILE);
				this.gameConfigs = PlayerPrefsExtend.GetValue<GameConfigs>(GAME_CONFIG);
				// 上次选的语言，第一次启动用系统语言
				LanguageIDRecord.LanguageID = PlayerPrefs.GetInt("CURRENT_LAN_ID", LanguageIDRecord.SystemLanguageID());

				// A loginTimes of zero marks a first launch: fresh profiles replace whatever was
				// loaded, and all but the user profile are saved at once; the user profile is
				// saved at the end of Init.
				if (userProfiles.loginTimes == 0)
				{
						userProfiles = new UserProfiles ();
						userProfiles.firstLoginDay = DateTime.Today.DayOfYear;

						achievementProfiles = new AchievementProfiles ();
						PlayerPrefsExtend.Save (ACHIEV_PROFILE, achievementProfiles);
				
						gameConfigs = new GameConfigs ();
						PlayerPrefsExtend.Save (GAME_CONFIG, gameConfigs);

						storeProfiles = new StoreProfile ();
						PlayerPrefsExtend.Save (STORE_PROFILE, storeProfiles);

            PlayerPrefs.SetInt("CURRENT_LAN_ID", LanguageIDRecord.LanguageID);
        }

				// Test-only path: unlocks both extra characters, grants large balances, sets the
				// frontier to level 98 and writes "7" (all three star bits) into the first 98
				// level entries, so encodedLevelResult must already hold at least 98 digits.
				if (isFullUnlock) {
						PlayerPrefs.SetInt ("Tutorial1", 1);
						userProfiles.huoyanUnlock = 1;
						userProfiles.leidianUnlock = 1;
						userProfiles.Stamina = 99;
						userProfiles.Gold = 99999;
						userProfiles.Diamond = 9999;
						userProfiles.dmgStone = 9999;
						userProfiles.hpStone = 9999;
						userProfiles.effectStone = 9999;

						int curLevel = 98;
						userProfiles.curLevelIndex = curLevel;
						var arr = GetLevelResultStringArray ();
						var res = new bool[3]{ true, true, true };
						for (int i = 0; i < curLevel; i++) {
								arr [i] = EncodeLevelResult (res);
						}
						userProfiles.encodedLevelResult = string.Join (string.Empty, arr);
				}
				// Counting this launch here means the next start no longer takes the first-launch
				// path.
				userProfiles.loginTimes++;

        if (userProfiles.lastLoginDatetime != string.Empty)
        {
           
        }

        // Saves the login time and the incremented counter; this is the save that persists a
        // freshly created user profile.
        userProfiles.lastLoginDatetime = DateTime.Now.ToString();
        SaveUserProfiles();
    }

    public static string GetLanguage()
    {
        try
        {
            // Reads the device default locale through the Java bridge; for Chinese the country
            // code is returned instead of "zh" so regional variants can be told apart.
            AndroidJavaClass androidJavaClass = new AndroidJavaClass("java.util.Locale");
            AndroidJavaObject androidJavaObject = androidJavaClass.CallStatic<AndroidJavaObject>("getDefault");
            string language = androidJavaObject.Call<string>("getLanguage");

            if (language == "zh")
            {
                language = androidJavaObject.Call<string>("getCountry");
            }

            return language;
        }
        catch (Exception e)
        {
            return "Error";
        }
    }

    public static string GetCountry()
    {
        try
        {
            AndroidJavaClass androidJavaClass = new AndroidJavaClass("java.util.Locale");
            AndroidJavaObject androidJavaObject = androidJavaClass.CallStatic<AndroidJavaObject>("getDefault");
            return androidJavaObject.Call<string>("getCountry");
        }
        catch (Exception e)
        {
            return "Error";
        }
    }

		// Use this for initialization
		void Start ()
		{
				// The returned dictionary is not kept here; OnBuyComplete calls the same method
				// again to look up purchased products.
				storeConfig.GetProductIDsDict();				
		}
	
		// Update is called once per frame
		void Update ()
		{
        // The scene name check comes first, so the idle timer only advances while the level
        // selection scene is active.
        if (SceneManager.GetActiveScene().name == "chooseLevelnewscene" && _30SecondsNoAction())
        {
            //colddown 30s show ads
            ShowInterstial();
        }
    }
    //玩家30s没有滑屏或点击操作
    private bool _30SecondsNoAction() {
        // Time is added only on frames with no touches; once the total reaches 30 seconds it
        // resets to zero and reports true for that one frame, so ads come at most once per 30
        // counted seconds.
        if (Input.touchCount > 0) {
            return false;
        }
        playerNoActionsTimes += Time.deltaTime;
        if (playerNoActionsTimes >= 30) {
            playerNoActionsTimes = 0;
            return true;
        }
        return false;
	}
	
    private void ShowInterstial() {
        Debug.Log("Stub for show interstial ads every 30 seconds");
        // The interstitial is requested only when the ad manager reports one ready; otherwise this
        // idle period passes without an ad.
        if (admgr.IsInterstitialAdAvailable())
        {
            Debug.Log("播放30秒无操作广告");
            admgr.PlayInterstitialAd("noaction");
        }
    }

    public void SetMusicVolume(float volume)
    {
        // Music plays from the main camera's AudioSource; the new volume is stored in gameConfigs
        // in memory only, since SaveAll does not write game configs.
        Camera.main.GetComponent<AudioSource>().volume = volume;
        gameConfigs.musicVolume = volume;
    }

    public void SetSoundVolume(float volume)
    {
        gameConfigs.soundVolume = volume;
        if (SoundManager.instance != null)
        {
            SoundManager.instance.SetSound(volume);

            if (SoundManager.instance != null)
            {
                // FindObjectsOfTypeAll also returns prefab and asset sources; a null scene name
                // filters those out so only sources living in a scene are changed, and components
                // marked with IgnoreSoundCtr keep their own volume.
                var sounds = Resources.FindObjectsOfTypeAll<AudioSource>();

                foreach (var s in sounds)
                {
                    if (s.gameObject.scene.name != null  && s.GetComponent<IgnoreSoundCtr>() == null)
                    {
                        s.volume = volume;
                    }
                }
            }
        }
    }

    public void CheckDayChange()
    {
        // Day changes are detected by day of year, so one change is seen per calendar day even if
        // the game stays open past midnight.
        int today = DateTime.Today.DayOfYear;
        if (today != userProfiles.lastCheckDay) {
				userProfiles.lastCheckDay = today;
            // Stamina is topped up to MAX_STAMINA only when below it; bonus stamina above the cap
            // is kept.
            if (userProfiles.stamina < this.MAX_STAMINA) {
                userProfiles.stamina = this.MAX_STAMINA;
            }
            admgr.DailyRefresh();
				// Resets today's stamina purchase allowance under the MAX_BUY_STAMINA_TIMES key
				// and refreshes the UI counter when a GameUIController exists.
				PlayerPrefs.SetInt(MAX_BUY_STAMINA_TIMES, buyStaminaMaxTimes);
            if ((bool)GameUIController.Instance) {
                GameUIController.Instance.RefreshBuyStaminaTimes();
            }
        }
    }

    //是否是安装后第三天
    public bool IsNow3rdDay() {
        int today = DateTime.Today.DayOfYear;
        // True from two days after the first login day: first login on day 100 gives true on day
        // 102 or later.
        if (today - userProfiles.firstLoginDay >= 2)
        {
            return true;
        }
        return false;
    }

    //是否第四关已经弹出过一次好评弹窗
    public bool IsRateUsShowLevel4() {
        // The rate-us flags are stored as ints, with nonzero meaning the prompt was already shown;
        // each setter writes 1 and saves immediately.
        return userProfiles.isRateUsEverShowLevel4 != 0;
    }

    //设置第四关已经弹出过一次好评弹窗
    public void OnRateUsShowLevel4() {
        userProfiles.isRateUsEverShowLevel4 = 1;
        this.SaveUserProfiles();
    }

    //是否第3天进入游戏已经弹出过一次好评弹窗
    public bool IsRateUsShoweDay3()
    {
        return userProfiles.isRateUsEverShowDay3 != 0;
    }

    //设置第3天进入游戏已经弹出过一次好评弹窗
    public void OnRateUsShowDay3()
    {
        userProfiles.isRateUsEverShowDay3 = 1;
        this.SaveUserProfiles();
    }

    //是否已经弹出过一次火元素好评弹窗
    public bool IsRateUsShowFire()
    {
        return userProfiles.isRateUsEverShowFire != 0;
    }

    //设置已经弹出过一次火元素好评弹窗
    public void OnRateUsShowFire()
    {
        userProfiles.isRateUsEverShowFire = 1;
        this.SaveUserProfiles();
    }

    /// <summary>
    /// Persists achievements, user and store profiles; game configs are not part of this save.
    /// </summary>
    public void SaveAll() {
            SaveAchievementProfiles();
		SaveUserProfiles();
		SaveStoreProfiles();
    }

		public void SaveUserProfiles() {
				PlayerPrefsExtend.Save(USER_PROFILE, this.userProfiles);
		}

		public void SaveAchievementProfiles() {
				PlayerPrefsExtend.Save(ACHIEV_PROFILE, this.achievementProfiles);
		}

		public void SaveStoreProfiles() {
				PlayerPrefsExtend.Save(STORE_PROFILE, this.storeProfiles);
		}

    public string GetHeroSpineName() {
            // Builds the Spine asset name, for example "Spine_hero_aoshu" for the default hero.
            return namePrefix + heroName;
    }

	public void UnlockChar(CharID id)
	{
			// Only the two unlockable characters have flags; AO_SHU and unknown ids change nothing
			// but still trigger a full save.
			switch (id) {
			case CharID.HUO_YAN:
					this.GetUserProfiles().huoyanUnlock = 1;
					break;
			case CharID.LEI_DIAN:
					this.GetUserProfiles().leidianUnlock = 1;
					break;
			default:
					break;
			}

      this.SaveAll();
    }

    public void SelectChar(CharID id) {
			switch (id) {
			case CharID.AO_SHU:
					SelectArcane ();
					break;
			case CharID.HUO_YAN:
					SelectFire ();
					break;
			case CharID.LEI_DIAN:
					SelectLightning ();
					break;
			default:
					break;
			}	
    }

    /// <summary>
    /// Each Select method sets the character id, persists the bullet index (0 arcane, 1 fire, 2
    /// lightning), takes the BulletSkill from that character's bullet prefab and sets the hero name
    /// used by GetHeroSpineName.
    /// </summary>
    public void SelectArcane()
    {
			this.curCharID = CharID.AO_SHU;
        this.userProfiles.curBullet = 0;
        this.SaveUserProfiles();
        this.selectedBullet = this.arcaneBulletPrefab.GetComponent<BulletSkill>();
        this.heroName = "aoshu";
    }

    public void SelectFire()
    {
        this.curCharID = CharID.HUO_YAN;
        this.userProfiles.curBullet = 1;
        this.SaveUserProfiles();
        this.selectedBullet = this.fireBulletPrefab.GetComponent<BulletSkill>();
        this.heroName = "huoyan";
    }

		public void SelectLightning()
		{
				this.curCharID = CharID.LEI_DIAN;
				this.userProfiles.curBullet = 2;
				this.SaveUserProfiles();
				this.selectedBullet = this.lightningBulletPrefab.GetComponent<BulletSkill>();
				this.heroName = "leidian";
		}

    public CharInfoTemplate GetCharInfo(CharID id)
    {
        // Returns the first template with a matching id, or null when none matches; the upgrade
        // item getters below dereference the result directly, so they need a template for the id.
        for (int i = 0; i < this.charInfoTemplateList.Length; i++) {
            if (charInfoTemplateList [i].charID == id) {
                return charInfoTemplateList [i];
            }
        }
        return null;
    }

    public CharInfoTemplate GetCharInfo(string name) {
        for (int i = 0; i < this.charInfoTemplateList.Length; i++) {
            if (charInfoTemplateList[i].charName.Equals(name)) {
                return charInfoTemplateList[i];
            }
        }
        return null;
    }

    public BulletUpgradeItem GetBulletUpgradeItem(CharID type, int level) {
        // The level is used directly as the table index, so it must lie within the upgrade table's
        // bounds.
        return GetCharInfo(type).ballUpgradeTable[level];
    }

    public HPIncreItem GetHPUpgradeItem(CharID type, int level) {
        return GetCharInfo(type).hpUpgradeTable[level];
    }

    public EffectUpgradeItem GetEffectUpgradeItem(CharID type, int level) {
        return GetCharInfo(type).effectUpgradeTable[level];
    }

	public int GetCurrentEnergyCost(int type, int level)
	{
			// Returns a fixed value; the type and level arguments are not used by this method or
			// the three after it.
			return 120;
	}
	public int GetCurrentMPCost(int type, int level)
	{
			return 20;
	}

	public float GetCurrentAttackRange(int type, int level)
	{
			return 2.0f;
	}

	public int GetSkillDamage(int type, int level)
	{
			return 30;
	}

	public void ApplyAllSpecialUpgrade()
	{
		UserProfiles ufile = this.GetUserProfiles ();

		// Maximum HP for each character is computed from its saved HP upgrade level.
		this.heroFormalMaxHP = GetCharInfo (CharID.AO_SHU).GetHP (ufile.HPLevel_aoshu);
		this.aoshuMaxHP = GetCharInfo (CharID.AO_SHU).GetHP (ufile.HPLevel_aoshu);
		this.huoyanMaxHP = GetCharInfo (CharID.HUO_YAN).GetHP (ufile.HPLevel_huoyan);
		this.leidianMaxHP = GetCharInfo (CharID.LEI_DIAN).GetHP (ufile.HPLevel_leidian);

		BulletSkill arcane = this.arcaneBulletPrefab.GetComponent<BulletSkill> ();
		BulletSkill fire = this.fireBulletPrefab.GetComponent<BulletSkill> ();
		BulletSkill lightning = this.lightningBulletPrefab.GetComponent<BulletSkill> ();

		// The stats are written onto the BulletSkill components of the prefabs themselves, so
		// every bullet instantiated from them afterwards carries the upgraded magazine, damage and
		// effect rate.
		arcane.Magazine = GetCharInfo (CharID.AO_SHU).GetBulletAmount(ufile.bulletLevel_aoshu);
		fire.Magazine = GetCharInfo (CharID.HUO_YAN).GetBulletAmount (ufile.bulletLevel_huoyan);
		lightning.Magazine = GetCharInfo (CharID.LEI_DIAN).GetBulletAmount (ufile.bulletLevel_leidian);

		arcane.Damage = GetCharInfo (CharID.AO_SHU).GetBulletDamage (ufile.bulletLevel_aoshu);
		fire.Damage = GetCharInfo (CharID.HUO_YAN).GetBulletDamage (ufile.bulletLevel_huoyan);
		lightning.Damage = GetCharInfo (CharID.LEI_DIAN ).GetBulletDamage (ufile.bulletLevel_leidian);

		arcane.EffectRate = GetCharInfo (CharID.AO_SHU).GetTriggerRateofLevel (ufile.EffectLevel_aoshu);
		fire.EffectRate = GetCharInfo (CharID.HUO_YAN).GetTriggerRateofLevel (ufile.EffectLevel_huoyan);
		lightning.EffectRate = GetCharInfo (CharID.LEI_DIAN).GetTriggerRateofLevel (ufile.EffectLevel_leidian);
	}

	public CharState GetCharState(CharID type)
	{
			UserProfiles ufile = this.GetUserProfiles ();
			var info = GetCharInfo (type);
			int hp, damage, bulletAmount, effectRate;
			int hpLevel, dmgLevel, effectLevel;
			// Picks the three saved upgrade levels for the requested character; an id outside the
			// three known characters returns null before any table lookup.
			switch (type) {
			case CharID.AO_SHU:
					hpLevel = ufile.HPLevel_aoshu;
					dmgLevel = ufile.bulletLevel_aoshu;
					effectLevel = ufile.EffectLevel_aoshu;
					break;
			case CharID.HUO_YAN:
					hpLevel = ufile.HPLevel_huoyan;
					dmgLevel = ufile.bulletLevel_huoyan;
					effectLevel = ufile.EffectLevel_huoyan;
					break;
			case CharID.LEI_DIAN:
					hpLevel = ufile.HPLevel_leidian;
					dmgLevel = ufile.bulletLevel_leidian;
					effectLevel = ufile.EffectLevel_leidian;
					break;
			default:
					return null;
			}

			hp = info.GetHP (hpLevel);
			// The bullet level drives both damage and bullet amount, so dmgLevel is used for both
			// lookups.
			damage = info.GetBulletDamage (dmgLevel);
			bulletAmount = info.GetBulletAmount (dmgLevel);
			effectRate = info.GetTriggerRateofLevel (effectLevel);

			return new CharState () {
					type = type,
					hpLevel = hpLevel,
					dmgLevel = dmgLevel,
					effectLevel = effectLevel,
					maxHp = hp,
					dmg = damage,
					bulletAmount = bulletAmount,
					effectRate = effectRate
			};
	}

	/// <summary>
	/// 获取关卡结果数据
	/// </summary>
	/// <returns>完整的关卡3星数据</returns>
	public string[] GetLevelResultStringArray()
	{
      string[] res;

      // Splits the encoded progress into one string per level, each a single digit, so index i is
      // level i.
      char[] char_container = userProfiles.encodedLevelResult.ToCharArray();
      res = new string[char_container.Length];
      for (int i = 0; i < char_container.Length; i++)
      {
        res[i] = char_container[i].ToString();
      }
			return res;
	}

	public bool[] GetLevelResult(int index)
	{
			var arr = this.GetLevelResultStringArray ();
			return DecodeLevelResult (arr [index]);
	}

	/// <summary>
	/// Decodes every level entry in order; entries holding "9" come back as null.
	/// </summary>
	public bool[][] GetLevelResult()
	{
			var arr = this.GetLevelResultStringArray ();
			var resArray = new bool[arr.Length][];
			for (int i = 0; i < arr.Length; i++) {
					var levelRes = this.GetLevelResult (i);
					resArray [i] = levelRes;
			}
			return resArray;
	}

  public int GetHistoryStar(int levelIndex)
  {
      var arr = this.GetLevelResultStringArray();

      // Counts the set star bits of one level, for example "5" decodes to {true,false,true} and
      // gives 2.
      var realLevelRes = DecodeLevelResult(arr[levelIndex]);
      int star = 0;
      for (int i = 0; i < realLevelRes.Length; i++)
      {
          if (realLevelRes[i]) { star++; }
      }
      return star;
  }

  public void UpdateLevelResult(LevelResult curLevelResult)
  {
      int star;
      // GetStar returns the per-star flags and reports the star count through the out parameter.
      var res = curLevelResult.GetStar(out star);

      // The previous best is read before anything is rewritten, because the achievement and
      // improvement checks below compare against it.
      int history_star = GetHistoryStar(userProfiles.curGameLevelIndex);
      // The completion counter rises only on the first clear of a level, and the perfect counter
      // only the first time it reaches three stars.
      if (star > 0 && history_star<=0)
      {
          OnLevelCompleted(userProfiles.curGameLevelIndex);
      }
      if (star >= 3 && history_star < 3)
      {
          OnLevelPerfectCompleted(userProfiles.curGameLevelIndex);
      }

			// Clearing the frontier level moves the frontier forward by one; replaying an earlier
			// level does not.
			if (star > 0 && this.userProfiles.curGameLevelIndex == this.userProfiles.curLevelIndex) {
					this.userProfiles.curLevelIndex = this.userProfiles.curLevelIndex + 1;
			}
      // The stored entry is rewritten only when the result improves on the best so far. Example:
      // at frontier level 5 with no record, a run with stars {true,true,false} stores "3" at index
      // 5, moves curLevelIndex to 6 and writes "0" there. Nothing is saved here; the change stays
      // in memory until a later save.
      if (star > history_star)
      {
          var encodeArr = this.GetLevelResultStringArray();
          encodeArr[this.userProfiles.curGameLevelIndex] = this.EncodeLevelResult(res);
          encodeArr[this.userProfiles.curLevelIndex] = "0";
          this.userProfiles.encodedLevelResult = string.Join(string.Empty, encodeArr);
      }
  }

  /// <summary>
  /// Same flow as UpdateLevelResult with a forced three-star result, but the entry is always
  /// overwritten since three stars cannot be beaten.
  /// </summary>
  public void SetLevelResult3Stars()
  {
      int star = 3;
      var res = new bool[3] { true, true, true };

      var arr = this.GetLevelResultStringArray();

      var realLevelRes = DecodeLevelResult(arr[userProfiles.curGameLevelIndex]);
      int history_star = 0;
      for (int i = 0; i < realLevelRes.Length; i++)
      {
          if (realLevelRes[i]) { history_star++; }
      }
      if (star > 0 && history_star <= 0)
      {
          OnLevelCompleted(userProfiles.curGameLevelIndex);
      }
      if (star >= 3 && history_star < 3)
      {
          OnLevelPerfectCompleted(userProfiles.curGameLevelIndex);
      }

      if (star > 0 && this.userProfiles.curGameLevelIndex == this.userProfiles.curLevelIndex)
      {
          this.userProfiles.curLevelIndex = this.userProfiles.curLevelIndex + 1;
      }
        

        arr[userProfiles.curGameLevelIndex] = this.EncodeLevelResult(res);
        arr[userProfiles.curLevelIndex] = "0";
        this.userProfiles.encodedLevelResult = string.Join(string.Empty, arr);
  }

	public int GetLevelStars(int level) {
			var arr = GetLevelResultStringArray ();
			int star = 0;
			var levelRes = DecodeLevelResult (arr[level]);
			// A null decode, from an entry of "9", counts as zero stars.
			if (levelRes == null) {
					return star;
			}
			for (int i = 0; i < levelRes.Length; i++) {
					if (levelRes[i]) { star++; }
			}
			return star;
	}

	public int GetChapterStars(int chapter)
	{
			var arr = GetLevelResultStringArray ();
			int star = 0;

			// Chapters here are one-based and 25 levels wide: chapter 1 sums indices 1 to 25 and
			// chapter 2 sums 26 to 50, while index 0 is never included.
			for (int i = (chapter - 1) * GameContext.c3unlockLevel + 1; i <= chapter * GameContext.c3unlockLevel; i++) {
					var levelRes = DecodeLevelResult (arr [i]);
					if (levelRes == null) {
							continue;
					}
					for (int j = 0; j < levelRes.Length; j++) {
							if (levelRes [j]) {
									star++;
							}
					}
			}
			return star;
	}
	public int GetAllStars()
	{
			var arr = this.GetLevelResultStringArray ();
			int star = 0;
			// Starts at index 1, so level 0 never contributes to the total used by the unlock
			// checks.
			for (int i = 1; i < arr.Length; i++) {
					var levelRes = DecodeLevelResult (arr [i]);
					if (levelRes == null) {
							continue;
					}
					for (int j = 0; j < levelRes.Length; j++) {
							if (levelRes [j]) {
									star++;
							}
					}
			}
			return star;
	}

	public string EncodeLevelResult(bool[] result)
	{
			var arr = new int[3];
			// Bit i is set when star i was earned: {true,false,true} gives 1|0|4 = 5 and is stored
			// as "5". The input may hold at most three entries, the size of the buffer.
			for (int i = 0; i < result.Length; i++) {
					if (result[i]){
							arr [i] = 1 << i;
					} else {
							arr [i] = 0 << i;
					}
			}
			return (arr[0] | arr[1] | arr[2]).ToString();
	}

	public bool[] DecodeLevelResult(string str)
	{
			// The entry must be a number or int.Parse throws; "9" is the one value that decodes to
			// null instead of a star array.
			int x = int.Parse (str);
			if (x == 9) {
					return null;
			}
			bool[] arr = new bool[3];
			for (int i = 0; i < arr.Length; i++) {
					// Tests each of the low three bits, the inverse of EncodeLevelResult: "6"
					// decodes to {false,true,true}.
					if ((1 << i & x) > 0) {
							arr [i] = true;
					} else {
							arr [i] = false;
					}
			}
			return arr;
	}
	public bool CheckStamina(int need)
	{
			if (userProfiles.Stamina >= need) {
				return true;
			}
			return false;
	}
		
	public bool DeductStamina(int need)
	{
			// The need argument is replaced by the stamina cost of the currently selected level
			// before the check; nothing is saved here.
			need = levelDatas [userProfiles.curGameLevelIndex].stamina;
			if (CheckStamina (need)) {
					userProfiles.Stamina -= need;
					Debug.Log ("消耗体力:" + need);
					return true;
			}
			return false;
	}

	public LevelData GetSelectedLevelData() {
			return levelDatas [userProfiles.curGameLevelIndex];
	}

	/// <summary>
	/// Adds every reward field to the player's balances, records gold and magic stone gains for
	/// achievements, then saves all profiles.
	/// </summary>
	public void WithdrawReward(AchievementReward reward) {
			var profiles = this.GetUserProfiles ();
			profiles.Gold += reward.goldReward;
			profiles.MagicStone += reward.magicStoneReward;
			profiles.hpStone += reward.hpStone;
			profiles.dmgStone += reward.dmgStone;
			profiles.effectStone += reward.effectStone;
			profiles.BookPage += reward.bookPageReward;
			profiles.Stamina += reward.staminaReward;
			profiles.Diamond += reward.diamondReward;

			var achieveProfiles = this.GetAchieveProfiles ();
			achieveProfiles.gainGold += reward.goldReward;
			achieveProfiles.gainMagicStone += reward.magicStoneReward;
			this.SaveAll ();
	}
		
		// ----------成就相关统计信息-------------

	/// <summary>
	/// 完成一个关卡
	/// </summary>
	public void OnLevelCompleted(int level) {
			// Level index 0 is excluded from both completion counters.
			if (level > 0) {
				this.achievementProfiles.completeLevel++;
      }
	}
	/// <summary>
	/// 完美通关一个关卡
	/// </summary>
	public void OnLevelPerfectCompleted(int level) {
      if (level > 0) {
				this.achievementProfiles.perfectCompleteLevel++;
      }
  }

	/// <summary>
	/// 获得一次combobonus
	/// </summary>
	public void OnComboFinished(int combo)
	{
			// Adds the whole combo count and saves right away; the other achievement hooks below
			// change memory only and rely on a later save.
			this.achievementProfiles.comboTimes += combo;
      SaveAchievementProfiles();
  }
	/// <summary>
	/// 获得金币
	/// </summary>
	public void OnGainGold(int g)
	{
			this.achievementProfiles.gainGold += g;
	}

	/// <summary>
	/// 获得魔法石
	/// </summary>
	public void OnGainMagicStone(int s)
	{
			this.achievementProfiles.gainMagicStone += s;
	}
		/// <summary>
		///解锁火元素
		/// </summary>
		public void OnGZUnlocked()
		{
				this.achievementProfiles.learnGZ = 1;
		}

		/// <summary>
		///解锁大招技能
		/// </summary>
		public void OnSpellUnlocked()
		{
				this.achievementProfiles.learnSpell = 1;
		}

		/// <summary>
		///升级
		/// </summary>
		public void OnUpgraded()
		{
				this.achievementProfiles.upGradeTimes += 1;
				Debug.Log("成就记录更新：总计升级 " + achievementProfiles.upGradeTimes);
		}

		/// <summary>
		///使用火大招
		/// </summary>
		public void OnSpellFire()
		{
				this.achievementProfiles.useFireSpellTimes += 1;
				Debug.Log("成就记录更新：使用火技能 " + achievementProfiles.useFireSpellTimes);
		}

		/// <summary>
		///使用奥大招
		/// </summary>
		public void OnSpellArcane()
		{
				this.achievementProfiles.useArcaneSpellTimes += 1;
				Debug.Log("成就记录更新：使用奥技能 " + achievementProfiles.useArcaneSpellTimes);
		}

		/// <summary>
		///使用电大招
		/// </summary>
		public void OnSpellLightning()
		{
				this.achievementProfiles.useLightningSpellTimes += 1;
				Debug.Log("成就记录更新：使用电技能 " + achievementProfiles.useLightningSpellTimes);
		}

		public LevelData GetCurrentGameLevelData()
		{
				int index = GetUserProfiles().curGameLevelIndex;
				// Returns null instead of throwing when the current index falls outside
				// levelDatas.
				if (index >= 0 && index < levelDatas.Length)
						return levelDatas [GetUserProfiles().curGameLevelIndex];
				return null;
		}


		/// <summary>
		///体力恢复部分
		/// </summary>
		public string UpdateStaminaRecover()
    {
        // Three states: below the cap and idle starts a cycle, below the cap and running checks
        // progress and returns the countdown, at or above the cap stops. Starting returns an empty
        // string, so the first countdown appears on the next call.
        if (GetUserProfiles().stamina < this.MAX_STAMINA && !this.isRecovering) {
            return this.StartStaminaRecover();
        } else if (GetUserProfiles().stamina < this.MAX_STAMINA && this.isRecovering) {
				return this.CheckStaminaRecover();
        } else {
            return this.StopStaminaRecover();
        }
    }

    /// <summary>
    /// 启动体力恢复
    /// </summary>
    public string StartStaminaRecover() {
			this.isRecovering = true;
			// Reuses the anchor saved by an earlier session so hours that passed while the game
			// was closed still count; "undefined" or an empty value means no cycle was running and
			// the anchor becomes now.
			string savedTime = PlayerPrefs.GetString( "ssr" );
			if (savedTime != "undefined" && savedTime != string.Empty) {
					this.lastCheckTime = Convert.ToDateTime( savedTime );
			} else {
					this.lastCheckTime = DateTime.Now;
			}
			PlayerPrefs.SetString( "ssr", this.lastCheckTime.ToString() );
			return string.Empty;
    }

    public string CheckStaminaRecover() {
			DateTime now = DateTime.Now;
			TimeSpan ts = now.Subtract(this.lastCheckTime);
			// Whole elapsed hours each add one stamina. Example: anchor 10:00, now 12:30 and
			// stamina 5 of 10 give 7, the anchor moves to 12:00 and the countdown to 13:00 returns
			// "30:00".
			if (ts.TotalHours >= 1) {
				GetUserProfiles().stamina += (int)ts.TotalHours;
					// Reaching the cap clamps to MAX_STAMINA and ends the cycle: stamina 8 with 3
					// hours elapsed would be 11 and is set to 10.
					if (GetUserProfiles().stamina >= this.MAX_STAMINA) {
						GetUserProfiles().stamina = this.MAX_STAMINA;
							this.StopStaminaRecover();
							SaveAll();
							return string.Empty;
					} else {
						// The anchor advances by whole hours only, so the partial hour already
						// waited carries into the next countdown.
						this.lastCheckTime = this.lastCheckTime.AddHours((int)ts.TotalHours);
							PlayerPrefs.SetString( "ssr", this.lastCheckTime.ToString() );	
							SaveAll();
							TimeSpan timeLeft = this.lastCheckTime.AddHours(1).Subtract(now);
							// Minutes and seconds are zero-padded to two digits for an mm:ss
							// display.
							string minutes = timeLeft.Minutes < 10 ? "0" + timeLeft.Minutes.ToString() : timeLeft.Minutes.ToString() ;
							string seconds = timeLeft.Seconds < 10 ? "0" + timeLeft.Seconds.ToString() : timeLeft.Seconds.ToString() ;
							return minutes + ":" + seconds;

					}
			} else {
					TimeSpan timeLeft = this.lastCheckTime.AddHours(1).Subtract(now);
					string minutes = timeLeft.Minutes < 10 ? "0" + timeLeft.Minutes.ToString() : timeLeft.Minutes.ToString() ;
					string seconds = timeLeft.Seconds < 10 ? "0" + timeLeft.Seconds.ToString() : timeLeft.Seconds.ToString() ;
					return minutes + ":" + seconds;

			}

    }

    public string StopStaminaRecover() {
			this.isRecovering = false;
			// Writing "undefined" tells the next StartStaminaRecover to begin from the current
			// time rather than from an old anchor.
			PlayerPrefs.SetString( "ssr", "undefined" );
			return string.Empty;
    }

		/// <summary>
		///检查日期是否到期
		/// </summary>
		public bool CheckDateDue(string stringFormatDateTime, int day)
		{
				DateTime time = Convert.ToDateTime(stringFormatDateTime);
				// Compares calendar dates only, so a time stored at 23:59 counts as one day due at
				// 00:01 the next day.
				if ((DateTime.Now.Date - time.Date).TotalDays >= day) {
						return true;
				} else {
						return false;
				}
		}
		/// <summary>
		/// Unlike CheckDateDue, this measures real elapsed time: due once at least the given number
		/// of hours has passed since the stored time.
		/// </summary>
		public bool CheckTimeDue(string stringFormatDateTime, int hour)
		{
				DateTime time = Convert.ToDateTime(stringFormatDateTime);
				DateTime now = DateTime.Now;
				TimeSpan ts = now.Subtract(time);
				if (ts.TotalHours >= hour) {
						return true;
				} else {
						return false;
				}
		}

	/// <summary>
	///获取剩下的时间 格式化String mm:ss
	/// </summary>
	public string GetTimeLeftString(string stringFormatDateTime, int hour)
	{
			DateTime time = Convert.ToDateTime(stringFormatDateTime);
			DateTime now = DateTime.Now;
			TimeSpan ts = time.AddHours(hour).Subtract(now);
			// Uses only the minutes and seconds parts of the remaining span, without zero padding,
			// for example "5:7".
			return  (ts.Minutes + ":" + ts.Seconds);
	}


		public static string GetDate()
		{
				DateTime now = DateTime.Now;
				// The "d" format gives the current culture's short date pattern.
				return now.ToString("d");
		}
		public static string GetTime()
		{
				return DateTime.Now.ToString()+"[GMT]";
		}


		/// <summary>
		/// PlayerPrefs key holding today's remaining stamina purchases; CheckDayChange resets it
		/// each new day.
		/// </summary>
		public static  string MAX_BUY_STAMINA_TIMES = "maxBuyStaminaTimes";

	public int MobTipsFlag
	{
			get { return mobTipsFlag; }
			set { mobTipsFlag = value; }
	}
	/// <summary>
	/// -1 means no new monster tip is pending; UpdateMobEnterTips sets it to a monster id the first
	/// time that monster appears.
	/// </summary>
	private int mobTipsFlag = -1;

	private bool IsMobTipsShowed(int mobid)
	{
		int record = 0;
		// Seen flags for ids 0 to 63 are split over two int bitfields: ids below 32 use their own
		// bit in mobTipsRecord1, higher ids use bit id-32 in mobTipsRecord2, so id 35 reads bit 3
		// of the second record.
		if (mobid >= 32) {
				record = GetUserProfiles().mobTipsRecord2;
				mobid -= 32;
				if ((record & (1 << mobid)) > 0) {
					return true;
				} else {
					return false;
				}
		} else {
				record = GetUserProfiles().mobTipsRecord1;
				if ((record & (1 << mobid)) > 0) {
					return true;
				} else {
					return false;
				} 
		}
	}

	/// <summary>
	///设置怪物已弹出提示
	/// </summary>
	private void SetMobTipsShowed(int mobid)
	{
			int record = 0;
			// Mirrors the split used by IsMobTipsShowed and saves the profile immediately so the
			// tip is not shown again after a restart.
			if (mobid >= 32) {
					mobid -= 32;
					record = GetUserProfiles().mobTipsRecord2;
					record |= (1 << mobid);
					GetUserProfiles().mobTipsRecord2 = record;
			} else {
					record = GetUserProfiles().mobTipsRecord1;
					record |= (1 << mobid);
					GetUserProfiles().mobTipsRecord1 = record;
			}
			SaveUserProfiles();
	}

	public void UpdateMobEnterTips(int mobid)
	{
			// Only the first appearance of each monster raises the flag; later calls leave
			// MobTipsFlag untouched.
			if (IsMobTipsShowed (mobid)) {
					return;
			}
			SetMobTipsShowed (mobid);
			MobTipsFlag = mobid;
	}

	#region 角色升级解锁
	/// <summary>
	/// Builds the view model for a character's unlock state; AO_SHU is always unlocked and returns
	/// early without requirements or callbacks, and an unknown id returns null.
	/// </summary>
	public UnlockChar SwitchUnlockChar(int type)
	{
			UnlockChar unlockChar = new UnlockChar () {
					type = (CharID) type
			};

			switch ((CharID)type) {
			case CharID.AO_SHU:
					unlockChar.isUnlocked = true;
					return unlockChar;
			case CharID.HUO_YAN:
					if (GetUserProfiles().huoyanUnlock != 0) {
						unlockChar.isUnlocked = true;
					}
					unlockChar.level = c2unlockLevel;
					unlockChar.star = c2unlockStar;
					unlockChar.price = c2buyPrice;
					break;
			case CharID.LEI_DIAN:
					if (GetUserProfiles().leidianUnlock != 0) {
						unlockChar.isUnlocked = true;
					}
					unlockChar.level = c3unlockLevel;
					unlockChar.star = c3unlockStar;
					unlockChar.price = c3buyPrice;
					break;
			default:
					return null;
			}
			// curLevelIndex is the frontier, so one less is the highest cleared level: a frontier
			// of 11 gives 10, which meets the level-10 requirement for HUO_YAN.
			unlockChar.curLevel = GetUserProfiles().curLevelIndex - 1;
			if (unlockChar.curLevel >= unlockChar.level) {
					unlockChar.levelCheck = true;
			}
			unlockChar.curStar = GetAllStars ();
			if (unlockChar.curStar >= unlockChar.star) {
					unlockChar.starCheck = true;
			}
			// isEnabled follows only the level check; starCheck is computed for display but does
			// not gate it.
			if (unlockChar.levelCheck) {
					unlockChar.isEnabled = true;
			}

			// The callbacks capture this model and forward its type to UnlockChar and SelectChar,
			// so the UI can act without knowing the character.
			unlockChar.Unlock = () => {
					this.UnlockChar(unlockChar.type);
			};

			unlockChar.Select = () => {
					this.SelectChar(unlockChar.type);
			};

			return unlockChar;
	}

	/// <summary>
	///检查角色解锁条件
	/// </summary>
	public bool CheckUnlockCondition(CharID type)
	{
			// True only for a character still locked whose requirement is met; curLevelIndex >
			// unlock level matches the curLevel >= level test in SwitchUnlockChar, since both mean
			// the required level was cleared. With both star requirements at 0, the non-negative
			// star total always satisfies the star part.
			var curLevel = GetUserProfiles().curLevelIndex;
			var curStar = GetAllStars ();

			switch (type) {
			case CharID.AO_SHU:
					return false;
			case CharID.HUO_YAN:
					if (GetUserProfiles().huoyanUnlock != 0) {
							return false;
					}
					if (curLevel > c2unlockLevel && curStar >= c2unlockStar) {
							return true;
					}
					return false;
			case CharID.LEI_DIAN:
					if (GetUserProfiles().leidianUnlock != 0) {
							return false;
					}
					if (curLevel > c3unlockLevel && curStar >= c3unlockStar) {
							return true;
					}
					return false;
			default:
					return false;
			}
	}
	#endregion

		#region 购买道具

		/// <summary>
		///充值接口
		/// </summary>
		public void Buy(string productID)
		{
				// Calls the Android activity's purchase method through the Java bridge; the
				// returned code is not examined, and purchase results are handled by
				// OnBuyComplete.
				AndroidJavaClass unity_player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
				AndroidJavaObject unity_activity = unity_player.GetStatic<AndroidJavaObject> ("currentActivity");
				String rt_code = unity_activity.Call<string> ("purchase", productID);
				return;
		}


		/// <summary>
		/// 回调
		/// </summary>
		public void OnBuyComplete(string resulstJSON)
		{
		  BuyResult buyResult = JsonUtility.FromJson<BuyResult>(resulstJSON);
		  Package productPackage = null;
		  // Unknown product ids leave productPackage null and reach the error branch without
		  // granting anything.
		  storeConfig.GetProductIDsDict().TryGetValue(buyResult.productId, out productPackage);

		  if (productPackage != null) {
				FenreVik.AreAnalyticsUnityClient.AresDesignEvent(
					String.Concat("Purchase", productPackage.name_en, "Finish")
				);
				  Debug.Log("Adjust Purchase event order id: " + buyResult.orderId);


		      // Delivery goes through storeConfig first; the package-specific extras run
		      // afterwards.
		      storeConfig.OnBuySuccess(buyResult.productId);

		      // These one-shot static callbacks are run once and then cleared so a later purchase
		      // cannot trigger them again; each run is followed by a full save.
		      if (EnergyPackage.ExtraEnergyPackageOnBuySucceed != null) {
		          EnergyPackage.ExtraEnergyPackageOnBuySucceed();
		          EnergyPackage.ExtraEnergyPackageOnBuySucceed = null;
		          instance.SaveAll();
		      }
		      if (GrowUpPackage.ExtraGrowPackageOnBuySucceed != null) {
		          GrowUpPackage.ExtraGrowPackageOnBuySucceed();
		          GrowUpPackage.ExtraGrowPackageOnBuySucceed = null;
		          instance.SaveAll();
		      }
		      StorePanelCtr.Instance.HasSpending();
		  }	else {
				  Debug.LogError("FATAL ERROR: purchased undefined product:" + buyResult.productId);
		  }
		}

		/// <summary>
		/// 统计本地通知的点击数
		/// </summary>
		public void StatisticsNotification(string message) {
				Debug.Log("StatisticsNotification_" + message);
				// Sends the tapped notification's message as an analytics design event name.
				FenreVik.AreAnalyticsUnityClient.AresDesignEvent("LocalNotification" + message);
		}

		#endregion


		/// <summary>
		/// 直接到账（国内）
		/// </summary>
		/// <param name="productId">Product identifier.</param>
		public void DirectDelivery(string productId) 
        {
				// Grants goods for a product id string; unknown ids do nothing, and no save is
				// made here, so the caller must persist the changes.
				switch (productId) {
				case "1":				//test
						this.userProfiles.Diamond += 60;
						break;

				case "2":				//钻石包
						userProfiles.Diamond += 132;
						break;
				case "3":				//钻石大礼包
						userProfiles.Diamond += 432;
						break;
				case "4":				//最超值钻石大礼包
						userProfiles.Diamond += 884;
						break;

				case "5":				//钻石钱包
						userProfiles.diamond += 60;
						userProfiles.gold += 1500;
						userProfiles.stamina += 20;
						break;
				case "6":				//转化石包
						userProfiles.dmgStone += 50;
						userProfiles.effectStone += 50;
						userProfiles.hpStone += 50;
						break;
				case "7":				//闪电攻坚包
						userProfiles.diamond += 360;
						// The gold granted equals c3buyPrice, the gold cost of the third
						// character.
						userProfiles.gold += c3buyPrice;
						break;
				case "8":				//火元素包
						userProfiles.diamond += 100;
						userProfiles.gold += 1000;
						break;
				case "9":				//国内体力礼包
						userProfiles.stamina += 50;
						// Besides stamina, this package sets the infinite-power flag and a
						// PlayerPrefs marker that the package was bought.
						userProfiles.isInfinitePower = 1;
						PlayerPrefs.SetInt(GuoNeiLiBao.hasBuyEnergyPackage, 1);
						break;
				case "10":				//国内养成礼包
						userProfiles.dmgStone += 50;
						userProfiles.effectStone += 50;
						userProfiles.hpStone += 50;
						userProfiles.gold += 500;
						PlayerPrefs.SetInt(GuoNeiLiBao.hasBuyGrowPackage, 1);
						break;
				case "11":				//新手钱包
						userProfiles.diamond += 60;
						userProfiles.gold += 1500;
						userProfiles.stamina += 20;
						break;
				}
		}
}
