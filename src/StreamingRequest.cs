using UnityEngine;

// A request queued in StreamingManager: the name of the bundle to load, and what to do with the
// object made from it.
public class StreamingRequest
{
    public string name;

    public virtual void OnLoad(GameObject obj)
    {
    }
}
