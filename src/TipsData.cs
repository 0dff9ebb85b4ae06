using UnityEngine;

/// <summary>
/// Inspector data holder; the tips array is filled in the editor.
/// </summary>
public class TipsData : MonoBehaviour
{
    public string[] m_allTips;

    // Use this for initialization
    void Start ()
    {
	
	}
    
	// Update is called once per frame
	void Update ()
    {
	
	}
}
