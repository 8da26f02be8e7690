/*
 * Drives the pre-battle panel. InitPanel fills the stamina cost and the star display for a level.
 * A fight press flies a stamina icon to a target, plays a Spine effect and waits briefly before
 * loading scene 4. Unless stamina is infinite, 2 stamina must be deducted first, or else the
 * buy-stamina panel opens instead. The private enterGame flag blocks repeat presses once a fly-in
 * has started.
 */
using Talvetia.UI;
using DG.Tweening;
using Spine.Unity;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectSkillPanel : ITextFormatter, ITextFormatterDynamic
{
    public GameObject staminaPrefab;
    public Transform staminaPrefabMoveTo;
    private Button addHpbutton;
    private Text staminaTextTop;
    /// <summary>
    /// Setter-only; it writes straight into the text found in Awake, so it must not be used before
    /// Awake runs.
    /// </summary>
    public string StaminaLeftTop { set => staminaTextTop.text = value; }
    public Transform hp;
    public Toggle arcaneBullet;
    public Toggle fireBullet;
    public Text titleText;
    public Text staminaText;
    private int staminaNeed;
    private int currentLevelIndex;
    /// <summary>
    /// Set true only when a fly-in sequence starts and never cleared in this class, so
    /// OnFightPressed ignores every later press on this instance.
    /// </summary>
    private bool enterGame;
    public SkeletonGraphic effect;

    [Header("上部资源栏")]
    public GameObject topBar;

    private StaticTextLanguageSelector selector;
    public RolesManager roleManager;
    /// <summary>
    /// True only when isInfinitePower equals 1; any other value means stamina is charged.
    /// </summary>
    public bool IsInfiniteStamina { get { return GameContext.Instance.GetUserProfiles().isInfinitePower == 1 ? true : false; } }

    [Header("关闭窗口动画曲线")]
    public AnimationCurve animationCloseCurve;

    [Header("关闭窗口动画时长")]
    public float closeDuration = 0.3f;

    void Awake()
    {
        // Both lookups need children with exactly these names under hp; if one is missing, Find
        // yields null and the GetComponent call throws.
        addHpbutton = hp.transform.Find("HpAddButton").GetComponent<Button>();
        staminaTextTop = hp.transform.Find("staminaTextTop").GetComponent<Text>();
        addHpbutton.onClick.AddListener(() =>
        {
        });

    }

    private void OnEnable()
    {
        // The top bar is shown on every enable, and ClosePanel hides it again.
        topBar.SetActive(true);
    }

    // Start is called before the first frame update
    void Start()
    {
        // Start hides the panel, so it stays closed until another script activates it.
        gameObject.SetActive(false);
        int curBullet = GameContext.Instance.GetUserProfiles().curBullet;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void ClosePanel()
    {
        Transform panel = transform.GetChild(0);
        // Only the first child is scaled to zero; the whole object is deactivated once the tween
        // completes, while the top bar, close sound and escape-stack pop happen at once.
        panel.DOScale(0, closeDuration).SetEase(animationCloseCurve).OnComplete(() =>
        {
            transform.gameObject.SetActive(false);
        });
        topBar.SetActive(false);
        AudioManager.Instance.Play(AudioID.UI弹窗关闭);
        EscapeKeyCtr.Instance.PopOut();
    }

    public void OnFightPressed()
    {
        FenreVik.AreAnalyticsUnityClient.BrameroDesignEvent("ClickStart");
        // Re-entry guard: after a fly-in has begun, further presses still log the analytics event
        // but do nothing else.
        if (enterGame)
        {
            return;
        }
        AudioManager.Instance.Play(AudioID.战斗开始);
        // Fight runs before the user info refresh, so the refresh sees any stamina that Fight
        // deducted.
        Fight();
        GameUIController.Instance.RefreshUserInfo();
        DeductStamina();
    }

    private void DeductStamina()
    {
    }

    internal void InitPanel(int v)
    {
        // Stored for the analytics start event and for GetParameterAtStart.
        currentLevelIndex = v;
        transform.GetChild(0).localScale = Vector3.one; // ClosePanel scaled it to zero
        // Child text formatters are re-initialised only after SetLanguageSelector has supplied a
        // selector.
        if (selector != null)
        {
            var selectors = this.transform.GetComponentsInChildren<StaticTextLanguageSelector>(true);
            foreach (var s in selectors)
            {
                if (s.hasFormatter)
                {
                    s.textInit();
                }
            }
        }
        staminaTextTop.text = GameContext.Instance.GetUserProfiles().stamina.ToString();
        LevelData levelData = GameContext.Instance.GetSelectedLevelData();
        // The cost comes from GameContext's selected level data, not from the index passed in.
        staminaText.text = levelData.stamina.ToString();
        staminaNeed = levelData.stamina;
        EnterGameTip[] stars = GetComponentsInChildren<EnterGameTip>();
        foreach (var star in stars)
        {
            // Every star is set from its own orderID and from the result for the profile's
            // curGameLevelIndex, which SpineLevelIcon.OnClick sets.
            star.SetBg_Spot_Star(star.orderID, GameContext.Instance.GetLevelResult(GameContext.Instance.GetUserProfiles().curGameLevelIndex));
        }
    }

    public void ChangeLanguage(string language)
    {
    }

    void Fight()
    {
        // The cached level result is cleared before the new level starts.
        ClearGameDataCache();
        FenreVik.AreAnalyticsUnityClient.StartLevel(currentLevelIndex.ToString());
        Debug.Log("点击开始，在打点之后输出");

        if (IsInfiniteStamina)
        {
            // A scene object named "FlyStaminaPosition" must exist; the flying icon is parented
            // under it.
            GameObject flyingStamina = Instantiate(staminaPrefab, GameObject.Find("FlyStaminaPosition").transform);
            enterGame = true;

            Sequence sequence = DOTween.Sequence();
            // A 0.3 s linear move to the target; the callback then snaps the icon exactly onto the
            // target.
            sequence.Append(flyingStamina.transform.DOMove(
                    staminaPrefabMoveTo.position,
                    0.3f
                ).SetEase(Ease.Linear)
            )
            .AppendCallback(() =>
            {
                flyingStamina.transform.position = staminaPrefabMoveTo.position;
                // Unfreezes the Spine effect and plays its "animation" once on track 0.
                effect.freeze = false;
                effect.AnimationState.SetAnimation(0, "animation", false);
                AudioManager.Instance.Play(AudioID.特效火花);
                float delay = 0;

                // Tweens a throwaway local float from 0 to 1 over 0.467 s, so it serves only as a
                // delay before the scene load.
                DOTween.To(
                        () => delay,
                        x => delay = x,
                        1,
                        0.467f
                    ).OnComplete(() =>
                    {
                        enterGame = true;
                        GameContext.enterGame = true;
                        GameContext.gaming = true;

                        Back2Shop.gotoDiamondShop = false;
                        Back2Shop.gotoCoinShop = false;
                        GameContext.Instance.ApplyAllSpecialUpgrade();
                        // Build index 4 is loaded here; the calls after it still run in this
                        // callback.
                        SceneManager.LoadScene(4);
                        AudioManager.Instance.Play(AudioID.UI弹窗关闭);
                        GameContext.Instance.UpdateStaminaRecover();
                    }
                );
            }
            );
        }
        else
        {
            // Charges 2 stamina. On failure the UI state is stored and the buy panel opens, and
            // enterGame stays false so the button works again.
            if (!GameContext.Instance.DeductStamina(2))
            {
                Debug.Log("Not Stamina To Play Game...");
                CanvasRoot.Instance.StoreTotalUIState();
                GameUIController.Instance.OpenBuyHpPanel();
                return;
            }

            GameObject flyingStamina = Instantiate(staminaPrefab, GameObject.Find("FlyStaminaPosition").transform);
            enterGame = true;

            Sequence sequence = DOTween.Sequence();
            sequence.Append(flyingStamina.transform.DOMove(
                    staminaPrefabMoveTo.position,
                    0.3f
                ).SetEase(Ease.Linear)
            )
            .AppendCallback(() =>
            {
                flyingStamina.transform.position = staminaPrefabMoveTo.position;
                effect.freeze = false;
                effect.AnimationState.SetAnimation(0, "animation", false);
                AudioManager.Instance.Play(AudioID.特效火花);
                float delay = 0;

                DOTween.To(
                        () => delay,
                        x => delay = x,
                        1,
                        0.467f
                    )
                    .OnComplete(() =>
                    {
                        GameContext.enterGame = true;
                        GameContext.gaming = true;
                        Back2Shop.gotoDiamondShop = false;
                        Back2Shop.gotoCoinShop = false;
                        GameContext.Instance.ApplyAllSpecialUpgrade();
                        SceneManager.LoadScene(4);
                        GameContext.Instance.UpdateStaminaRecover();
                    }
                );
            }
            );
        }
        // Reached only when a fly-in was scheduled, so the bullet choice is made before the
        // delayed scene load. IDs 0, 1 and 2 select arcane, fire and lightning; any other ID
        // selects nothing.
        switch (roleManager.CurrentSelectedID)
        {
            case 0:
                GameContext.Instance.SelectArcane();
                break;
            case 1:
                GameContext.Instance.SelectFire();
                break;
            case 2:
                GameContext.Instance.SelectLightning();
                break;
            default:
                break;
        }
    }

    public override object GetParameterAtStart()
    {
        // Supplies the level index as the formatter's starting parameter.
        return currentLevelIndex;
    }

    public void SetLanguageSelector(StaticTextLanguageSelector selector)
    {
        this.selector = selector;
    }

    private void ClearGameDataCache()
    {
        GameDataCache.LevelResult = null;
    }
}
