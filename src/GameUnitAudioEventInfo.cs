using System.Collections.Generic;

/// <summary>
/// The animation sound events of one creature type, as listed on AudioAnimEventBehaviour.
/// </summary>
[System.Serializable]
public class GameUnitAudioEventInfo
{
    public ECreatureType CreatureType;
    public List<AudioAnimEvent> AudioEvents = new List<AudioAnimEvent>();
}
