/*
 * Turns the serialized per-creature and online-player sound cue lists into static lookups keyed by
 * creature type, then animation type, each holding sound and time pairs. Init must run before
 * GetAudioEvent or sOnlinePlayerAudioEvent return data. The Add and Remove methods edit only the
 * serialized AudioEvents lists, not the static tables.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class AudioAnimEventBehaviour : MonoBehaviour
{
    public List<GameUnitAudioEventInfo> AudioEvents;
    public List<AudioAnimEvent> OnlinePlayerAudioEvent;
    /// <summary>
    /// Shared by all instances and never cleared, so running Init again over a creature type
    /// already loaded makes Dictionary.Add throw.
    /// </summary>
    private static Dictionary<ECreatureType, Dictionary<int, List<SoundTime>>> mAllAudioEvents = new Dictionary<ECreatureType, Dictionary<int, List<SoundTime>>>();

    public static Dictionary<int, List<SoundTime>> sOnlinePlayerAudioEvent = new Dictionary<int, List<SoundTime>>();
    public void Init()
    {
        foreach (var info in AudioEvents)
        {
            Dictionary<int, List<SoundTime>> infos = new Dictionary<int, List<SoundTime>>();
            foreach (var audio in info.AudioEvents)
            {
                List<SoundTime> list = new List<SoundTime>();
                // Pairs Sounds[i] with EventsTime[i] by index, so Sounds needs at least as many
                // entries as EventsTime; times [0.2, 0.5] with sounds [A, B] give (A, 0.2) and (B,
                // 0.5).
                for (int i = 0; i < audio.EventsTime.Count; i++)
                {
                    SoundTime obj;
                    obj.sound = audio.Sounds[i];
                    obj.time = audio.EventsTime[i];
                    list.Add(obj);
                }
                // A repeated AnimType within one creature makes Add throw.
                infos.Add(audio.AnimType, list);
            }
            mAllAudioEvents.Add(info.CreatureType, infos);
        }
        foreach (var audioAnimEvent in OnlinePlayerAudioEvent)
        {
            List<SoundTime> list = new List<SoundTime>();
            for (int i = 0; i < audioAnimEvent.EventsTime.Count; i++)
            {
                SoundTime obj;
                obj.sound = audioAnimEvent.Sounds[i];
                obj.time = audioAnimEvent.EventsTime[i];
                list.Add(obj);
            }
            sOnlinePlayerAudioEvent.Add(audioAnimEvent.AnimType, list);
        }
    }

    public static Dictionary<int, List<SoundTime>> GetAudioEvent(ECreatureType type)
    {
        if (mAllAudioEvents.ContainsKey(type))
        {
            return mAllAudioEvents[type];
        }
        // Callers get null, not an empty table, for a creature type Init never loaded.
        return null;
    }

	
    public void Add(ECreatureType type, int animType, float time, ESoundName sound)
    {
        foreach (var info in AudioEvents)
        {
            if (info.CreatureType == type)
            {
                foreach (var audio in info.AudioEvents)
                {
                    if (audio.AnimType == animType)
                    {
                        // An existing entry for this animation ends the whole method, so nothing
                        // is added and later entries for the same creature type are not checked.
                        return;
                    }
                }
                AudioAnimEvent audioEvent = new AudioAnimEvent();
                audioEvent.AnimType = animType;
                audioEvent.EventsTime = new List<float>();
                audioEvent.Sounds = new List<ESoundName>();
                audioEvent.EventsTime.Add(time);
                audioEvent.Sounds.Add(sound);
                info.AudioEvents.Add(audioEvent);
            }
        }
    }

    public void Add(ECreatureType type, int animType)
    {
        foreach (var info in AudioEvents)
        {
            if (info.CreatureType == type)
            {
                foreach (var audio in info.AudioEvents)
                {
                    if (audio.AnimType == animType)
                    {
                        // Appending to both lists keeps them the same length, which Init's index
                        // pairing relies on.
                        audio.EventsTime.Add(0.1f);
                        audio.Sounds.Add(ESoundName.music_battle);
                    }
                }
            }
        }
    }

    public void Remove(ECreatureType type, int index)
    {
        foreach (var info in AudioEvents)
        {
            if (info.CreatureType == type)
            {
                // An index outside that creature's event list throws ArgumentOutOfRangeException.
                info.AudioEvents.RemoveAt(index);
            }
        }
    }
	
}
