/*
 * Drives a super-attack button. Update eases a shown fill toward the progress given to
 * SetProgress, and the fill level picks which of three overlay images shows. Below full the button
 * is inactive and at full it is ready. A press while ready or active shows the active image and
 * starts super mode in the game manager. Start picks the fire or arcane sprite set from the
 * profile's current bullet.
 */
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GuoZaiButtonCtrl : MonoBehaviour , IPointerDownHandler
{
    public Sprite fireNormal;
    public Sprite fireFull;
    public Sprite fireActive;
    public Sprite arcaneNormal;
    public Sprite arcaneFull;
    public Sprite arcaneActive;
    public Image normal;
    public Image full;
    public Image active;

    public Image progress;
    public float realProgress = 0;
    public float animProgress = 0;

    GuoZaiState state = GuoZaiState.ready;
    public float animSpeed = 0.05f;
    // Use this for initialization
    void Start ()
    {
        realProgress = 0;
        animProgress = 0;

	    // Values other than 0 or 1 keep whatever sprites the images already have.
	    if ( GameContext.Instance.GetUserProfiles().curBullet == 0 )
	    {
	        SwitchArcane();
	    }
	    else if ( GameContext.Instance.GetUserProfiles().curBullet == 1 )
	    {
	        SwitchFire();
	    }
	}
	
	// Update is called once per frame
	void Update () {

        // The shown fill only rises, by animSpeed each frame, and any overshoot is clamped: from 0
        // to 0.3 at 0.05 it takes 6 frames. A lower realProgress is not followed until
        // clearPorgress resets both values.
        if (animProgress < realProgress)
        {
            animProgress += animSpeed;
            if (animProgress > realProgress)
            {
                animProgress = realProgress;
            }
        }
        progress.fillAmount = animProgress;

        // Every frame below full forces the inactive look, so the active state ends only once the
        // fill drops. At full, active is kept rather than set back to ready.
        if (progress.fillAmount < 1)
        {
            SwitchNormalState();
        }
        else
        {
            if (state != GuoZaiState.active)
            {
                SwitchFullState();
            }
        }
	}

    enum GuoZaiState
    {
        deactive,
        ready,
        active,
    }

    void SwitchNormalState()
    {
        state = GuoZaiState.deactive;
        normal.enabled = true;
        progress.enabled = true;
        full.enabled = false;
        active.enabled = false;
    }

    void SwitchFullState()
    {
        state = GuoZaiState.ready;
        normal.enabled = false;
        progress.enabled = true;
        full.enabled = true;
        active.enabled = false;
    }

    void SwitchActiveState()
    {
        state = GuoZaiState.active;
        normal.enabled = false;
        full.enabled = false;
        progress.enabled = true;
        active.enabled = true;
    }

    public void SwitchFire()
    {
        normal.sprite = fireNormal;
        full.sprite = fireFull;
        active.sprite = fireActive;
    }

    public void SwitchArcane()
    {
        normal.sprite = arcaneNormal;
        full.sprite = arcaneFull;
        active.sprite = arcaneActive;
    }

    public void SetProgress(float value)
    {
        realProgress = value;
    }

    public void clearPorgress()
    {
        realProgress = 0;
        animProgress = 0;
        progress.fillAmount = 0;
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (state == GuoZaiState.ready || state == GuoZaiState.active)
        {
            SwitchActiveState();
            TestGameManager.instance.switchToSuperMode();
        }
        else
        {
        }
    }
}
