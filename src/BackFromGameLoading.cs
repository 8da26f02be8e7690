/*
 * Shows a simulated loading bar while BattleMainScene loads in the background with activation held
 * back. The coroutine adds 1 or 2 percent per frame until 90 percent. It then shows 100 percent
 * and activates the scene after another second in total.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class BackFromGameLoading : MonoBehaviour
{
    public Slider loadingProgress;
    public Text loadingProgressText;

    float progress;

    void Awake()
    {
        loadingProgress.value = 0.089f;
    }

    // Use this for initialization
    void Start()
    {
        StartCoroutine(LoadSceneAsync((int)SceneBuildIndex.BattleMainScene));
    }

    // Update is called once per frame
    void Update()
    {
    }

    IEnumerator LoadSceneAsync(int index)
    {
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(index);
        asyncOperation.allowSceneActivation = false;
        while (progress < 0.9f)
        {
            yield return 0;
            progress += UnityEngine.Random.Range(1, 3) * 0.01f;
            loadingProgress.value = progress;
            // Values up to 0.089 are pinned at that floor and labelled 0%; for example, progress
            // 0.02 still shows the 0.089 fill.
            if (loadingProgress.value <= 0.089f)
            {
                loadingProgress.value = 0.089f;
                loadingProgressText.text = "0%";
            }
            else
            {
                loadingProgressText.text = Mathf.RoundToInt(loadingProgress.value * 100) + "%";
            }
        }

        yield return new WaitForSeconds(0.2f);
        loadingProgress.value = 1f;
        loadingProgressText.text = Mathf.RoundToInt(loadingProgress.value * 100) + "%";
        yield return new WaitForSeconds(0.8f);
        asyncOperation.allowSceneActivation = true;
    }
}
