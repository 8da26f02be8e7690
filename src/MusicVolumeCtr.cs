/*
 * Runs a music on/off switch: Start reads the last direction from PlayerPrefs key "Music" (default
 * 1) and places knob and fill at once; each click flips the sign and Move tweens both over 0.2
 * seconds.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 背景音乐的开关，开是1，关是-1
/// </summary>
public class MusicVolumeCtr : MonoBehaviour
{
    public Button button;
    public Image fill;
    public Transform offPos;
    public Transform onPos;

    private const float moveDuration = 0.2f;
    private int musicDir;

    public virtual void Start()
    {
        musicDir = PlayerPrefs.GetInt("Music", 1);//intialize the last time play setting
        fill.fillAmount = 1 - musicDir;
        if (musicDir == -1)
            transform.localPosition = offPos.localPosition;
        else
            transform.localPosition = onPos.localPosition;
    }

    public virtual void OnButtonClick()
    {
        musicDir *= -1;
        Move(musicDir);
    }

    //滑到开或关的位置
    public void Move(int onOff)
    {
        Vector3 to = onOff == -1 ? offPos.localPosition : onPos.localPosition;
        DOTween.To(() => transform.localPosition, x => transform.localPosition = x, to, moveDuration);
        // On, 1, gives a fill of 1-1=0; off, -1, gives 1-(-1)=2, clamped to 1, a full fill.
        DOTween.To(() => fill.fillAmount, x => fill.fillAmount = x, Mathf.Clamp01(1 - onOff), moveDuration);
    }
}
