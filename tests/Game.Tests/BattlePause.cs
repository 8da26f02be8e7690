// The battle's pause panel as the scene holds it: awake at load (its Start hides it), with its music
// and sound switches and its confirm window (hidden) with Yes and No.
using UnityEngine;
using UnityEngine.UI;

public partial class Battle
{
    public BattlePausePanel Pause;

    static BattlePausePanel PausePanel(Transform canvas)
    {
        return Put<BattlePausePanel>("PausePanel", p =>
        {
            p.music_Sound = (BattlePausePanel.Music_Sound)Stage.Fill((object)p.music_Sound);
            p.ConfirmWindow = Part("ConfirmWindow", p.transform);
            p.ConfirmWindow.SetActive(false);
            p.YesButton = Stage.Make<Button>("Yes", p.ConfirmWindow.transform);
            p.NoButton = Stage.Make<Button>("No", p.ConfirmWindow.transform);
        }, canvas);
    }
}
