/*
 * Pause menu for a battle that freezes play with Time.timeScale 0 and blocks aiming while open,
 * restores both on resume, and puts restart and exit behind one shared confirm window. Music and
 * sound use paired on/off buttons that store -1 or 1 under the PlayerPrefs keys "Music" and
 * "Sound". Those values drive GameContext volumes through SetMusicVolume and SetSoundVolume, and
 * switch the main camera's AudioSource and SoundManager.SoundOn. Start loads the saved values and
 * hides the panel. The Escape key is wired through EscapeKeyCtr callbacks registered in Start,
 * OnEnable, OnDisable and OnExitClick.
 */
using UnityEngine;
using MCSingleton;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BattlePausePanel : MonoBehaviour
{
    [System.Serializable]
    public struct Music_Sound
    {
        public GameObject musicOn;
        public GameObject musicoff;
        public GameObject soundOn;
        public GameObject soundoff;
        public Button buttonMusicOn;
        public Button buttonMusicOff;
        public Button buttonSoundOn;
        public Button buttonSoundOff;
    }

    public Music_Sound music_Sound;
    private int musicSwitch;
    private int soundSwitch;

    public Toggle musicToggle;
    public Toggle soundToggle;

    private bool ClickYes;
    private bool ClickNo;

    public GameObject ConfirmWindow;
    public Button YesButton;
    public Button NoButton;

    private bool isRestart;

    public AudioSource soundAudio;



    private void Awake()
    {
        // Clicking the button shown while music is on turns music off: -1 is applied, saved and
        // used to disable the camera's AudioSource.
        music_Sound.buttonMusicOn.onClick.AddListener(() =>
        {

            musicSwitch = -1;
            SetMusicVolume(musicSwitch);//关闭音乐

            PlayerPrefs.SetInt("Music", musicSwitch);//保存用户设定
                                                          //进入第一章主界面的背景music关闭

            Camera.main.GetComponent<AudioSource>().enabled = musicSwitch == -1 ? false : true;

            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
        });

        music_Sound.buttonMusicOff.onClick.AddListener(() =>
        {
            musicSwitch = 1;
            SetMusicVolume(musicSwitch);//开启音乐
            PlayerPrefs.SetInt("Music", musicSwitch);//保存用户设定
            Camera.main.GetComponent<AudioSource>().enabled = musicSwitch == -1 ? false : true;

            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);


        });
        music_Sound.buttonSoundOn.onClick.AddListener(() =>
        {
            soundSwitch = -1;

            SetSoundVolume(soundSwitch);//关闭音效
            PlayerPrefs.SetInt("Sound", soundSwitch);//保存用户设定

            SoundManager.instance.SoundOn = soundSwitch == -1 ? false : true;


            // Plays the click directly on soundAudio, with the clip taken from
            // AudioManager.audioClips by the same key that the music buttons pass to
            // AudioManager.Play.
            soundAudio.PlayOneShot(AudioManager.Instance.audioClips[SoundEffectDefine.UI_COMMON_CLICK]);
        });

        music_Sound.buttonSoundOff.onClick.AddListener(() =>
        {
            soundSwitch = 1;
            SetSoundVolume(soundSwitch);//开启音效
            PlayerPrefs.SetInt("Sound", soundSwitch);//保存用户设定
            SoundManager.instance.SoundOn = soundSwitch == -1 ? false : true;

            soundAudio.PlayOneShot(AudioManager.Instance.audioClips[SoundEffectDefine.UI_COMMON_CLICK]);
        });

        // The confirm buttons are wired only when YesButton is assigned; by default Yes runs
        // ConfirmExit and No closes the window, and OnRestartClick and OnExitClick later replace
        // the Yes listener.
        if (YesButton != null)
        {
            YesButton.onClick.AddListener(delegate
            {
                ConfirmExit();
                AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
            });
            NoButton.onClick.AddListener(delegate
            {
                SetConfirmWindow(false);
                AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
            });
        }
    }
    void Start()
    {
        // The default of 1 makes a first launch start with music and sound on.
        SetMusicVolume(PlayerPrefs.GetInt("Music",1));
        SetSoundVolume(PlayerPrefs.GetInt("Sound",1));
        // Deactivating the panel fires OnDisable, so its reopen callback is registered alongside
        // the one added below.
        this.gameObject.SetActive(false);
        // These reads pass no default, so a missing key returns 0, which is not -1 and leaves the
        // audio enabled.
        Camera.main.GetComponent<AudioSource>().enabled = PlayerPrefs.GetInt("Music") == -1 ? false : true;
        SoundManager.instance.SoundOn = PlayerPrefs.GetInt("Sound") == -1 ? false : true;

        EscapeKeyCtr.Instance.AddDirections(() =>
        {
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
            this.gameObject.SetActive(true);
            Time.timeScale = 0;
            TestGameManager.instance.SetInteractable(false);

        });
    }
    void Update()
    {
    }

    public void OnRestartClick()
    {
        // RemoveAllListeners drops the runtime listener added in Awake or by an earlier
        // OnExitClick, so Yes performs only the restart; listeners set in the Inspector are not
        // affected.
        YesButton.onClick.RemoveAllListeners();
        YesButton.onClick.AddListener(delegate
        {
            Time.timeScale = 1;
            TestGameManager.instance.SetInteractable(true);
            TestGameManager.instance.StopAllCoroutines();
            // Restart reloads the scene at build index 3 after resetting timeScale, aiming input
            // and the game manager's coroutines.
            SceneManager.LoadScene(3);
        });

        SetConfirmWindow(true);

    }

    public void OnExitClick()
    {
        AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
        FenreVik.AreAnalyticsUnityClient.AresDesignEvent("ClickPauseinterfaceReturntohomepage");
        YesButton.onClick.RemoveAllListeners();
        YesButton.onClick.AddListener(delegate
        {
            ConfirmExit();
        });

        SetConfirmWindow(true);

        // This escape callback closes only the confirm window and leaves the pause panel open.
        EscapeKeyCtr.Instance.AddDirections(() =>
        {
            SetConfirmWindow(false);
        });
    }
    void ConfirmExit()
    {
        // Time.timeScale is global and survives a scene load, so it is reset to 1 before leaving.
        Time.timeScale = 1;
        TestGameManager.instance.StopAllCoroutines();
        SceneManager.LoadScene("xh5_BackFromGameLoading");
    }
    void SetConfirmWindow(bool active)
    {
        ConfirmWindow.SetActive(active);
    }

    /// <summary>
    /// Same resume as OnResumeClick, but without calling EscapeKeyCtr.PopOut.
    /// </summary>
    public void OnResumeClickForEscapeKey()
    {
        AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
        this.gameObject.SetActive(false);

        Time.timeScale = 1;
        TestGameManager.instance.SetInteractable(true);
    }

    public void OnResumeClick()
    {
        EscapeKeyCtr.Instance.PopOut();
        AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
        this.gameObject.SetActive(false);

        Time.timeScale = 1;
        TestGameManager.instance.SetInteractable(true);
    }

    /// <summary>
    /// These two toggle handlers apply the value at once without writing PlayerPrefs or switching
    /// the on/off icons.
    /// </summary>
    public void OnSoundCheck(bool isOn)//For pause panel toggle
    {
        SoundManager.instance.SoundOn = isOn;
    }
    public void OnMusicCheck(bool isOn)
    {
        Camera.main.GetComponent<AudioSource>().enabled = isOn;
    }


    //-1,1 ==》 0,1
    public void SetMusicVolume(int v)
    {
        // Maps the stored -1/1 to 0/1 with integer division: (-1+1)/2 = 0 and (1+1)/2 = 1; a
        // stored 0 would also give (0+1)/2 = 0.
        v = (v + 1) / 2;

        GameContext.Instance.SetMusicVolume(v);


            // Volume 0 shows the off icon; any other value shows the on icon.
            if (v == 0)
            {
                music_Sound.musicoff.SetActive(true);
                music_Sound.musicOn.SetActive(false);
            }
            else
            {
                music_Sound.musicoff.SetActive(false);
                music_Sound.musicOn.SetActive(true);
            }
    }

    private void SetSoundVolume(int v)
    {
        v = (v + 1) / 2;

        GameContext.Instance.SetSoundVolume(v);

        
            if (v == 0)
            {
                music_Sound.soundOn.SetActive(false);
                music_Sound.soundoff.SetActive(true);
            }
            else
            {
                music_Sound.soundOn.SetActive(true);
                music_Sound.soundoff.SetActive(false);
            }
    }

    /// <summary>
    /// Each time the panel is hidden, an escape callback that reopens it and pauses is registered;
    /// OnEnable registers the matching close-and-resume callback.
    /// </summary>
    private void OnDisable()
    {
        EscapeKeyCtr.Instance.AddDirections(() =>
        {
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
            this.gameObject.SetActive(true);
            Time.timeScale = 0;
            TestGameManager.instance.SetInteractable(false);

        });
    }
    private void OnEnable()
    {
        EscapeKeyCtr.Instance.AddDirections(() =>
        {
            AudioManager.Instance.Play(SoundEffectDefine.UI_COMMON_CLICK);
            this.gameObject.SetActive(false);
            Time.timeScale = 1;
            TestGameManager.instance.SetInteractable(true);

        });
    }

}
