using UnityEngine;

public class ProgramsRunAtStartScript : MonoBehaviour
{
    /// <summary>
    /// Public, so Unity serializes it and shows it in the Inspector.
    /// </summary>
    public bool tokenSent;

    public ProgramsRunAtStartScript()
    {
    }

    // Use this for initialization
    void Start()
    {
        if (GameApp.GetInstance().LogoFirstPop)
        {
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
