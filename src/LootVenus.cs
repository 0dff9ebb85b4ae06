/*
 * Venus pickup for catch-flag mode: it falls and spins but never blinks or expires, and touching
 * it only sends a network pick request carrying its uid. It stays in the scene until
 * LootManager.Pickup is called with that uid.
 */
using UnityEngine;


public class LootVenus : LootScript {

    protected int ownerId;		//拥有着
	protected int uid;			//拥有道具在整个项目道具ID
    protected int amount;		//HP or MP
    protected float mComeoutTime;

    public float m_DelayPickInterval = 0.5f;
    public float m_RotateSpeed = 5.0f;
	private float rotateAngleY;

    public void Set( int ownerId, int uid, int amount, Vector2 velocity )
    {
        this.ownerId = ownerId;
        this.uid = uid;
        this.amount = amount;
        // The 2D velocity's y fills the world z axis, replacing the spread init gave.
        Velocity.x = velocity.x;
        Velocity.z = velocity.y;
        this.hasStoped = false;
        this.mComeoutTime = Time.time;
		rotateAngleY = 0f;
    }

    protected override void Update()
    {
        Fall();
		Quaternion rotation = Quaternion.Euler(
			new Vector3(0, rotateAngleY, 0));
		transform.rotation = rotation;
		// The angle grows by m_RotateSpeed degrees each frame, so spin speed follows the frame
		// rate.
		rotateAngleY += m_RotateSpeed;
    }

	/** 
    * It is called when the player get venus
    */
   protected override void  Do()
    {
       
    }

    /// <summary>
    /// Fires once per entry, and only a landed Venus reacts.
    /// </summary>
    private void OnTriggerEnter(Collider c)
    {
		if (c.collider.gameObject.tag == "Player" && hasStoped) {
			PickByLocalPlayer();
		}
    }

    public int GetUid()
    {
        return uid;
    }

    //拾取始于本地
    private void PickByLocalPlayer()
    {
        if (GameApp.GetInstance().GetGameMode().IsCatchFlagMode())
        {
            // Venus the local player dropped itself waits until m_DelayPickInterval seconds
            // have passed since Set.
            if (ownerId != LocalPlayer.GetInstance().GetUserID() ||
                 Time.time - mComeoutTime > m_DelayPickInterval)
            {
                PickVenusRequest request = new PickVenusRequest(uid);
                GameApp.GetInstance().GetNetworkManager().SendRequest(request);
            }
         }
     }

}
