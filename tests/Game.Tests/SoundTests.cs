// Music and sound: the settings' switches slide on or off, store Music/Sound (1 or -1) and set the
// camera's music and the sound sources; the battle's pause switches and options do the same, and
// the choice holds across scenes and restarts.
using System.Linq;
using UnityEngine;
using Xunit;

public class SoundTests : GameTest
{
    /// <summary>
    /// The first step lets the switches read the stored choice; the tap and the second step show
    /// the settings panel.
    /// </summary>
    static MainMenu OpenSettings(System.Func<GameContext> boot)
    {
        MainMenu menu = MainMenu.Open(boot).StandSettings().StandSoundSwitches();
        EngineHost.Step();
        menu.Side.Setting.onClick.Invoke();
        EngineHost.Step();
        return menu;
    }

    /// <summary>
    /// The main camera's AudioSource plays the music.
    /// </summary>
    static AudioSource Music { get { return Camera.main.GetComponent<AudioSource>(); } }

    /// <summary>
    /// Sounds returns the distinct volumes of the sources with that name. A single-element result
    /// means every such source shares one volume.
    /// </summary>
    static float[] Sounds(string name)
    {
        return Object.FindObjectsOfType<AudioSource>().Where(s => s.name == name).Select(s => s.volume).Distinct().ToArray();
    }

    /// <summary>
    /// A switch counts as on with its knob at onPos and fill 0, and as off at offPos with fill 1.
    /// </summary>
    static void AssertAt(MusicVolumeCtr button, bool on)
    {
        Assert.Equal((on ? button.onPos : button.offPos).localPosition, button.transform.localPosition);
        Assert.Equal(on ? 0f : 1f, button.fill.fillAmount);
    }

    [Fact]
    public void SwitchesTurnMusicAndSoundOffAndTheChoiceHoldsInBattleAndAfterARestart()
    {
        MainMenu menu = OpenSettings(Boot);
        AssertAt(menu.Settings.musicBtn, true);
        menu.Settings.musicBtn.button.onClick.Invoke();
        menu.Settings.soundBtn.button.onClick.Invoke();
        EngineHost.Run(0.5f);
        AssertAt(menu.Settings.musicBtn, false);
        AssertAt(menu.Settings.soundBtn, false);
        // Off is stored as -1 for each key; turning music back on later stores 1.
        Assert.Equal(new[] { -1, -1 }, new[] { PlayerPrefs.GetInt("Music"), PlayerPrefs.GetInt("Sound") });
        Assert.Equal(0f, Music.volume);
        Assert.Equal(new[] { 0f }, Sounds("audioSource"));

        // In battle, music off shows as a disabled camera source, while battle sources named
        // "audiosource0" take the stored sound volume of 0.
        Battle battle = Battle.Open(() => GameContext.Instance, 2);
        battle.Begin();
        Assert.False(Music.enabled);
        Assert.Equal(new[] { 0f }, Sounds("audiosource0"));
        Assert.True(battle.Pause.music_Sound.musicoff.activeSelf);
        Assert.True(battle.Pause.music_Sound.soundoff.activeSelf);
        // Tapping music-off in the pause menu enables the music at volume 1 and stores 1; sound
        // stays off.
        battle.Pause.music_Sound.buttonMusicOff.onClick.Invoke();
        Assert.True(Music.enabled);
        Assert.Equal(1f, Music.volume);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));

        // After a restart the settings read the stored keys: music on, sound still off.
        menu = OpenSettings(Restart);
        AssertAt(menu.Settings.musicBtn, true);
        AssertAt(menu.Settings.soundBtn, false);
        Assert.Equal(1f, Music.volume);
        Assert.Equal(new[] { 0f }, Sounds("audioSource"));
        Assert.Empty(Exceptions);
    }

    [Theory]
    [InlineData(1, true)]
    [InlineData(-1, false)]
    [InlineData(0, true)] // nothing stored
    public void TheStoredSwitchSetsEachSceneOnOrOff(int stored, bool on)
    {
        // A stored value of 0 leaves both keys unset, and that row expects both switches on at
        // volume 1.
        if (stored != 0)
        {
            PlayerPrefs.SetInt("Music", stored);
            PlayerPrefs.SetInt("Sound", stored);
        }
        float volume = on ? 1f : 0f;
        PlayerPrefs.SetInt("WatchedPlot", 1);
        PlayerPrefs.SetInt("Tutorial1", 1);
        Boot();
        // The loading music gets its AudioSource before it wakes; after one step its volume
        // matches the stored choice.
        AudioSource loading = Stage.Stand<LoadingSoundCtr>("LoadingMusic", l => l.gameObject.AddComponent<AudioSource>()).GetComponent<AudioSource>();
        EngineHost.Step();
        Assert.Equal(volume, loading.volume);

        MainMenu menu = OpenSettings(() => GameContext.Instance);
        AssertAt(menu.Settings.musicBtn, on);
        AssertAt(menu.Settings.soundBtn, on);
        Assert.Equal(volume, Music.volume);
        Assert.Equal(new[] { volume }, Sounds("audioSource"));

        Battle battle = Battle.Open(() => GameContext.Instance, 2);
        Assert.Equal(on, Music.enabled);
        Assert.Equal(new[] { volume }, Sounds("audiosource0"));
        Assert.Equal(on, battle.Pause.music_Sound.musicOn.activeSelf);
        Assert.Equal(on, battle.Pause.music_Sound.soundOn.activeSelf);
        Assert.Empty(Exceptions);
    }

    [Fact]
    public void TheBattleOptionsSetTheMusicAndEverySoundButTheIgnoredOnes()
    {
        Battle.Open(Boot, 2).Begin();
        AudioSource ignored = Stage.Make<AudioSource>("Voice");
        // The source with IgnoreSoundCtr keeps volume 1, while SetSoundVolume(0) silences the
        // battle sources and the spell button's own source.
        ignored.gameObject.AddComponent<IgnoreSoundCtr>();
        OptionDropDownBtnList options = Stage.Stand<OptionDropDownBtnList>("Options");
        options.SetSoundVolume(0f);
        Assert.Equal(new[] { 0f }, Sounds("audiosource0"));
        Assert.Equal(0f, Object.FindObjectOfType<SkillButtonPointerDownTrigger>().GetComponent<AudioSource>().volume);
        Assert.Equal(1f, ignored.volume);
        // ChangeMusic(false) disables the camera's music source rather than lowering it.
        options.ChangeMusic(false);
        Assert.False(Music.enabled);
        Assert.Empty(Exceptions);
    }
}
