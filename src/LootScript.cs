/*
 * Base behaviour for a pooled pickup: init launches it upward with a random sideways push, and
 * Update applies gravity until it lands, then blinks it and returns it to the pool on timeout.
 * Contact by the player or an assistant after landing calls Do, which subclasses override to apply
 * their reward before calling the base that deallocates.
 */
using UnityEngine;
using System;

public class LootScript : MonoBehaviour
{
    //Possibly movement including velocity



	//-2012.10.10 .add variables
	protected float lastTime; //消失时间计数器
	protected MedicineInGame medicinaLoot;
	public LootType lootType;
	private float blinkTime = 0f;
    /// <summary>
    /// Set in init and Stop; subclasses may overwrite x and z.
    /// </summary>
    protected Vector3 Velocity = new Vector3(0f, 0f, 0f);
	public float beginUpSpeed = 10f;
	protected bool canPickUp = false;
	protected bool hasStoped = false;

	//-2012.10.14.add variables
	public float StopPositionY = 0.3f;
	public float ToBlinkTime = 10f;
	public float DisappearTime = 15f;
	public float BlinkInterval = 0.5f;
	public bool AutoDisapper = true;
	private float baseY = 0;
    private Renderer[] mRenders;


    /** 
    *  update from script automaticly
    */
    protected virtual void Update() {
        Fall();

		// With ToBlinkTime 10, DisappearTime 15 and BlinkInterval 0.5, renderers flip about ten
		// times between 10 and 15 seconds after init.
		if (Time.time - lastTime > ToBlinkTime &&Time.time-blinkTime>BlinkInterval) {
			blinkTime = Time.time;
            foreach (Renderer renderBehavior in mRenders) {
                renderBehavior.enabled = !renderBehavior.enabled;
            }
		}
		//-2012.10.10 .add remove the object if time out
		if (AutoDisapper && (Time.time - lastTime > DisappearTime))
		{
			ObjectPool.sGetInstance().Deallocate(gameObject);
		}
    }

    /** 
    *  start from the script automaticly
    */
    void Start() {
		lastTime = Time.time;
    }

    // 设置loot的初始状态
	public virtual void init(Vector3 pos, float X, int size = 10) {
        this.hasStoped = false;
        // Restarts the blink and disappear clocks each time the object is reused.
        lastTime = Time.time;

		//-2012.10.10 .add beginUpSpeed
		this.Velocity.y = beginUpSpeed;

		// Sideways speed is uniform within half of size either way, e.g. size 10 gives ±5 on x and
		// z.
		Velocity.x = (UnityEngine.Random.value - 0.5f) * size;
		Velocity.z = (UnityEngine.Random.value - 0.5f) * size;

		this.gameObject.transform.position = pos + new Vector3(0, 0.5f, 0);

		//-2012.10.10 .add
		this.baseY = pos.y;

        medicinaLoot = LocalPlayer.GetInstance().mMedicinal;

		// 刷新之后，闪烁要停止
        mRenders = this.gameObject.GetComponentsInChildren<Renderer>(true);
		if ( mRenders != null ) {
            foreach (Renderer renderBehavior in mRenders) {
                renderBehavior.enabled = true;
            }
		}
    }

    /** 
    * Stop computing the velocity and one statement
    */
	public virtual void Stop() {
		// 在地面，停止运动
		this.Velocity = Vector3.zero;
		this.hasStoped = true;
	}

    void OnTriggerStay(Collider c)
    {
        if ( c.collider.gameObject.tag == "Player" ||
			c.collider.gameObject.layer == PhysicsLayer.ASSISTANT
			)
        {
            // OnTriggerStay keeps firing while overlapping, so a pickup that lands inside the
            // player is still collected once hasStoped turns true.
            if (hasStoped)
            {
				Do();//-2012.10.10 byd本来就是用onTriggerEnter,为什么掉落物会被多次pick up的?为了区分所以用OnTriggerStay
            }
        }

    }



	protected virtual void Do() {
		ObjectPool.sGetInstance().Deallocate(this.gameObject);
    }


#region 坠落
    protected void Fall() {
		//坠落
		if (!this.hasStoped) {
			// Gravity is four times 9.8, i.e. 39.2 units per second squared, so the default upward
			// speed of 10 peaks after about a quarter second.
			Velocity.y -= 9.8f * Time.deltaTime * 4f;
			this.transform.position += Velocity * Time.deltaTime;
			// The falling check keeps it from stopping while still rising, e.g. if StopPositionY
			// exceeds the 0.5 spawn offset.
			if (this.transform.position.y < GetStopY() && Velocity.y < 0) {
				this.Stop();
			}
		}
	}

	private float GetStopY() {
		return this.StopPositionY+this.baseY;
	}
	#endregion



};
