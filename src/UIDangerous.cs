/*
 * Turns a warning effect on and off by enabling a scale tween and its colour tweens. Stop also
 * restores the configured scale and sets each colour to white, and Start begins in the stopped
 * state.
 */
using UnityEngine;

public class UIDangerous : MonoBehaviour {
    public TweenScale tweenScale;
    public TweenColor[] tweenColors;
    public Vector3 scale = Vector3.one;
    void Start()
    {
        Stop();
    }
    public void Stop()
    {
        tweenScale.scale = scale;
        tweenScale.enabled = false;
        for(int i = 0; i<tweenColors.Length; i++)
        {
            tweenColors[i].color = Color.white;
            tweenColors[i].enabled = false;
        }
    }
    public void Play()
    {
        tweenScale.enabled = true;
        for (int i = 0; i < tweenColors.Length; i++)
        {
            tweenColors[i].enabled = true;
        }
    }
}
