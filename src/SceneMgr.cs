/*
 * Loads the scene at build index 1 when asked.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMgr : MonoBehaviour
{
    public void StartLoadingScene()
    {
        SceneManager.LoadScene(1);
    }
}
