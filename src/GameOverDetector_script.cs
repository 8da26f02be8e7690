/*
 * When a ball hits this collider, the ball is destroyed, gameOver is set on GameManager_script and
 * the game-over panel is shown.
 */
using UnityEngine;

public class GameOverDetector_script : MonoBehaviour {

    public GameObject gameOverPanel;

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Ball")
        {
            Destroy(coll.gameObject);
            GameManager_script.gameOver = true;
            gameOverPanel.SetActive(true);
        }
    }
}
