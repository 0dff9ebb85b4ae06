/// <summary>
/// The names given to newly made assistants (GameWorld.CreateSerializedAssistant).
/// </summary>
[System.Serializable]
public class CharacterNameTable
{
    public string[] m_Names;
}
