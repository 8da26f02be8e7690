/*
 * A singleton that plays sound effects at world positions from a pool of MAX_AUDIO_SOUCE
 * AudioSources (16 unless set in the Inspector). The pool is used round-robin, so once it is full
 * the oldest playing source is cut off and reused. Music volume is set on the main camera's
 * AudioSource instead. The named Play methods only choose a clip and a position and then go
 * through PlayAt.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public static SoundManager instance;
    public AudioClip shieldHit;
    public AudioClip cancelBullet;
    public AudioClip fire;
    public AudioClip bombBlast;
    public AudioClip fleshHit;
    public AudioClip lightHit;
    public AudioClip HeavyHit;
    public AudioClip hitBlocked;
    public AudioClip shootWall;
    public AudioClip crashWall;
    public AudioClip bossHitWall;
    public AudioClip healWall;
    public AudioClip sheepCrashWall;
    public AudioClip destroyWall;
    public AudioClip battleUpgradeConfirm;
    public AudioClip hpRecover;
    public AudioClip revive;
    AudioSource[] audioSources;
    int curIndex;
    public int MAX_AUDIO_SOUCE=16;
    public AudioClip sheepDie;
    public AudioClip mobsLaugh;
    public AudioClip clickGZSpellReady;
    public AudioClip clickGZSpellNotReady;
    public AudioClip normalWalk;
    private bool musicOn = true;
    private bool soundOn = true;
    /// <summary>
    /// Enables or disables the camera's music source; the property has no getter.
    /// </summary>
    public bool MusicOn {
        set { musicOn = value;
            Camera.main.GetComponent<AudioSource>().enabled = musicOn;
        }
    }
    /// <summary>
    /// While this is false, both PlayAt overloads return without playing.
    /// </summary>
    public bool SoundOn {
        set { soundOn = value; }
    }
    /// <summary>
    /// Only the first instance registers itself and builds the pool; each source gets its own new
    /// GameObject.
    /// </summary>
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
            audioSources = new AudioSource[MAX_AUDIO_SOUCE];
            for (int x = 0; x < audioSources.Length; x++)
            {
                var gameObject = new GameObject("audiosource" + x);
                audioSources[x] = gameObject.AddComponent<AudioSource>();
            }
            curIndex = 0;
        }
    }
    // Use this for initialization
    void Start () {
        SetMusic(GameContext.Instance.GetGameConfigProfiles().musicVolume);
        SetSound(GameContext.Instance.GetGameConfigProfiles().soundVolume);
    }
    /// <summary>
    /// Clamped to [0, 1]: 1.4 becomes 1 and -0.2 becomes 0.
    /// </summary>
    public void SetMusic(float v)
    {
        if (v < 0) v = 0;
        if (v > 1) v = 1;
        Camera.main.GetComponent<AudioSource>().volume = v;
    }
    /// <summary>
    /// The clamped volume is copied to every pooled source.
    /// </summary>
    public void SetSound(float v)
    {
        if (v < 0) v = 0;
        if (v > 1) v = 1;
        for (int i = 0; i < audioSources.Length; ++i)
        {
            audioSources[i].volume = v;
        }
    }
    /// <summary>
    /// The index moves forward before use, so the first call uses slot 1, and with 16 sources slot
    /// 15 wraps to 0. The pitch is set right after Play, between 0.8 and 1.2 for an offset of 0.2.
    /// </summary>
    public void PlayAt(Vector3 pos,AudioClip clip)
    {
        if (soundOn == false) return;
        curIndex++;
        if (curIndex >= audioSources.Length) curIndex = 0;
        AudioSource source = audioSources[curIndex];
        source.transform.position = pos;
        source.clip = clip;
        source.Play();
        source.pitch = GetRandomPitch(0.2f);
    }
    /// <summary>
    /// Resets the pitch to 1 whatever notChangeTune holds, so a random pitch left on the reused
    /// source does not carry over.
    /// </summary>
    public void PlayAt(Vector3 pos, AudioClip clip,bool notChangeTune)
    {
        if (soundOn == false) return;
        curIndex++;
        if (curIndex >= audioSources.Length) curIndex = 0;
        AudioSource source = audioSources[curIndex];
        source.pitch = 1;
        source.transform.position = pos;
        source.clip = clip;
        source.Play();
    }
    public void PlayShootAt(Vector3 pos)
    {
        PlayAt(pos,fire);
    }

    public void playBombBlast(Vector3 pos)
    {
        PlayAt(pos,bombBlast);
    }

    internal void PlayBlock(ShieldUnit shieldUnit)
    {
        PlayAt(shieldUnit.transform.position, hitBlocked);
    }

    /// <summary>
    /// Picks the clip by armor type; unmatched types fall back to the flesh clip.
    /// </summary>
    public void PlayHit(BaseUnit unit)
    {
        AudioClip clip;
        switch (unit.armorType)
        {
            case BaseUnit.ArmorType.fleash:
                clip = fleshHit;break;
            case BaseUnit.ArmorType.light:
                clip = lightHit;break;
            case BaseUnit.ArmorType.heavy:
                clip = HeavyHit; break;
            default:
                clip = fleshHit;break;
        }
        PlayAt(unit.transform.position, clip);
    }
    public void PlayCrtHit(BaseUnit unit)
    {
        PlayAt(unit.transform.position, lightHit);
    }

    public void PlaySheepDieAt(Vector3 pos)
    {
        PlayAt(pos, sheepDie);
    }

    public void PlayMobLaughAt(Vector3 pos) {
        PlayAt(pos, mobsLaugh);
    }

    public void PlayShootWall(Transform tran)
    {
        PlayAt(tran.transform.position,shootWall);
    }
    public void PlayCrashWall(Transform tran)
    {
        PlayAt(tran.transform.position, crashWall);
    }
    public void PlaySheepCrashWall(Transform tran)
    {
        PlayAt(tran.transform.position, sheepCrashWall);
    }
    /// <summary>
    /// Random.Range with floats includes both ends, so an offset of 0.2 gives 0.8 to 1.2.
    /// </summary>
    public float GetRandomPitch(float maxPitchOffset)
    {
        return 1 + Random.Range(-maxPitchOffset, maxPitchOffset);
    }
    public void PlayNormalMove(Transform tran)
    {
        PlayAt(tran.position, normalWalk);
    }
    public void PlayBattleUpgrade()
    {
        // The 0.1 s delay goes through Invoke by name, so WrapDeley must keep its name.
        Invoke("WrapDeley", 0.1f);
    }
    private void WrapDeley()
    {
        PlayAt(HeroController.instance.transform.position, battleUpgradeConfirm);
    }
    /// <summary>
    /// Sounds played at the hero's position require HeroController.instance to be set.
    /// </summary>
    public void PlayHpSound()
    {
        PlayAt(HeroController.instance.transform.position, hpRecover);
    }

    public void PlayReviveSound() {
        PlayAt(HeroController.instance.transform.position, revive);
    }
    public void PlayClickReady()
    {
        PlayAt(HeroController.instance.transform.position, clickGZSpellReady);
    }
    public void PlayClickNotReady()
    {
        PlayAt(HeroController.instance.transform.position, clickGZSpellNotReady);
    }

    public void PlayCancelBullet()
    {
        PlayAt(HeroController.instance.transform.position, cancelBullet);
    }

   
    internal void PlayShieldHit(BaseUnit baseUnit)
    {
        PlayAt(baseUnit.transform.position,shieldHit);
    }
}
