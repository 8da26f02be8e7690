/*
 * Runs the battle intro and outro banners. Outside the prime tutorial, Start mutes music, waits
 * 0.8 s, then shows the title banner for 2 s and the start banner for 0.5 s, playing child
 * DoTweenAnimationMc entries with IDs 0 and 1. Meanwhile the start sound plays, and once the clip
 * ends every BattlePausePanel gets its music volume back. ShowGameEnd sets the clearing state and
 * plays ID 2 animations. After 3 s it hides the end text and calls an optional callback.
 */
using DG.Tweening;
using MCSingleton;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class BeforeFightingUI : ITextFormatter
{
    public Text lanText;
    Transform parent;
    Transform titleImage;
    Transform startImage;
    public GameObject EndText;

    private void Awake()
    {
        // Assumes a fixed layout: child 0 is the banner parent, and that parent's children 0 and 1
        // are the title and start images.
        parent = transform.GetChild(0);
        titleImage = parent.GetChild(0);
        startImage = parent.GetChild(1);
    }

    // Use this for initialization
    void Start()
    {
        titleImage.gameObject.SetActive(false);
        startImage.gameObject.SetActive(false);
        parent.gameObject.SetActive(false);
        EndText.SetActive(false);
        if (!TutorialManager.Instance.IsPrimeTutorial)
        {
            GameContext.Instance.SetMusicVolume(0);
        }

        float delay = 0f;
        // Tweening a throwaway float from 0 to 1 serves only as a 0.8-second timer.
        DOTween.To(() => delay, x => delay = x, 1, 0.8f).OnComplete(delegate
        {
            // 首次流程三秒觉醒前出现ui
            if (!TutorialManager.Instance.IsPrimeTutorial)
            {
                ShowUITips();
                PlayStartSound();//三秒觉醒
            }
        });//DOTween.To
    }

    // Update is called once per frame
    void Update()
    {

    }

    void ShowUITips()
    {
        parent.gameObject.SetActive(true);
        titleImage.gameObject.SetActive(true);
        // Passing true also finds animations on inactive children, which matters because the start
        // image is still hidden at this point.
        DoTweenAnimationMc[] animations = GetComponentsInChildren<DoTweenAnimationMc>(true);
        for (int i = 0; i < animations.Length; i++)
        {
            if (animations[i].ID == 0) animations[i].PlayAnimation();
        }

        float titleDelay = 0f;
        DOTween.To(() => titleDelay, x => titleDelay = x, 1, 2f).OnComplete(delegate
        {
            titleImage.gameObject.SetActive(false);
            startImage.gameObject.SetActive(true);

            for (int i = 0; i < animations.Length; i++)
            {
                if (animations[i].ID == 1)
                    animations[i].PlayAnimation();
            }

            float startDelay = 0f;
            DOTween.To(() => startDelay, x => startDelay = x, 1, 0.5f).OnComplete(delegate
            {
                startImage.gameObject.SetActive(false);
                parent.gameObject.SetActive(false);
                // Player input is enabled here only when the level has no tutorial.
                if (!TutorialManager.Instance.HasTutorialThisLevel)
                {
                    TestGameManager.instance.SetInteractable(true);
                }
            });

        });//DOTween.To
    }

    void PlayStartSound()
    {
        AudioClip audioClip = AudioManager.Instance.Play(AudioID.战斗开始);
        float clipLength = audioClip.length;
        Sequence seq = DOTween.Sequence();
        seq.AppendInterval(clipLength).AppendCallback(() =>
        {
            BattlePausePanel[] panels = Resources.FindObjectsOfTypeAll<BattlePausePanel>();
            foreach (var panel in panels)
            {
                // Music volume comes from the saved Music preference, defaulting to 1;
                // FindObjectsOfTypeAll also returns inactive panels.
                panel.SetMusicVolume(PlayerPrefs.GetInt("Music", 1));
            }
        });
    }

    public override object GetParameterAtStart()
    {
        return GameContext.Instance.GetUserProfiles().curGameLevelIndex;
    }

    internal BeforeFightingUI ShowGameEnd(UnityAction endAction = null)
    {

        // 游戏过关
        MCSingleton.Singleton<GameStateViewer>.Instance.gameState = GameState.Clearing;
        parent.gameObject.SetActive(true);
        EndText.SetActive(true);
        DoTweenAnimationMc[] animations = GetComponentsInChildren<DoTweenAnimationMc>(true);
        for (int i = 0; i < animations.Length; i++)
        {
            if (animations[i].ID == 2) animations[i].PlayAnimation();
        }

        int endDelay = 0;
        DOTween.To(() => endDelay, x => endDelay = x, 1, 3f).OnComplete(delegate
        {
            EndText.SetActive(false);
            parent.gameObject.SetActive(false);
            if (endAction != null)
            {
                endAction();
                endAction = null;
            }
        });


        // Returns itself so the call can be chained.
        return this;
    }
}
