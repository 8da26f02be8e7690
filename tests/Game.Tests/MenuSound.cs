// The settings panel's music and sound switches as the scene holds them: each slides between its off
// and on places, and the sound switch plays its own click.
using UnityEngine;

public partial class MainMenu
{
    /// <summary>Puts the music and sound switches on the settings panel (after StandSettings, before its Start).</summary>
    public MainMenu StandSoundSwitches()
    {
        Settings.musicBtn = Switch<MusicVolumeCtr>("MusicSwitch");
        Settings.soundBtn = Switch<SoundVolumeCtr>("SoundSwitch");
        Settings.soundBtn.gameObject.AddComponent<AudioSource>();
        return this;
    }

    T Switch<T>(string name) where T : MusicVolumeCtr
    {
        return Stage.Stand<T>(name, s =>
        {
            s.offPos.localPosition = new Vector3(-40f, 0f, 0f);
            s.onPos.localPosition = new Vector3(40f, 0f, 0f);
        }, Settings.transform);
    }
}
