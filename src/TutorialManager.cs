/*
 * Persistent singleton that tracks tutorial progress and runs the current stage object. The
 * PlayerPrefs key "Tutorial" holds the stage number. Awake maps that number to a TutorialClass
 * subclass, and Update polls the stage number and the scene state each frame to call the stage's
 * Init once per stage. Steps move forward through the static tutorialStep counter: ChangeNextStep
 * increments it and forwards it to the stage's NextStep. The manager also owns the shared guide
 * visuals, meaning the tips prefabs, window cut-outs, red arrows and dialogue text, and it clears
 * and re-creates them for each step.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;
using UnityEngine.Events;
using System;

public class TutorialManager : MonoBehaviour {

    /// <summary>
    /// Together with rect and sibling, this remembers where SetGameobjectOnTop took an object from
    /// so RevertToOriginalPos can put it back. Only the most recent object is remembered.
    /// </summary>
    private Transform parent;
    private Transform rect;
    private int sibling;

    [HideInInspector]
    public GameObject TutorialBattleTimeParent;
    [HideInInspector]
    public GameObject shootTrackTutorial;
    [HideInInspector]
    public GameObject FingerSliding;
    [HideInInspector]
    public GuideTipsCtr GuideTips;
    [HideInInspector]
    public GameObject windowMaskPos;
    [HideInInspector]
    public GameObject ArrowTipsPos;
    [HideInInspector]
    public GameObject tutorialTipsText;
    [HideInInspector]
    public GameObject FullScreenTranslucentBlack;
    [HideInInspector]
    public GameObject DefeatOthers;
    [HideInInspector]
    public GameObject animaThumbSpine;
    [HideInInspector]
    public GameObject BounceTrack;
    [HideInInspector]
    public Button GoUpgrade;
    [HideInInspector]
    public GameObject GuideTipsPos;
    [HideInInspector]
    public GameObject fightBtn;


    public float Arrow_Tips_IntervalTime = 0.3f;
    public float TipShowDelay = 0.2f;
    public float ThumbDelay = 0.3f;
    public float tipsStayTime = 0.5f;


    public string[] dialogueContent;
    /// <summary>
    /// Static, so the step count is shared through the singleton. SetTutorialClass resets it to 0.
    /// </summary>
    public static int tutorialStep = 0;

    public TutorialEn tutorialTipsEn;
    public TutorialZh tutorialTipsZh;
    public TutorialFan tutorialTipsFan;
    public TutorialFa tutorialTipsFa;
    public TutorialDe tutorialTipsDe;
    public TutorialXiBanYa tutorialTipsXiBanYa;
    public TutorialPuTaoYa tutorialTipsPuTaoYa;
    public TutorialTuerQi tutorialTipsTuerQi;

    public static TutorialManager Instance;
    private TutorialClass tutorialClass;

    GameObject[] TipsPos;

    /// <summary>
    /// Each of these flags lets Update start its stage's tutorial once during this manager's
    /// lifetime, even though the matching condition stays true on every frame.
    /// </summary>
    private bool hasShowNewBieAwardTTR;
    private bool hasExecuteUpgradeTTR;
    private bool hasExecuteGo2Level2TTR;
    private bool hasShowUnlockSkillAtLevel3;
    private bool hasShowUnlockSkillAtLevel10;
    private bool hasShowMagicBallTTR;
    private bool hasShowSpellTTR;


    /// <summary>
    /// Set when the newbie award popup's click listener is registered. While it is non-null, Update
    /// does not start the upgrade stage itself and leaves that to the click.
    /// </summary>
    private UnityAction enterUpgradeTutorial;
    internal UnityAction lastStepTutorial;

    //=====================property inside=========================

    public GameObject Chapter1Level1Button()
    {
        return GameObject.FindGameObjectWithTag("TutorialFirstButton");
    }

    public GameObject Chapter1Level2Button()
    {
        return GameObject.FindGameObjectWithTag("TutorialSecondButton");
    }

    public GameObject BattleBtn()
    {
        return GameUIController.Instance.bottomPanel.chooseLevel.button.gameObject;
    }

    public GameObject ThumbMainMenu()
    {
        return GameObject.Find("ThumbMainMenu");
    }
    public GameObject TutorialTipsInMainMenu()
    {
        return GameObject.Find("TutorialTips");
    }

    public GameObject[] ChildrenObjects
    {
        get
        {
            // The array always has two slots, and the loop fills one per child, in child order.
            // CloseTutorialCanvas and OpenTutorialCanvas read slots 0 and 1.
            GameObject[] children = new GameObject[2];
            for (int i = 0; i < transform.childCount; i++)
            {
                children[i] = transform.GetChild(i).gameObject;
            }

            return children;
        }
    }

    public TutorialClass TutorialClass
    {
        get
        {
            return this.tutorialClass;
        }
    }

    public bool NewBieAwardTTR
    {
        get
        {
            // Each stage check compares the stored stage number with a fixed value.
            // PlayerPrefs.GetInt returns 0 when the key is missing.
            return (PlayerPrefs.GetInt("Tutorial") == 3 ? true : false);
        }
    }

    public bool StepUpgrade
    {
        get
        {
            return (PlayerPrefs.GetInt("Tutorial") == 4 ? true : false);
        }
    }

    public bool StepGotoLevel2
    {
        get
        {
            return (PlayerPrefs.GetInt("Tutorial") == 5 ? true : false);
        }
    }

    public bool ShowUnlockMagicBallSkill
    {
        get
        {
            return (PlayerPrefs.GetInt("Tutorial") == 6 ? true : false);
        }
    }

    public bool ShowUnlockSpellSkill
    {
        get
        {
            // Requires stage 8, a "Passed" record for Level10, and the level-choice screen, all
            // together.
            if (PlayerPrefs.GetInt("Tutorial") == 8 && PlayerPrefs.GetString("Level10") == "Passed" && StageState.stageName == StageState.StageName.ChooseLevel)
            {
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// 到达level 4 是否显示魔球教程
    /// </summary>
    public bool MagicBallTTRAtLevel4
    {
        get
        {
            return (PlayerPrefs.GetInt("Tutorial") == 7 ? true : false);
        }
    }

    public bool ChooseLevelStage
    {
        get
        {
            return (StageState.stageName == StageState.StageName.ChooseLevel ? true : false);
        }
    }

    public bool Level4Stage
    {
        get
        {
            return (StageState.stageName == StageState.StageName.BattleTimeLevel4 ? true : false);
        }
    }

    public bool PassLevel3
    {
        get
        {
            // True once the profile's current level index is past the level that unlocks the magic
            // skill.
            return (GameContext.Instance.GetUserProfiles().curLevelIndex > GameContext.Instance.UnlockMagicSkillLevel ? true : false);
        }
    }

    public bool Level11Stage
    {
        get
        {
            return (StageState.stageName == StageState.StageName.BattleTimeLevel11 ? true : false);
        }
    }

    public bool SpellSkillTTRAtLevel11
    {
        get
        {
            return (PlayerPrefs.GetInt("Tutorial") == 9 ? true : false);
        }
    }

    public string TipsPosPrefabPath
    {
        get
        {
            if (TutorialUIData.Is18_9)
            {
                // Uses the next stage's number. For example, stored stage 2 on a 16:9 screen gives
                // "GuideTipsPos/16_9/Class3".
                string tutorialClassValue = ((PlayerPrefs.GetInt("Tutorial")+1)).ToString();
                return "GuideTipsPos/18_9/Class" + tutorialClassValue;
            }
            
            string tutorialClassValueA = ((PlayerPrefs.GetInt("Tutorial") + 1)).ToString();
            return "GuideTipsPos/16_9/Class" + tutorialClassValueA;
        }
    }

    public bool IsPrimeTutorial
    {
        get
        {
            // Covers stored values from -4 to 4. A value of -5 gives false because its absolute
            // value is 5.
            if (Mathf.Abs(PlayerPrefs.GetInt("Tutorial")) <= 4)
            {
                return true;
            }
            return false;
        }
    }

    public bool HasTutorialThisLevel
    {
        get
        {
            // Reports whether the full-screen mask is currently active in the hierarchy.
            return FullScreenTranslucentBlack.activeInHierarchy;
        }
    }

    static bool fullScreenClickResponse=false;
    public static bool FullScreenClickResponse
    {
        get
        {
            return fullScreenClickResponse;
        }

        set
        {
            fullScreenClickResponse = value;
        }
    }

    //=============================================


    private void Awake()
    {


        // References are looked up before the singleton check, so a duplicate instance also runs
        // these scene searches before it is destroyed.
        GetReferenceInGame();

        if (Instance == null)
        {
            Instance = this;
            DontDestroyOnLoad(this.gameObject);
            // The base class is the fallback stage. A stored number with no matching case, in the
            // default branch, keeps it.
            this.tutorialClass = new TutorialClass(this);

            if (GameContext.Instance.isFullUnlock)
            {
                // A fully unlocked game jumps straight to stage 100, which selects EndTutorial
                // below.
                PlayerPrefs.SetInt("Tutorial", 100);
            }

            // A fresh install reads 0 here and starts at TutorialClass1.
            switch (PlayerPrefs.GetInt("Tutorial"))
            {
                case 0:
                    
                    SetTutorialClass(new TutorialClass1(this));

                    break;
                case 1:
                    
                    SetTutorialClass(new TutorialClass2_MainScene(this));

                    break;
                case 2:
                    
                    SetTutorialClass(new TutorialClass3(this));

                    break;
                case 3:
                    
                    SetTutorialClass(new TutorialClass4_MainScene(this));

                    break;
                case 4:
                    
                    SetTutorialClass(new TutorialClass5_UpgradeMagicBall(this));

                    break;
                case 5:

                    SetTutorialClass(new TutorialClass6_BattleLevel2(this));


                    break;
                // The negative value selects the transfer stage rather than a normal chapter.
                case -5:
                    
                    SetTutorialClass(new Transfer2NextClass(this));
                    break;
                case 6:
                    SetTutorialClass(new UnlockNewSkillTutorial_MainScene(this));
                    break;
                case 7:
                    
                    SetTutorialClass(new MagicBallUsingTTR(this));

                    break;
                case 8:
                    
                    SetTutorialClass(new UnlockSpellSkill_MainScene(this));

                    break;
                case 9:
                    
                    SetTutorialClass(new SpellSkillUseTTR(this));

                    break;


                case 100:
                    
                    SetTutorialClass(new EndTutorial(this));

                    break;
                default:
                    break;
            }
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

        // Reloads the tips prefabs for the current stage path and resets the prefab cursor to 0.
        LoadAllTipsPosGameobjects();





    }

    private void LoadAllTipsPosGameobjects() {
        // CreateGuidePos reads prefabs from index 0 upward. Resetting the cursor here keeps it in
        // step with the newly loaded set.
        curTips = 0;
        TipsPos = Resources.LoadAll<GameObject>(TipsPosPrefabPath);
    }

    internal void ChangeNextStep()
    {
        // Incremented before display, so the first call after SetTutorialClass shows step 1.
        // DisplayNextTutorial shows the current step without advancing.
        tutorialStep++;
        DisplayTutorial(tutorialStep);
    }

    void Start()
    {
 

    }



    // Update is called once per frame
    void Update()
    {
        if (NewBieAwardTTR&&ChooseLevelStage)// 新手向导，东西包
        {
            if (hasShowNewBieAwardTTR == false)
            {
                InitBeforeStartTutorial();
                hasShowNewBieAwardTTR = true;
            }

        }

        if (StepUpgrade)// 升级人物
        {
            if (!hasExecuteUpgradeTTR)
            {
                // The null check leaves the upgrade stage to the award popup's click listener when
                // that listener was registered in this session.
                if (enterUpgradeTutorial == null)
                {
                    InitBeforeStartTutorial();
                    hasExecuteUpgradeTTR = true;
                }

            }
        }

        if (StepGotoLevel2)//切换到第二关
        {
            if (!hasExecuteGo2Level2TTR)
            {
                // The character screen is opened before the stage's Init runs.
                GameUIController.Instance.GotoCharacterStage();

                InitBeforeStartTutorial();
                hasExecuteGo2Level2TTR = true;
            }
        }

        if (ShowUnlockMagicBallSkill)//开启魔法珠教程
        {
            if (!hasShowUnlockSkillAtLevel3 && ChooseLevelStage && PassLevel3)
            {
                InitBeforeStartTutorial();
                hasShowUnlockSkillAtLevel3 = true;
            }
        }

        if (MagicBallTTRAtLevel4 && Level4Stage)
        {
            if (!hasShowMagicBallTTR)
            {

                // This flag is set before Init, unlike the earlier branches, which set their flags
                // after Init.
                hasShowMagicBallTTR = true;
                InitBeforeStartTutorial();
            }
        }


        if (ShowUnlockSpellSkill)//开启technology active 教程
        {
            if (!hasShowUnlockSkillAtLevel10 && ChooseLevelStage)
            {
                InitBeforeStartTutorial();
                hasShowUnlockSkillAtLevel10 = true;
            }
        }

        if (SpellSkillTTRAtLevel11 && Level11Stage)
        {
            if (hasShowSpellTTR == false)
            {
                hasShowSpellTTR = true;
                InitBeforeStartTutorial();
            }
        }
    }

    /// <summary>
    /// 获取场景中的引用
    /// </summary>
    internal void GetReferenceInGame()
    {
        // Each lookup runs only when the field is still empty, so references that are already
        // assigned are kept. GameObject.Find and FindGameObjectWithTag only find active objects.
        if (windowMaskPos == null)
        {
            windowMaskPos = GameObject.Find("windowMaskPos");
        }
        if (shootTrackTutorial == null)
        {
            shootTrackTutorial = GameObject.Find("shootTrack");
        }
        if (FingerSliding == null)
        {
            FingerSliding = GameObject.Find("Thumb");
        }
        if (GuideTips == null)
        {
            // This search covers the manager's own children, including inactive ones.
            GuideTips = transform.GetComponentInChildren<GuideTipsCtr>(true);
        }

        if (ArrowTipsPos == null)
        {
            ArrowTipsPos = GameObject.Find("ArrowTipsPos");
        }
        if (tutorialTipsText == null)
        {
            tutorialTipsText = GameObject.FindGameObjectWithTag("TutorialTipsText");
        }
        if (FullScreenTranslucentBlack == null)
        {
            FullScreenTranslucentBlack = GameObject.FindGameObjectWithTag("TutorialPanel");
        }
        if (DefeatOthers == null)
        {
            DefeatOthers = GameObject.FindGameObjectWithTag("DefeatOthers");
        }
        if (TutorialBattleTimeParent == null)
        {
            TutorialBattleTimeParent = GameObject.Find("TutorialGameTime");
        }
        if (animaThumbSpine == null)
        {
            animaThumbSpine = GameObject.Find("ThumbMainMenu");
        }
        if (fightBtn == null)
        {
            fightBtn = GameObject.Find("fightBtn");
        }
        if (BounceTrack == null)
        {
            BounceTrack = GameObject.Find("BounceTrack");
        }
        if (GoUpgrade == null)
        {
            GoUpgrade = GameObject.Find("GoUpgrade").GetComponent<Button>();
        }
        if (GuideTipsPos== null)
        {
            GuideTipsPos = GameObject.Find("GuideTipsPos");
        }

    }
    /// <summary>
    ///  显示教程前的初始化,需要引用场景中的组件，所以是在场景初始化后调用
    /// </summary>
    public void InitBeforeStartTutorial()
    {
        // Runs the current stage's Init. Callers must have the scene loaded, because Init reads
        // the scene references found in GetReferenceInGame.
        tutorialClass.Init();
    }

    public void DisplayNextTutorial()
    {
        DisplayTutorial(TutorialManager.tutorialStep);
    }







    public void SetTutorialClass(TutorialClass tutorialClass)
    {
        this.tutorialClass = tutorialClass;
        // A new stage always starts from step 0, with dialogue in the current language and its own
        // tips prefabs.
        tutorialStep = 0;
        dialogueContent = GetTutorialTipsContent();
        LoadAllTipsPosGameobjects();
        // Resets the shared full-screen click flag so the new stage starts with it cleared.
        fullScreenClickResponse = false;
    }

    private void DisplayTutorial(int step)
    {
        tutorialClass.NextStep(step);
    }

    public void AddContentsToDialogue(params string[] str)
    {
        TextTyperCtr ttr = tutorialTipsText.GetComponent<TextTyperCtr>();
        ttr.AddDialogueContent(str);
    }


    public void ShowGuideDialogueContent()
    {
        TextTyperCtr ttr = tutorialTipsText.GetComponent<TextTyperCtr>();

        ttr.ShowNextContent();

        // Logs the stage object, the stored stage number and the tips path each time a dialogue
        // line is shown.
        GameUITool.Log("==============================" + this.tutorialClass.ToString() + "==============" + PlayerPrefs.GetInt("Tutorial"));
        GameUITool.Log("==============================" + TipsPosPrefabPath);
    }

    public TextTyperCtr GuideTyperCtr
    {
        get
        {
            return tutorialTipsText.GetComponent<TextTyperCtr>();
        }
    }


    internal void SetGuidePos()
    {
        //获取guide tips 组件
        GuideTips.transform.SetParent(FullScreenTranslucentBlack.GetComponent<RectTransform>());

        //清空guidePos下的东西
        ClearGuidePos();

        //提示文本的组件
        GameObject guidePos = CreateGuidePos();
        // Each call takes the next loaded tips prefab as the panel's anchor and centres the panel
        // on it.
        GuideTips.transform.SetParent(guidePos.GetComponent<RectTransform>());
        GuideTips.transform.localPosition = Vector2.zero;
    }

    public void PrintNextDialogueContent()
    {
        tutorialTipsText.GetComponent<TextTyperCtr>().ShowNextContent();
    }

    private void ClearGuidePos()
    {
        if (GuideTipsPos.transform.childCount > 0)
        {
            for (int i = 0; i < GuideTipsPos.transform.childCount; i++)
            {
                // Destroy is deferred to the end of the frame, so the child count and indices stay
                // stable while the loop runs.
                Destroy(GuideTipsPos.transform.GetChild(i).gameObject);
            }
        }
    }

    int curTips;
    private GameObject CreateGuidePos()
    {
        // Instantiates TipsPos[curTips] under GuideTipsPos, then advances the cursor. Each call
        // uses one more prefab until LoadAllTipsPosGameobjects resets the cursor.
        var prefab = Instantiate(TipsPos[curTips], GuideTipsPos.transform);
        curTips++;
        return prefab;
    }

    private void SetActive(bool active, params GameObject[] gameObject)
    {
        for (int i = 0; i < gameObject.Length; i++)
        {
            gameObject[i].SetActive(active);
        }
    }

    public Transform SetGameobjectOnTop(Transform rect)
    {
        this.rect = rect;
        parent = rect.parent.GetComponent<Transform>();
        sibling = rect.GetSiblingIndex();
        // The object is reparented under TutorialFirstButtonPos as its last sibling, so uGUI draws
        // it after its siblings.
        rect.SetParent(GameObject.Find("TutorialFirstButtonPos").transform);
        rect.SetAsLastSibling();

        GameUITool.Log("on the top");
        return rect;
    }

    public void RevertToOriginalPos()
    {
        rect.SetParent(parent);
        rect.SetSiblingIndex(sibling);
    }

    public void ReloadTutorialLanguage()
    {
        // Clears cached lines in the typer before the tips are rebuilt in the current language.
        tutorialTipsText.GetComponent<TextTyperCtr>().CleanDialogueCache();
        dialogueContent = GetTutorialTipsContent();
    }

    private string[] GetTutorialTipsContent()
    {

        var allTipsSO = GetTipsPackage();

        // Read through reflection, so any language asset with a public "dataArray" field works.
        // Each element must expose a "Content" property, and its text becomes one entry of the
        // result.
        System.Array dataArray = (System.Array)allTipsSO.GetType().GetField("dataArray").GetValue(allTipsSO);

        int tipsCount = dataArray.Length;

        string[] tipsArray = new string[tipsCount];

        for (int i = 0; i < tipsCount; i++)
        {
            object tipObj = dataArray.GetValue(i);
            Type TipObjType = tipObj.GetType();
            tipsArray[i] = TipObjType.GetProperty("Content").GetValue(tipObj, null).ToString();
        }

        return tipsArray;
    }

    private UnityEngine.Object GetTipsPackage()
    {
        // Language IDs 0 to 7 map to the assigned tip assets. Any other ID returns null.
        switch (LanguageIDRecord.LanguageID)
        {
            case 0:
                return tutorialTipsEn;
            case 1:
                return tutorialTipsZh;
            case 2:
                return tutorialTipsFan;
            case 3:
                return tutorialTipsFa;
            case 4:
                return tutorialTipsDe;
            case 5:
                return tutorialTipsXiBanYa;
            case 6:
                return tutorialTipsPuTaoYa;
            case 7:
                return tutorialTipsTuerQi;

            default:
                return null;

        }
    }

    //展示新手向导奖励
    internal void ShowNewBieAward()
    {

        AwardsForPlayer awardsClass = new AwardsForPlayer();
        awardsClass.contentInfoDic.Add(AwardsForPlayer.AwardItem.coin, 500);
        awardsClass.contentInfoDic.Add(AwardsForPlayer.AwardItem.magicStone, 10);

        // The same 500 gold and 10 stones listed in the popup are added to the profile and saved
        // before the popup appears.
        GameContext.Instance.GetUserProfiles().Gold += 500;
        GameContext.Instance.GetUserProfiles().dmgStone += 10;
        GameContext.Instance.SaveUserProfiles();

        PlayerGetAssetDisplay getAsset = UnityEngine.GameObject.FindObjectOfType<PlayerGetAssetDisplay>();
        AudioManager.Instance.Play(AudioEvent.UI_PLAYERGETASSET);

        // The listener is also kept in enterUpgradeTutorial. This turns off Update's own start of
        // the upgrade stage, so clicking the popup refreshes the user display and then starts that
        // stage.
        getAsset.SetActive().SetAwardsContent(awardsClass).SetContentsImageInfo().SetTextDisplay(2).SetFly(false).Wait().FullScreenClick.AddListener(enterUpgradeTutorial=delegate () {
            GameUIController.Instance.RefreshUserInfo();
            InitBeforeStartTutorial();
        });
    }

    internal void ShowUnlockNewSkillAtLevel3()
    {
        PlayerGetAssetDisplay getAsset = UnityEngine.GameObject.FindObjectOfType<PlayerGetAssetDisplay>();
        getAsset.SetActive().SetTextDisplay(3);

        // The unlock prefab is placed under the popup's first child at sibling index 1 and handed
        // to the popup's pool.
        GameObject unlockNewSkill = Instantiate(Resources.Load("NewSkill/UnlockMagicBall"), getAsset.transform.GetChild(0).transform) as GameObject;
        unlockNewSkill.transform.SetSiblingIndex(1);

        getAsset.PutObjectToThePool(unlockNewSkill);






    }


    internal void ShowUnlockNewSkillAtLevel10()
    {
        PlayerGetAssetDisplay getAsset = UnityEngine.GameObject.FindObjectOfType<PlayerGetAssetDisplay>();
        getAsset.SetActive().SetTextDisplay(3);

        GameObject unlockNewSkill = Instantiate(Resources.Load("NewSkill/UnlockSpell"), getAsset.transform.GetChild(0).transform) as GameObject;
        unlockNewSkill.transform.SetSiblingIndex(1);

        getAsset.PutObjectToThePool(unlockNewSkill);





    }


    /// <summary>
    /// 在开始tutorial前，将所有的引导都关闭
    /// </summary>
    internal void InactiveAllTutorialObjectsAtStart()
    {
        // Unlike the stage-level hide in TutorialClass, this also hides ArrowTipsPos but leaves
        // the spell animation as it is.
        GameUITool.SetActive(false,
                BounceTrack,
                shootTrackTutorial,
                FingerSliding,
                windowMaskPos,
                ArrowTipsPos,
                GuideTips.gameObject,
                GoUpgrade.gameObject,
                FullScreenTranslucentBlack,
                DefeatOthers,
                animaThumbSpine.transform.GetChild(0).gameObject);
    }

    public GameObject CreateWindowCut(string path)
    {

        // A null path returns null and leaves any existing cut-out in place.
        if (path == null)
        {
            return null;
        }

        ClearWindowPosChild();
        // Only one cut-out is kept at a time. The path is appended to the aspect-specific folder,
        // for example "WindowMask/16_9/" followed by the path.
        GameObject windowCut = Instantiate(Resources.Load(TutorialUIData.WindowMaskPath+ path),windowMaskPos.transform)as GameObject;
        Debug.Log(windowCut);
        return windowCut;

    }

    public GameObject CreateRedArrow(string path)
    {
        if (path == null)
        {
            return null;
        }

        ClearRedArrowChildren();
        // This works like CreateWindowCut: earlier arrows are cleared and the new one is loaded
        // from the aspect-specific RedArrow folder.
        GameObject redArrow = Instantiate(Resources.Load(TutorialUIData.RedArrow+path), ArrowTipsPos.transform) as GameObject;

        return redArrow;

    }

    //清空每一步引导中红色箭头的遗留物
    internal void ClearRedArrowChildren()
    {
        if (ArrowTipsPos.transform.childCount > 0)
        {
            for (int i = 0; i < ArrowTipsPos.transform.childCount; i++)
            {
                Destroy(ArrowTipsPos.transform.GetChild(i).gameObject);
            }
        }
    }

    //清空遮罩点中的图片和文字
    internal void ClearWindowPosChild()
    {
        if (windowMaskPos.transform.childCount > 0)
        {
            for (int i = 0; i < windowMaskPos.transform.childCount; i++)
            {
                Destroy(windowMaskPos.transform.GetChild(i).gameObject);
            }
        }
    }




}
