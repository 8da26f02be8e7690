/*
 * In Awake, treats the screen as matching when its aspect is within 0.01 of the
 * iphoneX_ScreenWidth / iphoneX_ScreenHeight ratio. On a match it sets TutorialUIData.iphoneX,
 * adds a width-driven AspectRatioFitter at the safe-area ratio and calls FullBgSize on every
 * UIBGAdjust that Resources finds, inactive ones included.
 */
using UnityEngine;
using UnityEngine.UI;
public class UIRect : MonoBehaviour {
    readonly float iphoneX_ScreenWidth = 1125f;
    readonly float iphoneX_ScreenHeight = 2436f;
    readonly float iphoneX_SafeWidth = 1062f;
    readonly float iphoneX_SafeHeight = 2172f;
    private void Awake () {
        float screenAspect = (float)Screen.width / (float)Screen.height;
        bool isIphoneX = false;
        if (Mathf.Abs (screenAspect - (iphoneX_ScreenWidth / iphoneX_ScreenHeight)) <= 0.01f) {
            isIphoneX = true;
        }
        if (isIphoneX) {
            TutorialUIData.iphoneX = true;
            // Added on every Awake, with no check for an existing fitter.
            AspectRatioFitter myFitter = transform.gameObject.AddComponent<AspectRatioFitter> ();
            myFitter.aspectMode = AspectRatioFitter.AspectMode.WidthControlsHeight;
            myFitter.aspectRatio = iphoneX_SafeWidth / iphoneX_SafeHeight;
            Debug.Log("改变AspectRatio");
            UIBGAdjust[] list = Resources.FindObjectsOfTypeAll<UIBGAdjust>();
            for (int i = 0; i < list.Length; i++)
            {
                list[i].FullBgSize();
            }
        }
    }
}
