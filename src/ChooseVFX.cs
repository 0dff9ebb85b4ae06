/*
 * Instantiates one of two effect prefabs as a child of this object, chosen by this object's world
 * x scale, and puts it at zero local position on this object's layer. FixSize destroys the current
 * instance and reruns Start so the choice is made again against the current scale. FixSize does
 * nothing until Start has run once.
 */
using UnityEngine;

// 根据界面比例选择不同预设
public class ChooseVFX : MonoBehaviour {

	public GameObject NormalVFX;
	public GameObject UI_VFX;
	
	private GameObject mVFX;
	private bool mHasStarted;
	
	// Use this for initialization
	public void Start () {
		mHasStarted = true;
		
		// A world x scale below 0.5 picks UI_VFX, whose local scale is multiplied by lossyScale.x
		// / 0.0883. Otherwise NormalVFX is used at unit scale; a null prefab leaves mVFX null.
		if( transform.lossyScale.x < 0.5f ){
			if( UI_VFX != null ){
				mVFX = Instantiate(UI_VFX) as GameObject;
				mVFX.transform.parent = transform;
				mVFX.transform.localRotation = UI_VFX.transform.localRotation;
				mVFX.transform.localScale *= transform.lossyScale.x / 0.0883f;
			}
		}else{
			if( NormalVFX != null ){
				mVFX = Instantiate(NormalVFX) as GameObject;
				mVFX.transform.parent = transform;
				mVFX.transform.localRotation = NormalVFX.transform.localRotation;
				mVFX.transform.localScale = Vector3.one;
			}
		}
		if( mVFX != null ){
			NGUITools.SetLayer( mVFX, gameObject.layer );
			mVFX.transform.localPosition = Vector3.zero;
		}
	}

	public void FixSize(){
		if( mHasStarted == true ){
			if( mVFX != null ){
				Destroy( mVFX );
			}
			Start();
		}
	}
}
