/*
 * Plays the opening Spine comic while the tutorial scene loads in the background, and switches to
 * that scene only on a click that comes after the animation has completed. Clicks during playback
 * speed the animation up, fade out the background audio and record in PlayerPrefs that the plot
 * was watched.
 */
using Spine;
using Spine.Unity;
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.UI;

public class OpeningComicMgr : MonoBehaviour
{
    SkeletonGraphic Plot;
    int times=0;
    bool PlotEnd;
    public AudioSource BGEffect;
    private void Awake()
    {
        Plot = GetComponent<SkeletonGraphic>();
    }
    void Start()
    {
        Plot.AnimationState.Complete += delegate (TrackEntry trackEntry) {
            Debug.Log("剧情播完");
            PlotEnd = true;
        };

        StartCoroutine(LoadBattleScene());
    }
    IEnumerator LoadBattleScene()
    {
        //开始加载关卡场景
        AsyncOperation battleScene = SceneManager.LoadSceneAsync((int)SceneBuildIndex.TutorialScene);
        // Activation is held back so the loaded scene cannot replace the comic until the click
        // check below releases it.
        battleScene.allowSceneActivation = false;
        while (true)
        {

            yield return null;
            //用户侧点击
            if (Input.GetMouseButtonDown(0))
            {
                Plot.timeScale = 3;

                DOTween.To(() => BGEffect.volume, x => BGEffect.volume = x, 0f, 0.5f)
                .SetEase(Ease.Linear);
                times++;
                PlayerPrefs.SetInt("WatchedPlot",1);
            }
            if (PlotEnd)
            {
                if (Input.GetMouseButtonDown(0))
                {
                    battleScene.allowSceneActivation = true;
                }
            }
        }
    }
}
