/*
 * Creates a repeating 0.1-second timer in Awake and resets it in Update each time it reports
 * ready.
 */
using UnityEngine;

public class UICDProgress : MonoBehaviour
{
	
    public  UIFilledSprite m_filledSprite;

	protected Timer mTimer;
	
	void Awake ()
    {
        mTimer = new Timer();
        mTimer.SetTimer(0.1f, true);
	}
	
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update () {
        if (mTimer.Ready())
        {
            mTimer.Do();
        }
	}
}
