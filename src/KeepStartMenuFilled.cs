/*
 * Scales this object once at start to fill the screen. At or below the base aspect ratio it uses
 * manualHeight high and 1.5 times that wide. Wider screens scale by Screen.width * mWidth /
 * Screen.height, keeping the mWidth:mHeight ratio.
 */
using UnityEngine;

public class KeepStartMenuFilled : MonoBehaviour 
{
	
	public UIRoot mUIRoot;
	public UIRatio mUIRatio;
	public float mWidth = 640f;
	public float mHeight = 960f;
	
	// Use this for initialization
	void Start () 
	{
		float screenAspect = (float)Screen.width / (float)Screen.height;
		float baseScreenAspect = (float)UIRatio.BASE_SCREEN_WIDTH / (float)UIRatio.BASE_SCREEN_HEIGHT;
		
		if( screenAspect <= baseScreenAspect )
		{
			gameObject.transform.localScale = new Vector3( mUIRoot.manualHeight * (3 / 2f), mUIRoot.manualHeight, 1 );
		}
		else
		{
			// Example: 1280x720 with mWidth 640 gives about 1137.8 wide and 1137.8 * 640 / 960 ≈
			// 758.5 high.
			float adjustScale = (float)(Screen.width * mWidth) / (float)Screen.height;
			gameObject.transform.localScale = new Vector3( adjustScale, adjustScale * mWidth / mHeight, 1 );
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
	
	}
}
