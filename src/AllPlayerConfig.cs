/*
 * Keeps scene references to an online player object and three form objects, hides all four in
 * Awake, and publishes itself through the static sInstance so GetBySkillMode can return a form by
 * index. OnDestroy clears sInstance, after which GetBySkillMode returns null.
 */
using UnityEngine;

public class AllPlayerConfig : MonoBehaviour {

    public GameObject m_OnlinePlayer;
    public GameObject m_Player_spform1;
    public GameObject m_Player_spform2;
    public GameObject m_Player_spform3;

    public static AllPlayerConfig sInstance;

    void Awake()
    {
        m_OnlinePlayer.SetActive(false);
        m_Player_spform1.SetActive(false);
        m_Player_spform2.SetActive(false);
        m_Player_spform3.SetActive(false);

        sInstance = this;
    }
    
    void Start()
    {
    }
    
    void Update()
    {
    }

    void OnDestroy()
    {
        sInstance = null;
    }

    public static GameObject GetBySkillMode(int skillMode)
    {
        if(sInstance != null)
        {
            GameObject[] objs = new GameObject[] { sInstance.m_Player_spform1, sInstance.m_Player_spform2, sInstance.m_Player_spform3};
            // skillMode is a zero-based index: 0 returns m_Player_spform1 and 2 returns
            // m_Player_spform3, while any value outside 0..2 throws IndexOutOfRangeException.
            return objs[skillMode];
        }
        return null;
    }
}
