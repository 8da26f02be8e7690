/*
 * Manages the rate-us popup as a singleton made of a dim mask and a content panel. On Start it
 * opens automatically when the PlayerPrefs flag equals 1 and it has not yet been shown this run.
 * Open shows the popup only on Android, when the native store check passes and hasRateUs is 0, and
 * pushes Close onto the escape stack. The button paths hide it with a scale-down tween and pop
 * that stack, and RateUs also opens the store and saves isRated = 1.
 */
using DG.Tweening;
using MCSingleton;
using UnityEngine;
using UnityEngine.Events;

public class RateUsCtr : Singleton<RateUsCtr>
{
    /// <summary>
    /// Static, so it outlives this instance; once Open succeeds, the automatic open on Start is
    /// skipped for the rest of the run.
    /// </summary>
    private static bool showedRateUsWindow = false;

    //背景
    private GameObject blackMask;
    //弹窗
    private GameObject contents;
    [SerializeField]
    private AnimationCurve animationCurve;
    [SerializeField]
    private float closeDuration = 0.2f;

    //存储打开方式
    private string openType;

    void Awake()
    {
        //获取显示UI
        blackMask = transform.GetChild(0).gameObject;
        contents = transform.GetChild(1).gameObject;
    }

    private void Start()
    {
        var hasMetRateLevel = PlayerPrefs.GetInt(PlayerPrefabString.hasShowedRateUsTipsAfterLevel2);

        if (hasMetRateLevel == 1 && !showedRateUsWindow) { Open(""); }
    }

    private void Update()
    {

    }

    [ContextMenu("open")]
    public void Open(string type)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (AndroidCall.Call<bool>("GetAppStoreState") && PlayerPrefs.GetInt("hasRateUs") == 0)
            {
                showedRateUsWindow = true;

                //显示UI
                blackMask.SetActive(true);
                contents.transform.localScale = Vector3.one;
                contents.SetActive(true);
                MCSingleton.Singleton<EscapeKeyCtr>.Instance.AddDirections(
                        new UnityAction(() =>
                        {

                            Close();
                        }));

                //记录打开方式
                openType = type;
            }
            else
            {
                Debug.Log("商店没有准备好"); return;
            }
        }
    }

    public void Close_DragForBtn()
    {
        blackMask.SetActive(false);
        AudioManager.Instance.Play((int)GameEnums.SoundTable.ButtonsClickVoice);

        contents.transform.DOScale(0, closeDuration).SetEase(animationCurve).OnComplete(() => { contents.SetActive(false); });

        MCSingleton.Singleton<EscapeKeyCtr>.Instance.PopOut();
    }

    /// <summary>
    /// Used by the escape action; unlike Close_DragForBtn, it does not call PopOut.
    /// </summary>
    private void Close()
    {
        blackMask.SetActive(false);
        AudioManager.Instance.Play((int)GameEnums.SoundTable.ButtonsClickVoice);

        contents.transform.DOScale(0, closeDuration).SetEase(animationCurve).OnComplete(() => { contents.SetActive(false); });

    }

    public void RateUs()
    {
        UserModelTest user = GameContext.Instance.GetUserProfiles();

        AudioManager.Instance.Play((int)GameEnums.SoundTable.ButtonsClickVoice);
        //给商城发放奖励时会直接使用User，直接更新本地存储中的数据文件即可

        if (Application.platform == RuntimePlatform.Android)
        {
            if (AndroidCall.Call<bool>("GetAppStoreState"))
                AndroidCall.Call("GoMarket");
            else
            { Debug.Log("商店没有准备好"); return; }
        }
        // On platforms other than Android, the store call is skipped but the rating is still
        // recorded and saved.
        user.isRated = 1;
        GameContext.Instance.SaveUserProfiles();


        blackMask.SetActive(false);
        contents.transform.DOScale(0, closeDuration).SetEase(animationCurve).OnComplete(() => { contents.SetActive(false); });

        MCSingleton.Singleton<EscapeKeyCtr>.Instance.PopOut();
    }

    //随便再看看
    public void NotRate()
    {
        Close_DragForBtn();
    }

    /// <summary>
    /// 总评价打开控制
    /// </summary>
    void controlRateUsEntry()
    {
    }
}
