/*
 * Scene component that drives a chest's opening. Start builds the Chest model, either survival or
 * level-based, shows the lock only while the chest cannot open, and rewinds the cover animation to
 * its first frame. A Player-tagged or assistant-layer collider that enters the trigger more than a
 * second after Start plays the cover animation. Half a second later, Update calls Open once.
 * Update also swaps the lock for the unlock marker when IsCanOpen turns true.
 */
using UnityEngine;

public class ChestEntity : MonoBehaviour
{
    public GameObject cover;
    public bool isRichChest = false;
    public bool IsCanOpen
    {
        get;
        set;
    }
    public bool canOpen;
    bool isOpened = false;
    bool isPicked = false;
    Chest mChest;
    float timer;

    public GameObject m_Lock;
    public GameObject m_Unlock;
    public bool isSurvivalChest = false;

    float mStartTime;
    bool needCheck = true;

    // Use this for initialization
    void Start()
    {
        //Avoid this in preview screen
        if(this.gameObject.GetComponent<ChestRandomScript>() != null)
        {
            return;
        }

        IsCanOpen = canOpen;
        isOpened = false;
        isPicked = false; 
        needCheck = true;

        if (isSurvivalChest)
        {
            mChest = new SurvivalChest(InfinityLevel.sInstance.CurrentSurvivalData, this.gameObject);

        }
        else
        {
            LevelSetting levelSetting = GameWorld.GetInstance().LevelSetting;
            // The level id serves as both the scene level and the chest level, and a rich chest is
            // built with isPoor false.
            mChest = new Chest(levelSetting.LevelId, levelSetting.LevelId, this.gameObject, !isRichChest);
        }

        //Chest Lock Object
        if (null != m_Lock)
        {
            if (IsCanOpen)
            {
                m_Lock.SetActive(false);
                needCheck = false;
            }
            else
            {
                m_Lock.SetActive(true);
                needCheck = true;
            }
        }
        // m_Unlock has no null check here or in Update, so it must be assigned.
        m_Unlock.SetActive(false);
        //Close
        if (cover != null && cover.animation != null)
        {
            // Sampling the clip at time 0 with full weight poses the cover closed. Disabling the
            // state and stopping the animation keeps it from playing on.
            AnimationState state = cover.animation[cover.animation.clip.name];
            state.enabled = true;
            state.time = 0;
            state.weight = 1.0f;
            cover.animation.Sample();
            state.enabled = false;
            cover.animation.Stop();
        }
        mStartTime = Time.time;
    }


    /// <summary>
    /// Re-running Start resets the flags and the lock display and builds a new Chest.
    /// </summary>
    public void Restart()
    {
        Start();
    }

    // Update is called once per frame
    void Update()
    {
        // timer is set by Do, so Open runs 0.5 s after the trigger; isPicked keeps it from running
        // again.
        if (isOpened && !isPicked && Time.time - timer > 0.5f)
        {
            mChest.Open();
            isPicked = true;
            m_Unlock.SetActive(false);
            if (m_Lock != null)
            {
                m_Lock.SetActive(false);
            }
        }
        //else, check re-disable in game problem
        if (needCheck && m_Lock != null && IsCanOpen)
        {                
            m_Lock.SetActive(false);
            m_Unlock.SetActive(true);
            needCheck = false;
        }


    }

    void OnTriggerEnter(Collider c)
    {
        if (IsCanOpen)
        {
            // Triggers within the first second after Start are ignored.
            if (Time.time - mStartTime > 1)
            {
                if (isOpened == false)
                {
                    if (c.collider.gameObject.tag == "Player" || c.collider.gameObject.layer == PhysicsLayer.ASSISTANT)
                    {
                        Do();
                        isOpened = true;
                    }
                }
            }
        }
    }

    void Do()
    {
        if (cover != null && cover.animation != null)
        {
            cover.animation.Play();
            AudioManager.GetInstance().PlaySoundAt(ESoundName.sound_chest, this.transform.position);
        }
        timer = Time.time;
    }

    void SpawnLoot()
    {
    }
}
