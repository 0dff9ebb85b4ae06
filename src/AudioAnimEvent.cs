using System.Collections.Generic;

/// <summary>
/// The sounds of one animation: Sounds[i] plays when the animation passes EventsTime[i].
/// </summary>
[System.Serializable]
public class AudioAnimEvent
{
    public int AnimType;
    public List<float> EventsTime = new List<float>();
    public List<ESoundName> Sounds = new List<ESoundName>();
}
