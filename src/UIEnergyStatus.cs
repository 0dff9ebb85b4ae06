/*
 * Shows a pulsing sprite while ComboManager reports full, and disables the sprite and its alpha
 * tween otherwise.
 */
using UnityEngine;

public class UIEnergyStatus : MonoBehaviour {

	UISprite sprite;
	TweenAlpha tweenAlpha;
	// Use this for initialization
	void Awake () {
		sprite = GetComponent(typeof(UISprite)) as UISprite;
		tweenAlpha = GetComponent(typeof(TweenAlpha)) as TweenAlpha;
		Hide();
	}
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if(ComboManager.sGetInstance().isFull)
		{
			// The sprite's enabled flag marks the shown state, so the alpha tween restarts only on
			// the frame the meter becomes full, not on every frame.
			if( !sprite.enabled ){
				sprite.enabled = true;
				tweenAlpha.enabled = true;
				tweenAlpha.Reset();
				tweenAlpha.Toggle();
			}
		}
		else
		{
			Hide();
		}
	}
	
	void Hide()
	{
		if( sprite.enabled ){
			sprite.enabled = false;
			tweenAlpha.enabled = false;
		}
	}
}
