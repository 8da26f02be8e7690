/*
 * Sizes a full-screen image to cover any screen aspect at a 640x1136 reference, then shows it as a
 * flash that fades from opaque to clear over 0.7 s and disables itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class FullScreenImageEffect : MonoBehaviour
{
    public UnityEngine.UI.Image image;

    // Use this for initialization
    void Start()
    {
        int screenWidth = Screen.width;
        int screenHeight = Screen.height;
        int gameWidth = 640;
        int gameHeight = 1136;
        float expectRatio = (float)gameWidth / (float)gameHeight;
        float screenRatio = (float)screenWidth / (float)screenHeight;
        // One reference side is kept and the other grows. On a 1536x2048 screen (ratio 0.75, above
        // 640/1136 ≈ 0.563) gameWidth becomes floor(1136 × 0.75) = 852.
        if (expectRatio < screenRatio)
        {//长边（height）不够
            gameWidth = Mathf.FloorToInt(gameHeight * screenRatio);
        }
        else if (expectRatio > screenRatio)
        {//短边（width）不够
            gameHeight = Mathf.FloorToInt(gameWidth / screenRatio);
        }
        float scale = (float)gameWidth / (float)screenWidth;
        RectTransform rect = transform as RectTransform;
        if (rect != null)
        {
            rect.sizeDelta = new Vector2(gameWidth, gameHeight);
        }
        Hide();
    }

    public void Show()
    {
        image.enabled = true;
        image.CrossFadeAlpha(1f, 0f, false);
        image.CrossFadeAlpha(0f, 0.7f, false);
        Invoke("Hide", 0.7f);
    }

    public void Hide()
    {
        image.enabled = false;
    }
}
