/*
 * Sets the loading music volume from the Music setting: 0 mutes, and 1 or missing plays at full
 * volume.
 */
using UnityEngine;

public class LoadingSoundCtr : MonoBehaviour
{
    AudioSource audioSource;

    private void Awake()
    {
        audioSource = GetComponent<AudioSource>();
    }

    void Start()
    {
        audioSource.volume = PlayerPrefs.GetInt("Music", 1);
    }

    void Update()
    {
    }
}
