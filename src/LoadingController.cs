/*
 * Runs the loading screen. It loads the story, tutorial or battle scene in the background with
 * activation held back, moves a slider and an "n/100" label, and activates the scene at the end.
 * The story scene is chosen until WatchedPlot is 1. The first load in a session uses a timed bar,
 * and later loads follow the real load progress.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LoadingController : MonoBehaviour
{
    public Slider loadingProgress;

    public Text loadingProgressText;

    private float progress;

    // Use this for initialization
    void Start()
    {
        loadingProgress.value = 0.0f;
        loadingProgressText.text = "0/100";

        // PlayerPrefs returns 0 for a missing key, so a fresh install goes to the story scene.
        if (PlayerPrefs.GetInt("WatchedPlot") == 1)
            StartCoroutine(LoadScene());
        else
            StartCoroutine(LoadPlotScene());
    }

    private IEnumerator LoadPlotScene()
    {
        AsyncOperation loadScenePlot = SceneManager.LoadSceneAsync((int)SceneBuildIndex.Plot);

        // Holding activation keeps the new scene from replacing this one until the bar is done.
        loadScenePlot.allowSceneActivation = false;

        Back2Shop.gotoDiamondShop = false;
        Back2Shop.gotoCoinShop = false;
        GameContext.Instance.ApplyAllSpecialUpgrade();
        GameContext.Instance.UpdateStaminaRecover();

        // While activation is held, Unity stops reporting progress at 0.9, so in practice the 5
        // second timer ends this loop.
        while (progress < 1f && loadScenePlot.progress < 1f)//场景加载事件慢于计时器
        {
            yield return null;

            if (LanguageIDRecord.LanguageID == 0)//中文5秒
            {
                // Both language branches fill the bar over 5 seconds: at 60 fps each frame adds
                // about 1/300.
                progress += Time.deltaTime / 5;
            }
            else//英文5秒
            {
                progress += Time.deltaTime / 5;
            }

            loadingProgress.value = progress;
            // The label truncates, so a value of 0.437 shows 43/100.
            loadingProgressText.text = ((int)(loadingProgress.value * 100)).ToString() + "/100";
        }

        yield return new WaitForSeconds(0.8f);
        loadingProgress.value = 1.0f;
        loadingProgressText.text = ((int)(loadingProgress.value * 100)).ToString() + "/100";

        loadScenePlot.allowSceneActivation = true;

    }

    // Update is called once per frame
    void Update()
    {
    }

    private IEnumerator LoadScene()
    {
        // A missing Tutorial1 key also reads as 0, so the tutorial scene loads until that key is
        // set.
        bool isTutorial = PlayerPrefs.GetInt("Tutorial1") == 0;

        AsyncOperation loadSceneBattle_MainScene;

        if (isTutorial)
        {
            loadSceneBattle_MainScene = SceneManager.LoadSceneAsync((int)SceneBuildIndex.TutorialScene);
            GameContext.enterGame = true;
            GameContext.gaming = true;

            Back2Shop.gotoDiamondShop = false;
            Back2Shop.gotoCoinShop = false;
            GameContext.Instance.ApplyAllSpecialUpgrade();
            GameContext.Instance.UpdateStaminaRecover();
        }
        else
        {
            loadSceneBattle_MainScene = SceneManager.LoadSceneAsync((int)SceneBuildIndex.BattleMainScene);
        }



        loadSceneBattle_MainScene.allowSceneActivation = false;

        // Only the first load in a session shows the timed bar, and the flag is set once
        // activation is allowed.
        if (!GameContext.playerHasPlayedGame)
        {
            while (progress < 1f && loadSceneBattle_MainScene.progress < 1f)//场景加载事件慢于计时器
            {
                yield return null;

                if (LanguageIDRecord.LanguageID == 0)//中文5秒
                {
                    progress += Time.deltaTime / 5;
                }
                else//英文5秒
                {
                    progress += Time.deltaTime / 5;
                }

                loadingProgress.value = progress;
                loadingProgressText.text = ((int)(loadingProgress.value * 100)).ToString() + "/100";
            }

            yield return new WaitForSeconds(0.8f);
            loadingProgress.value = 1.0f;
            loadingProgressText.text = ((int)(loadingProgress.value * 100)).ToString() + "/100";

            loadSceneBattle_MainScene.allowSceneActivation = true;

            GameContext.playerHasPlayedGame = true;
        }
        else
        {
            // Later loads hide the logo object and follow the real progress up to 0.9, where held
            // loads stop.
            FindObjectOfType<LogoCtr>().SetGameObjectFalse();
            while (loadSceneBattle_MainScene.progress < 0.9f)
            {
                yield return null;

                loadingProgress.value = loadSceneBattle_MainScene.progress;
                loadingProgressText.text = ((int)(loadingProgress.value * 100)).ToString() + "/100";
            }

            yield return new WaitForSeconds(0.1f);
            loadingProgress.value = 1.0f;
            loadingProgressText.text = ((int)(loadingProgress.value * 100)).ToString() + "/100";
            loadSceneBattle_MainScene.allowSceneActivation = true;
        }
    }
}
