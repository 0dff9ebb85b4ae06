/*
 * Each time it is enabled, records a new start time, clears the timeout flag and empties the fill
 * bar.
 */
using UnityEngine;

public class UIProgressBar : MonoBehaviour {
    public UIFilledSprite upper;
    public UILabel label;
    public float time = 15;
    public GameObject TimeOutHandler { get; set; }
    public string fuctionName { get; set; }
    private float startTime;
    private bool bOverTime;

    void OnEnable()
    {
        startTime = Time.time;
        bOverTime = false;
        upper.fillAmount = 0;
    }

    void Update()
    {
    }
}
