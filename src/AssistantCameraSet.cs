/*
 * Sets this camera's normalized viewport once at start, so it shows a strip BackWidth UI units
 * wide placed relative to screen centre. UI units are turned into pixels by Screen.height over the
 * UIRoot manualHeight.
 */
using UnityEngine;

public class AssistantCameraSet : MonoBehaviour {
	public UIRoot mUIroot;
	public Camera mCamera;
	public float BackWidth = 666;
	public float DistanceFromLeftSide = 120;
	// Use this for initialization
	void Start () {
		Calculate();
	}
	
	// Update is called once per frame
	void Update () {
	}
	private void Calculate()
	{
		if(mUIroot!=null && mCamera!=null)
		{
			float WidthPixel = (float)Screen.height / (float)mUIroot.manualHeight;
			
			float BackWidthPixel = BackWidth * WidthPixel;
			
			// Example: a 1280x720 screen with manualHeight 720 gives WidthPixel 1, so PosX = (640
			// - (333 + 120)) / 1280 ≈ 0.146 and Width = 666 / 1280 ≈ 0.52.
			float PosX = (Screen.width/2 - (BackWidth/2f+DistanceFromLeftSide)*WidthPixel)/Screen.width;;
			float Width = BackWidthPixel/Screen.width;
			
			mCamera.rect = new Rect( PosX,  0, Width, 1);
		}
	}
}
