/*
 * Spinning flag pickup: while the local player is valid, each frame turns it. Once the player is
 * within pickRadius on the ground plane, it hides the flag through BombSlotManager and, in
 * multiplayer, sends a pick-up request.
 */
using UnityEngine;

public class ZombieFlag : MonoBehaviour {

    private float rotateAlongY = 0f;
    public float rotateSpeed = 5f;
    public float pickRadius = 3.0f;
	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        // Each enable restarts the spin from 0 degrees.
        this.rotateAlongY = 0f;
    }

	// Update is called once per frame
	void Update () {
        if (LocalPlayer.GetInstance().IsValid())
        {
            Quaternion rotation = Quaternion.Euler(
                new Vector3(0, this.rotateAlongY, 0));
            this.rotateAlongY += this.rotateSpeed;
            transform.rotation = rotation;
            Vector3 dis = LocalPlayer.GetInstance().GetPosition() - transform.position;
            dis.y = 0;
            // Comparing squared lengths skips a square root; radius 3 means a squared distance
            // under 9, with height ignored since dis.y was zeroed.
            if (Vector3.SqrMagnitude(dis) < pickRadius * pickRadius)
            {
				BombSlotManager.sInstance.HideZombieFlag();
				if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
                {
	                PickUpZombieFlagRequest request = new PickUpZombieFlagRequest();
                    GameApp.GetInstance().GetNetworkManager().SendRequest(request);
                }
            }
        }
	}
}
