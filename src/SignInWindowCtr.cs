/*
 * Runs a seven-day sign-in window. PlayerPrefs "CurrentDay" holds the index of the next day to
 * claim, and "LastSignDay" holds the day-of-year of the last claim. Start marks that day's button
 * as claimable, hides the entry when it is not available, and wires the sign-in button. A click
 * marks the day signed, grants and saves the reward with flying icons, refreshes the top assets
 * after 0.5 s, advances the stored day and closes the window. Open and Close show and hide the
 * window and tie it into EscapeKeyCtr.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class SignInWindowCtr : GameUITool
{
    [SerializeField]
    private GameObject BlackMask;
    [SerializeField]
    private GameObject windowObjs;
    [SerializeField]
    private GameObject signInEntry;
    [SerializeField]
    private Button signInBtn;
    [SerializeField]
    private SignInButtonCtr[] signInButtonCtrs;

    /// <summary>
    /// 关闭窗口动画时长
    /// </summary>
    [Header("关闭窗口动画时长")]
    public float closeDuration = .3f;
    /// <summary>
    /// 关闭窗口动画曲线
    /// </summary>
    [Header("关闭窗口动画曲线")]
    public AnimationCurve animationCloseCurve;

    [SerializeField]
    private Transform[] m_startPos;
    [SerializeField]
    private Transform coinPos;
    [SerializeField]
    private Transform diamondPos;
    [SerializeField]
    private GameObject diamond;
    [SerializeField]
    private GameObject coin;
    public const string CurrentDayID = "CurrentDay";
    public const string LastSignDay = "LastSignDay";
    void Start()
    {
        // The click handler captures id and increments it, so the index advances in memory as well
        // as in PlayerPrefs.
        int id = getNextDay();
        CheckDays(id);
        signInBtn.onClick.AddListener(() => {

            signInButtonCtrs[id].SignIn();

            SettleAccount(id);
            // Invoke finds the method by its name string, so renaming refreshTopAsset stops the
            // refresh without an error.
            Invoke("refreshTopAsset",.5f);

            id += 1;
            PlayerPrefs.SetInt(CurrentDayID, id);
            // Stores the day-of-year (1–366), which CheckDays compares with today.
            PlayerPrefs.SetInt(LastSignDay,System.DateTime.Today.DayOfYear);
            Close();
            EscapeKeyCtr.Instance.PopOut();
            CheckDays(id);
        });

        // Buttons are initialised after getNextDay has saved the current day as SignIn, so that
        // button loads as claimable.
        foreach (SignInButtonCtr signInButtonCtr in signInButtonCtrs)
        {
            signInButtonCtr.init();
        }
    }
    private void CheckDays(int days)
    {
        // days > 6 means days 0–6 are all claimed. A missing LastSignDay reads as 0, which never
        // equals a day-of-year, so the entry stays visible on first run.
        if (days > 6 || System.DateTime.Today.DayOfYear == PlayerPrefs.GetInt(LastSignDay))
        {
            signInEntry.SetActive(false);
        }
    }
    /// <summary>
    /// 结算账户
    /// </summary>
    private void SettleAccount(int id)
    {
        // Index 0 gives 10 diamonds, 1–2 give 300 and 500 gold, 3 gives 20 diamonds, 4–5 give 600
        // and 800 gold, and 6 gives 1000 gold plus 30 diamonds. Any other index grants nothing.
        switch (id)
        {
            case 0:
                GameContext.Instance.GetUserProfiles().Diamond += 10;
                // Icons start from that day's entry in m_startPos and fly to the counter.
                MoreFlyingGameobject(diamond, m_startPos[id].position, 5, diamondPos.position, .5f, 21, true);
                break;
            case 1:
                GameContext.Instance.GetUserProfiles().Gold += 300;
                MoreFlyingGameobject(coin, m_startPos[id].position, 5, coinPos.position, .5f, 21, true);
                break;
            case 2:
                GameContext.Instance.GetUserProfiles().Gold += 500;
                MoreFlyingGameobject(coin, m_startPos[id].position, 5, coinPos.position, .5f, 21, true);
                break;
            case 3:
                GameContext.Instance.GetUserProfiles().Diamond += 20;
                MoreFlyingGameobject(diamond, m_startPos[id].position, 5, diamondPos.position, .5f, 21, true);
                break;
            case 4:
                GameContext.Instance.GetUserProfiles().Gold += 600;
                MoreFlyingGameobject(coin, m_startPos[id].position, 5, coinPos.position, .5f, 21, true);
                break;
            case 5:
                GameContext.Instance.GetUserProfiles().Gold += 800;
                MoreFlyingGameobject(coin, m_startPos[id].position, 5, coinPos.position, .5f, 21, true);
                break;
            case 6:
                GameContext.Instance.GetUserProfiles().Gold += 1000;
                GameContext.Instance.GetUserProfiles().Diamond += 30;
                MoreFlyingGameobject(coin, m_startPos[id].position, 5, coinPos.position, .5f, 21, true);
                MoreFlyingGameobject(diamond, m_startPos[id].position, 5, diamondPos.position, .5f, 21, true);
                break;
            default:
                break;
        }
        // Saves in every case, including an index with no reward.
        GameContext.Instance.SaveAll();
    }
    private void refreshTopAsset()
    {
        GameUIController.Instance.RefreshUserInfo();
    }
    /// <summary>
    /// 当前是哪一天
    /// </summary>
    private int getNextDay()
    {
        int days = PlayerPrefs.GetInt(CurrentDayID, 0);
        // Once all seven days are claimed, no button is marked claimable.
        if (days < 7)
        {
            signInButtonCtrs[days].SetBtnState(SignInButtonCtr.SignInBtnState.SignIn);
        }
        return days;
    }
    void Update()
    {

    }
    public void Open()
    {
        // Re-marks the button at the stored day as claimable each time the window opens.
        getNextDay();
        BlackMask.SetActive(true);
        // The scale is reset because Close leaves the window shrunk to 0.
        windowObjs.transform.localScale = Vector3.one;
        windowObjs.SetActive(true);
        // Close itself does not pop this handler, so the click and drag paths call PopOut after
        // closing.
        EscapeKeyCtr.Instance.AddDirections(() => {
            Close();
        });
    }

    private void Close()
    {
        BlackMask.SetActive(false);
        // The window is deactivated only when the shrink tween completes.
        windowObjs.transform.DOScale(0f, closeDuration).SetEase(animationCloseCurve).OnComplete(() => {
            windowObjs.SetActive(false);
        });
    }

    public void Close_Drag()
    {
        BlackMask.SetActive(false);
        windowObjs.transform.DOScale(0f, closeDuration).SetEase(animationCloseCurve).OnComplete(() => {
            windowObjs.SetActive(false);
        });
        EscapeKeyCtr.Instance.PopOut();
    }
}
