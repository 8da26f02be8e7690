/*
 * Shows a simulated loading bar while scene index 3 loads in the background with activation held
 * back. The bar grows by random small steps each frame until it reaches 0.9. It then jumps to
 * 100%, waits, and lets the scene switch.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class EnterGameLoading : MonoBehaviour
{
    public Slider loadingProgress;
    public Text loadingProgressText;

    float progress = 0f;

    void Awake()
    {
        // 0.089 is the lowest value the bar shows; the loop below clamps back to it.
        loadingProgress.value = 0.089f;
    }

    // Use this for initialization
    void Start()
    {

        StartCoroutine(LoadSceneAsync(3));

    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// 异步加载场景
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    IEnumerator LoadSceneAsync(int index)
    {
        AsyncOperation asyncOperation = SceneManager.LoadSceneAsync(index);


        // While activation is held, the scene cannot switch until the coroutine sets this back to
        // true at the end.
        asyncOperation.allowSceneActivation = false;
        while (progress < 0.9f)
        {
            yield return 0;
            // The integer Random.Range excludes its maximum, so each frame adds 1% or 2%, and 0.9
            // is reached after about 45 to 90 frames; the real load progress is not read.
            progress += Random.Range(1, 3) * 0.01f;
            loadingProgress.value = progress;
            // Below the floor, the text shows 0% instead of a small percentage.
            if (loadingProgress.value <= 0.089f)
            {
                loadingProgress.value = 0.089f;
                loadingProgressText.text = "0%";
            }
            else
            {
                loadingProgressText.text = Mathf.RoundToInt(loadingProgress.value * 100).ToString() + "%";
            }
        }
        yield return new WaitForSeconds(0.2f);
        loadingProgress.value = 1;
        loadingProgressText.text = Mathf.RoundToInt(loadingProgress.value * 100).ToString() + "%";
        yield return new WaitForSeconds(0.8f);
        // The new scene activates about one second after the bar first passes 0.9.
        asyncOperation.allowSceneActivation = true;
    }
}
