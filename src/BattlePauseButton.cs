/*
 * A pause button: clicking it opens the pause panel, sets Time.timeScale to 0, disables aiming
 * input through TestGameManager and plays a "pause" interstitial ad when one is available. At
 * start the button hides itself during the prime tutorial, and SetActive toggles only its Image,
 * not the GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattlePauseButton : MCSingleton.Singleton<BattlePauseButton>
{
    public GameObject battlePausePanel;
    public void OnClick()
    {
        AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);

        battlePausePanel.SetActive(true);
        Time.timeScale = 0;
        //暂时关闭瞄准线交互
        TestGameManager.instance.SetInteractable(false);

        if (GameContext.Instance.admgr.IsInterstitialAdAvailable())
        {
            GameContext.Instance.admgr.PlayInterstitialAd("pause");
        }
    }
    public bool ImageClear()
    {
        if (GetComponent<Image>().color == Color.clear)
            return true;
        else
            return false;
    }

    void Start()
    {
        if (TutorialManager.Instance.IsPrimeTutorial)
        {
            this.gameObject.SetActive(false);
        }
        else
            this.gameObject.SetActive(true);
    }
    public void SetActive(bool active)
    {

        this.GetComponent<Image>().enabled = active;

    }




}
