/*
 * Shows wave information for the arena survival mode: the current wave count, animated start and
 * end wave banners, and the next target wave. Other code reaches it through the static sInstance,
 * which Awake sets. Callers then use StartWave, EndWave, ShowWaveNum and SetTargetWave. Start
 * hides the whole HUD unless the game mode is playing the arena sub mode. OnWaveStart and
 * OnMithrilReward each deactivate the object of the tweener they receive.
 */
using UnityEngine;

public class UISurvivalHUD : MonoBehaviour
{
    public static UISurvivalHUD sInstance;

    public UILabel waveCount;
    public UILabel startWave;
    public string startWaveLocalizeID;

    public UILabel endWave;

    public UILabel targetWaveTitle;
    public UILabel targetWaveValue;

    public NextLevelFade levelFade;
    public NextLevelFade levelFadeIn;

    void Awake()
    {
        // Whichever instance runs Awake last is stored, and nothing in this class clears the field
        // again.
        sInstance = this;

        // 추가(101124): 웨이브 게임용 
        targetWaveTitle.gameObject.SetActive(false);
        targetWaveValue.gameObject.SetActive(false);
        levelFade.gameObject.SetActive(false);
        levelFadeIn.gameObject.SetActive(false);
    }

    // Use this for initialization
    void Start()
    {
        // Outside the arena sub mode this turns off the whole HUD, but sInstance still refers to
        // it.
        gameObject.SetActive(GameApp.GetInstance().GetGameMode().IsPlayingArenaSubMode());

        startWave.gameObject.SetActive(false);
        endWave.gameObject.SetActive(false);

        waveCount.text = "0";
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void MoveAndScale(GameObject go)
    {
        // The object is activated first so its tweens can run. Each tween is reset before
        // Play(true) so that a repeated banner starts over instead of staying at its end state.
        go.SetActive(true);
        TweenPosition tp = go.GetComponent<TweenPosition>();

        tp.Reset();
        tp.Play(true);

        TweenScale ts = go.GetComponent<TweenScale>();
        ts.Reset();
        ts.Play(true);
    }

    public void StartWave(int waveNum)
    {
        var msg = LocalizationManager.GetInstance().GetString(startWaveLocalizeID, waveNum);
        startWave.text = msg;
        MoveAndScale(startWave.gameObject);
    }

    public void EndWave(int waveNum)
    {
        var msg = LocalizationManager.GetInstance().GetString("ARENA_WAVEFINISH", waveNum);
        endWave.text = msg;
        MoveAndScale(endWave.gameObject);
    }

    void OnWaveStart(UITweener tweener)
    {
        tweener.gameObject.SetActive(false);
    }

    void OnMithrilReward(UITweener tweener)
    {
        tweener.gameObject.SetActive(false);
    }

    public void ShowWaveNum(int num)
    {
        // Turns the count label back on if it was hidden, then updates its text.
        if (!waveCount.gameObject.activeSelf)
        {
            waveCount.gameObject.SetActive(true);
        }

        waveCount.text = string.Empty + num;
    }

    public void SetTargetWave(int currWave)
    {
        // 추가(101124): 웨이브 게임용 
        int targetWave = SurvivalParameter.sInstance.GetNextTargetWave(currWave);

        // When GetNextTargetWave returns -1, both target labels are hidden. Any other value is
        // shown as the next target wave.
        if (targetWave == -1)
        {
            targetWaveTitle.gameObject.SetActive(false);
            targetWaveValue.gameObject.SetActive(false);
        }
        else
        {
            targetWaveTitle.gameObject.SetActive(true);
            targetWaveValue.gameObject.SetActive(true);
            targetWaveValue.text = string.Empty + targetWave;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
