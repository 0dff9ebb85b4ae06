/*
 * Drives a fill meter from a value per, read as a fraction. At 1 or more it shows the full icon
 * and the flicker sprite and runs the scale tween. Below 1 it shows the other icon and stops both.
 */
using UnityEngine;

public class ComboManage : MonoBehaviour {
	public TweenScale mTweenScale;
	public  UIFilledSprite bar;
	public Transform Mark;
	public GameObject eIcon;
	public GameObject fIcon;
	public UISprite Flicker;
	
	public void Refresh(float per){
		if(per >= 1){
			mTweenScale.enabled = true;
			if(!fIcon.activeSelf){
				fIcon.SetActive(true);
			}
			eIcon.SetActive(false);
			if(Flicker){
				Flicker.gameObject.SetActive(true);
			}
		}else{
			mTweenScale.enabled = false;
			if(!eIcon.activeSelf){
				eIcon.SetActive(true);
			}
			fIcon.SetActive(false);
			if(Flicker){
				Flicker.gameObject.SetActive(false);
			}
		}
		bar.fillAmount = per;
		// Mark slides along x with the fill, so per 0.5 puts it at x = 86.5.
		Mark.localPosition = Vector3.right * per * 173;
		if(Flicker){
			// The flicker fades as the tween's x scale grows: a scale of 100 gives alpha 1, and
			// 300 gives 0.
			Flicker.alpha = (300-mTweenScale.scale.x)/200;
		}
	}
}
