using UnityEngine;

/// <summary>
/// Holds only references to this sub-scene's spawn points, entry, player start and chest drop
/// position. It has no logic of its own.
/// </summary>
public class SurvivalSubScene : MonoBehaviour
{
    public GameObject[] spawnPoints;
    public GameObject levelEntry;
    public GameObject playerSpawnPoint;
    public GameObject chestDropPosition;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
}
