/*
 * Sets the attached AudioSource volume once at Start from the music volume in the game config
 * profile.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class BGMVolume : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        GetComponent<AudioSource>().volume = GameContext.Instance.GetGameConfigProfiles().musicVolume;
    }
}
