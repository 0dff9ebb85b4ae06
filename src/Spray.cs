/*
 * Grows a box collider forward from its owner as a spray hitbox, following the owner's facing at a
 * limited turn rate. Awake captures the initial size and center, and Active resets to them. Each
 * Update lengthens the box and repositions it, then returns the object to the pool once the grow
 * and hold durations have passed.
 */
using UnityEngine;
public class Spray : MonoBehaviour {
    public float m_IncreaseDuration;
    public float m_KeepMaxDuration;
    public float m_DamagePercent;
    public float m_MaxLength;
    public float m_AngleSpeed;
    private GameUnit mOwner;
    private float mActiveTime = 0;
    private bool mIsActive = false;
    private Vector3 mInitSize;
    private Vector3 mInitCenter;
    private Vector3 mStartDirection; 
    private BoxCollider mBoxCollider;
	
    void Awake()
    {
        mBoxCollider = collider as BoxCollider;
        mInitSize = mBoxCollider.size;
        mInitCenter = mBoxCollider.center;
    }
    	
	void Start ()
    {
    }
	
	void Update ()
    {
        if (mIsActive)
        {
            float durSinceActive = Time.time - mActiveTime;
            if (durSinceActive > m_IncreaseDuration + m_KeepMaxDuration)
            {
                mIsActive = false;
                ObjectPool.sGetInstance().Deallocate(gameObject);
                return ;
            }
            // Lerp clamps t, so the length grows from the initial z to m_MaxLength over
            // m_IncreaseDuration and then holds. For example, halfway through a 1 s growth from 2
            // to 10 gives 6.
            float scale = Mathf.Lerp(mInitSize.z, m_MaxLength, durSinceActive / m_IncreaseDuration);
            SetPosition(scale, mOwner.GetPosition(), mOwner.GetTransform().forward);
            mBoxCollider.size = new Vector3(mBoxCollider.size.x, mBoxCollider.size.y, scale);            
        }
	}
    public void Active(GameUnit owner)
    {
        this.mOwner = owner;
        mActiveTime = Time.time;
        mIsActive = true;
        mStartDirection = owner.GetTransform().forward;
        SetPosition(mInitSize.z, owner.GetPosition(), mStartDirection);
        mBoxCollider.size = mInitSize;
        mBoxCollider.center = mInitCenter;
    }
    void SetPosition(float scale, Vector3 startPos, Vector3 targetDir)
    {

        // Turns at most m_AngleSpeed degrees per second from the last direction toward the owner's
        // facing.
        Vector3 curDir = Vector3.RotateTowards(mStartDirection, targetDir, Mathf.Deg2Rad * m_AngleSpeed * Time.deltaTime, 100);
        curDir = curDir.normalized;
        Vector3 offset = new Vector3(0, 2, 0);
        transform.position = startPos + curDir + offset;
        transform.LookAt(transform.position + curDir * 100);
        mStartDirection = curDir;        
        // With size z equal to scale, a center of scale/2 + 2 keeps the box's back face 2 units
        // ahead of its origin.
        float centerZ = scale * 0.5f + 2;
        mBoxCollider.center = new Vector3(mInitCenter.x, mInitCenter.y, centerZ);      
    }

    
}
