/*
 * Full-screen fade between levels. Show replays the TweenAlpha and starts a timer set to
 * timerPercent of the tween's duration. When the timer fires in Update, it switches the survival
 * subscene if one exists, begins the next level and resumes enemy spawning.
 */
using UnityEngine;

public class NextLevelFade : MonoBehaviour
{
    protected TweenAlpha tweenAlpha;
    public float timerPercent = 0.5f;
    protected Timer timer = new Timer(1);

    void Awake()
    {
        tweenAlpha = GetComponent<TweenAlpha>();
        // For example, a 2-second tween with timerPercent 0.5 triggers the level switch after 1
        // second, midway through the fade.
        timer.SetInterval(tweenAlpha.duration * this.timerPercent, false);
        // Scales to twice the screen size so the overlay covers the whole view.
        transform.localScale = new Vector3(Screen.width * 2, Screen.height * 2, 1);
    }
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (timer.Ready())
        {
            // The timer is paused before the level switch and restarted by the next Show.
            timer.Pause();
            if (null != InfinityLevel.sInstance)
            {
                InfinityLevel.sInstance.SwitchSubScene();
            }
            GameWorld.GetInstance().BeginNextLevel();
            EnemySpawnManager.GetInstance().Resume();
        }
	
	}

    public void Show()
    {
        gameObject.SetActive(true);
        tweenAlpha.Reset();
        tweenAlpha.Play(true);
        timer.Do();
    }

    void EndFade()
    {
        gameObject.SetActive(false);
    }
}
