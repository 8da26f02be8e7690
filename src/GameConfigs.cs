using System;

/// <summary>
/// The saved settings. Volumes go from 0 (off) to 1 (full), as AudioSource.volume.
/// Saved as JSON by PlayerPrefsExtend under GameContext.GAME_CONFIG.
/// </summary>
[Serializable]
public class GameConfigs
{
    public float musicVolume = 1f;
    public float soundVolume = 1f;
}
