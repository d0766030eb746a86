using UnityEngine;

/// <summary>
/// Plays the sound effects (clGameDefs sound ids 0 to 58) on a small pool of audio sources, and the
/// music (clGameDefs.cMUSIC_* indices) on a source of its own. Sound off plays no sound, music off
/// no music.
/// </summary>
public class clSoundManager : MonoBehaviour
{
    public const int cSFX_TYPE_POWER_UP = clGameDefs.cSOUND_POWERUP;
    public const int _AUDIO_SOUND_CLICK = clGameDefs.cSOUND_CLICK_TAP;

    /// <summary>
    /// The weapon sounds, equal to the clGameDefs sound ids they play.
    /// </summary>
    public enum eSoundIndex
    {
        ASSAULT_RIFLE_SHOOT = clGameDefs.cSOUND_GUN_FIRE,
        MINIGUN_SHOOT       = clGameDefs.cSOUND_CHAIN_GUN_FIRE,
        RIFLE_SHOOT         = clGameDefs.cSOUND_FAST_RIFLE_FIRE,
        RPG_SHOOT           = clGameDefs.cSOUND_ROCKET_FIRE,
        SG_SHOOT            = clGameDefs.cSOUND_SHOTGUN_FIRE,
        SNIPER_SHOOT        = clGameDefs.cSOUND_BOLT_ACTION_FIRE,
        SMG_SHOOT           = clGameDefs.cSOUND_SMG_FIRE,
    }

    /// <summary>
    /// Sound clips are resources named after their id in two digits ("Sounds/05"); music clips are
    /// named by clGameDefs.cMUSIC_NAME_* ("Music/00_Music_Menu").
    /// </summary>
    private const string cSOUND_PATH = "Sounds/";
    private const string cMUSIC_PATH = "Music/";
    private const int cSOUND_COUNT = 59;
    private const int cSOUND_CHANNELS = 8;

    private AudioClip[] pSounds;
    // Same order as the clGameDefs.cMUSIC_* indices.
    private AudioClip[] pMusics;

    private AudioSource[] pChannels;
    private AudioSource pMusicSource;
    private int pLastChannel;

    private bool pSoundOn = true;
    private bool pMusicOn = true;

    //----------------------------------
    void Awake()
    {
        clGameRefs.pSoundManager = this;

        pSounds = new AudioClip[cSOUND_COUNT];
        for (int ct = 0; ct < cSOUND_COUNT; ct++)
            pSounds[ct] = Resources.Load<AudioClip>(cSOUND_PATH + ct.ToString("00"));

        pMusics = new AudioClip[] { Resources.Load<AudioClip>(cMUSIC_PATH + clGameDefs.cMUSIC_NAME_MENU),
                                    Resources.Load<AudioClip>(cMUSIC_PATH + clGameDefs.cMUSIC_NAME_GAME) };

        pChannels = new AudioSource[cSOUND_CHANNELS];
        for (int ct = 0; ct < cSOUND_CHANNELS; ct++)
            pChannels[ct] = gameObject.AddComponent<AudioSource>();

        pMusicSource = gameObject.AddComponent<AudioSource>();
    }

    //----------------------------------
    /// <summary>
    /// Plays on the next channel that is not holding a looping sound, and returns that channel as
    /// the sound's handle; -1 when sound is off.
    /// </summary>
    private int mPlayOnChannel(int aID, bool aLoop, float aPitch)
    {
        if (!pSoundOn)
            return -1;

        // If every channel loops, the last one tried is taken anyway.
        for (int ct = 0; ct < cSOUND_CHANNELS; ct++)
        {
            pLastChannel = (pLastChannel + 1) % cSOUND_CHANNELS;
            if (!(pChannels[pLastChannel].loop && pChannels[pLastChannel].isPlaying))
                break;
        }

        AudioSource lChannel = pChannels[pLastChannel];
        lChannel.clip = pSounds[aID];
        lChannel.loop = aLoop;
        lChannel.pitch = aPitch;
        lChannel.Play();

        return pLastChannel;
    }

    //----------------------------------
    public void mPlaySound(int aID)
    {
        mPlayOnChannel(aID, false, 1f);
    }

    //----------------------------------
    public void mPlaySound(int aID, bool aLoop, float aPitch)
    {
        mPlayOnChannel(aID, aLoop, aPitch);
    }

    //----------------------------------
    /// <summary>
    /// aHandle receives what mStopSound(aID, aHandle) needs to stop this sound.
    /// </summary>
    public void mPlaySound(int aID, bool aLoop, ref int aHandle)
    {
        aHandle = mPlayOnChannel(aID, aLoop, 1f);
    }

    //----------------------------------
    public void mStopSound()
    {
        for (int ct = 0; ct < cSOUND_CHANNELS; ct++)
            pChannels[ct].Stop();
    }

    //----------------------------------
    /// <summary>
    /// Stops the sound only while its channel still holds it; a channel taken over by another sound
    /// is left alone.
    /// </summary>
    public void mStopSound(int aID, int aHandle)
    {
        if (aHandle != -1 && pChannels[aHandle].clip == pSounds[aID])
            pChannels[aHandle].Stop();
    }

    //----------------------------------
    public void mPlayMusic(int aIndex, bool aLoop, float aDelay)
    {
        if (!pMusicOn)
            return;

        pMusicSource.clip = pMusics[aIndex];
        pMusicSource.loop = aLoop;
        pMusicSource.PlayDelayed(aDelay);
    }

    //----------------------------------
    public void mStopMusic()
    {
        pMusicSource.Stop();
    }

    //----------------------------------
    /// <summary>
    /// aName is the track's clGameDefs.cMUSIC_NAME_*.
    /// </summary>
    public bool mIsMusicPlaying(string aName)
    {
        return pMusicSource.isPlaying && pMusicSource.clip.name == aName;
    }

    //----------------------------------
    public void mPause(bool aPause)
    {
        for (int ct = 0; ct < cSOUND_CHANNELS; ct++)
        {
            if (aPause)
                pChannels[ct].Pause();
            else
                pChannels[ct].UnPause();
        }

        if (aPause)
            pMusicSource.Pause();
        else
            pMusicSource.UnPause();
    }

    //----------------------------------
    /// <summary>
    /// True switches sound over (on to off, off to on). What is already playing is not stopped here.
    /// </summary>
    public void mSetSoundCapabilities(bool aSwitch)
    {
        if (aSwitch)
            pSoundOn = !pSoundOn;
    }

    //----------------------------------
    /// <summary>
    /// True switches music over (on to off, off to on). The music playing is not stopped here.
    /// </summary>
    public void mSetMusicCapabilities(bool aSwitch)
    {
        if (aSwitch)
            pMusicOn = !pMusicOn;
    }

    //----------------------------------
    public bool mGetSoundCapabilities()
    {
        return pSoundOn;
    }

    //----------------------------------
    public bool mGetMusicCapabilities()
    {
        return pMusicOn;
    }
}
