/*
 * Handles option-menu controls. One toggle drives the animator's "isOn" flag. Music on/off and
 * music volume act on the main camera's AudioSource, and both volumes are written to the game
 * config profile; the sound volume also sets every sound source. The restart and back handlers load scenes by build index 3 and 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OptionDropDownBtnList : MonoBehaviour
{
    public Animator animator;

    public void OnToggleValueChanged(bool isOn)
    {
        animator.SetBool("isOn", isOn);
    }

    public void ChangeMusic(bool isOn)
    {
        Camera.main.GetComponent<AudioSource>().enabled = isOn;
    }

    public void ChangeSound(bool isOn)
    {
        SoundManager.instance.SoundOn = isOn;
    }

    public void SetMusicVolume(float volume)
    {
        Camera.main.GetComponent<AudioSource>().volume = volume;
        GameContext.Instance.GetGameConfigProfiles().musicVolume = volume;
    }

    public void SetSoundVolume(float volume)
    {
        GameContext.Instance.SetSoundVolume(volume);
    }

    public void restartGame()
    {
        SceneManager.LoadScene(3);
    }

    public void backToWorldScene()
    {
        SceneManager.LoadScene(1);
    }
}
