/*
 * Latches when a Player-tagged collider enters this trigger while CanBeTouched is set; check
 * reports the latch and disTouched clears it.
 */
using UnityEngine;

public class ESpawnTriggerGetIn : MonoBehaviour {

    public bool CanBeTouched;
    bool touched;

    void OnTriggerEnter(Collider other)
    {
       
        if (CanBeTouched)
        {
            if (other.gameObject.tag == "Player")
            {
                touched = true;
            }
        }
    }

    public bool check()
    {
        return touched;
    }

    public void disTouched()
    {
        touched = false;
    }
}
