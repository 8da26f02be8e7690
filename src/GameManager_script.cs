/*
 * Drives the start and restart loop with the Jump button. The first press hides the main menu. A
 * press after GameOverDetector_script has set gameOver resets both flags and reloads the MainGame
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager_script : MonoBehaviour {

    public GameObject mainMenuPanel;
    public GameObject gameOverPanel;

    /// <summary>
    /// These flags are static, so they outlive scene loads, which is why both are cleared before
    /// reloading.
    /// </summary>
    public static bool startGame = false;
    public static bool gameOver;

    void Update ()
    {
        // Start Game Functionality
        if (Input.GetButtonDown("Jump"))
        {
            if (!startGame)
            {
                startGame = true;
                mainMenuPanel.SetActive(false);
            }
        }

        if (Input.GetButtonDown("Jump"))
        {
            if (gameOver == true)
            {
                startGame = false;
                gameOver = false;
                SceneManager.LoadScene("MainGame");
            }
        }
    }
}
