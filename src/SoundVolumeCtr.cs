/*
 * A sound on/off toggle that reuses MusicVolumeCtr's fill, positions and Move, with its state
 * stored as 1 (on) or -1 (off). Start reads the "Sound" preference, which defaults to 1. A click
 * flips the sign and passes it to Move.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class SoundVolumeCtr : MusicVolumeCtr
{

    private int soundDir;
    public int SoundOn_Off { get { return soundDir; } set { soundDir = value; } }


    public override void Start()
    {
        soundDir = PlayerPrefs.GetInt("Sound", 1);//intialize the last time play setting
        // On (1) gives fillAmount 0; off (-1) gives 2, which Image clamps to 1.
        fill.fillAmount = 1 - soundDir;
        if (soundDir == -1)
            transform.localPosition = offPos.localPosition;
        else
            transform.localPosition = onPos.localPosition;
    }

    public override void OnButtonClick()
    {
        SoundOn_Off *= -1;
        Move(SoundOn_Off);

    }

}
