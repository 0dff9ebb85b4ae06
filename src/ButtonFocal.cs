using UnityEngine;

/// <summary>
/// Press shows Target, hover hides it.
/// </summary>
public class ButtonFocal : MonoBehaviour
{
    public GameObject Target;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnPress()
    {
        Target.SetActive(true);
    }

    void OnHover()
    {
        Target.SetActive(false);
    }

}
