using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Music and sound requests of the game. The engine stand-in has no audio output, so nothing is
/// heard; what the game asks back is kept: the looping sounds per object and the sound mute.
/// </summary>
public class AudioManager : MonoBehaviour
{
    private static AudioManager sInstance;

    public bool IsSoundMute;

    // Looping sounds by the object they are attached to (null for none).
    protected List<KeyValuePair<ESoundName, GameObject>> mLoops = new List<KeyValuePair<ESoundName, GameObject>>();

    public static AudioManager GetInstance()
    {
        return sInstance;
    }

    void Awake()
    {
        sInstance = this;
    }

    public void PlayMusic(ESoundName name, bool loop)
    {
    }

    public void PlayBattleMusic()
    {
        PlayMusic(ESoundName.music_battle, true);
    }

    public void PlaySound(ESoundName name)
    {
        PlaySound(name, null, Vector3.zero, AudioRolloffMode.Linear, 0f, false, -1f, 1f);
    }

    public void PlaySoundAt(ESoundName name, Vector3 position)
    {
        PlaySound(name, null, position, AudioRolloffMode.Linear, 0f, false, -1f, 1f);
    }

    public void PlaySoundAt(ESoundName name, GameObject owner, Vector3 position, AudioRolloffMode rolloff, float maxDistance)
    {
        PlaySound(name, owner, position, rolloff, maxDistance, false, -1f, 1f);
    }

    // A single sound is not started again while the same one plays on the object.
    public void PlaySoundSingleAt(ESoundName name, GameObject owner, Vector3 position, AudioRolloffMode rolloff, float maxDistance)
    {
        if (!IsLooping(name, owner))
        {
            PlaySound(name, owner, position, rolloff, maxDistance, false, -1f, 1f);
        }
    }

    public void PlaySoundSingleLoopAt(ESoundName name, GameObject owner, Vector3 position, AudioRolloffMode rolloff, float maxDistance)
    {
        if (!IsLooping(name, owner))
        {
            PlaySound(name, owner, position, rolloff, maxDistance, true, -1f, 1f);
        }
    }

    public void PlaySound(ESoundName name, GameObject owner, Vector3 position, AudioRolloffMode rolloff, float maxDistance, bool loop, float lifeTime, float volume)
    {
        if (IsSoundMute)
        {
            return;
        }
        if (loop)
        {
            mLoops.Add(new KeyValuePair<ESoundName, GameObject>(name, owner));
        }
    }

    public void StopSound(ESoundName name, GameObject owner)
    {
        mLoops.RemoveAll(l => l.Key == name && l.Value == owner);
    }

    protected bool IsLooping(ESoundName name, GameObject owner)
    {
        return mLoops.Exists(l => l.Key == name && l.Value == owner);
    }

    public void SetMusicMute(bool mute)
    {
    }

    public void SetSoundMute(bool mute)
    {
        IsSoundMute = mute;
        if (mute)
        {
            mLoops.Clear();
        }
    }

    public void OnPause(bool pause)
    {
    }
}
