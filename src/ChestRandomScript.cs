using UnityEngine;

public class ChestRandomScript : MonoBehaviour
{
    public GameObject poor;
    public GameObject rich;
    public float richRate;

    // Use this for initialization
    void Start ()
    {
        // Random.value lies in [0, 1], so richRate 0.25 picks rich about a quarter of the time; 0
        // always gives poor and 1 almost always rich.
        if(Random.value < richRate)
        {
            rich.SetActive(true);
            poor.SetActive(false);
        }
        else
        {
            rich.SetActive(false);
            poor.SetActive(true);
        }

    }
    
    // Update is called once per frame
    void Update () 
    {

    }
}
