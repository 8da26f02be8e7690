// The breakout prototype: the paddle follows the horizontal axis inside its boundary at y = -4; Jump
// starts the game, a ball reaching the detector ends it, and Jump after that reloads MainGame.
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The test builds the paddle, the manager and the detector by hand, then drives input through
/// EngineHost.
/// </summary>
public class BreakoutTests : GameTest
{
    [Fact]
    public void ThePaddleMovesAndJumpStartsAndRestartsTheGame()
    {
        // MainGame is the only build scene, so the restart loads it. The loads counter counts
        // every sceneLoaded event so that exactly one load can be checked.
        EngineHost.SetBuildScenes("MainGame");
        int loads = 0;
        SceneManager.sceneLoaded += (scene, mode) => loads++;
        Paddle_script paddle = Stage.Stand<Paddle_script>("Paddle", p =>
        {
            p.gameObject.AddComponent<Rigidbody2D>();
            p.boundary.xMin = -2;
            p.boundary.xMax = 2;
            p.paddleSpeed = 5;
        });
        GameManager_script manager = Stage.Stand<GameManager_script>("GameManager", m => m.gameOverPanel.SetActive(false));
        GameOverDetector_script detector = Stage.Stand<GameOverDetector_script>("Detector", d => d.gameOverPanel = manager.gameOverPanel);
        GameObject ball = new GameObject("Ball");
        ball.tag = "Ball";

        EngineHost.SetAxis("Horizontal", -1);
        // With the axis at -1 and speed 5, the velocity after one step is (-5, 0). The paddle,
        // placed at x -2.3 and y 1, ends clamped to x -2 and set to y -4.
        paddle.transform.position = new Vector3(-2.3f, 1, 0);
        EngineHost.Step();
        Assert.Equal(new Vector2(-5, 0), paddle.GetComponent<Rigidbody2D>().velocity);
        Assert.Equal(new Vector3(-2, -4, 0), paddle.transform.position);

        EngineHost.PressButton("Jump");
        EngineHost.Step();
        EngineHost.ReleaseButton("Jump");
        Assert.True(GameManager_script.startGame);
        Assert.False(manager.mainMenuPanel.activeSelf);

        // The collision is delivered by message with a collider on the object tagged "Ball". After
        // one step the ball is destroyed, gameOver is set and the panel shows.
        detector.gameObject.SendMessage("OnCollisionEnter2D", EngineHost.MakeCollision2D(ball.AddComponent<CircleCollider2D>()));
        EngineHost.Step();
        Assert.True(ball == null && GameManager_script.gameOver && manager.gameOverPanel.activeSelf);

        // Pressing Jump after game over clears both static flags and reloads MainGame once within
        // 0.05 seconds. The reload destroys the hand-built paddle and manager.
        EngineHost.PressButton("Jump");
        EngineHost.Run(0.05f);
        Assert.False(GameManager_script.startGame || GameManager_script.gameOver);
        Assert.Equal(1, loads);
        Assert.Equal("MainGame", ActiveScene);
        Assert.True(paddle == null && manager == null);
        Assert.Empty(Exceptions);
    }
}
