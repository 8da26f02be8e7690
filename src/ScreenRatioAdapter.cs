/*
 * Widens an orthographic main camera on screens narrower than the 6.4 by 11.36 design area, so the
 * full width stays visible, and re-checks every frame.
 */
using UnityEngine;

public class ScreenRatioAdapter : MonoBehaviour
{
    #region Design size
    private Camera mainCamera;
    static float devWidth = 6.4f;
    static float devHeight = 11.36f;
    static float devAspect = devWidth / devHeight;
    #endregion

    private static float originSize;
    void Awake()
    {
        mainCamera = Camera.main;
        originSize = mainCamera.orthographicSize;

        if (mainCamera.aspect < devAspect)
        {
            // Half the design width divided by the aspect: an aspect of 0.5 gives a size of 6.4.
            mainCamera.orthographicSize = devWidth * 0.5f / mainCamera.aspect;
        }
    }


    private void Update()
    {
            if (mainCamera.aspect < devAspect)
            {
                mainCamera.orthographicSize = devWidth * 0.5f / mainCamera.aspect;
            }
            else
            {
                mainCamera.orthographicSize = originSize;
            }
    }
}
