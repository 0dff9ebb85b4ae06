/*
 * In multiplayer, places an edge marker for each playing remote player outside the top-view
 * camera's view, pointing from the local player toward them. Each frame it measures the flat
 * direction against the camera's flattened forward and scales it so the marker lands on the
 * panel's border rectangle. It then reuses the pooled child sprites in order and hides the rest.
 * The pool is the set of sprite children collected in Awake.
 */
using UnityEngine;
using System.Collections.Generic;


public class UIIndicator : MonoBehaviour {
	
	List<GameObject>	mAllPostionIndicators;

	// Use this for initialization
	void Awake () {
		CollectSpriteChildren();
	}
	
	void Start () {
	}
	void Update () {
		if(GameApp.GetInstance().GetGameMode().IsMultiPlayer())
		{
			if(LocalPlayer.GetInstance().GetObject() == null )
			{
				return;
			}
			
			Vector3 localPlayerPos = LocalPlayer.GetInstance().GetPosition();
			List<RemotePlayer> allRemote = GameWorld.GetInstance().GetRemotePlayers();
			int	count = 0;

			//计算空间几何
			Vector2	controlSize = HUDManager.GetInstance().GetNUIScreenSize();		
			// These are the screen's aspect ratios: on 1920x1080, maxHeight is 0.5625 and maxWidth
			// is about 1.778. tanTheta is compared with maxHeight to choose between the top or
			// bottom edge and a side edge.
			float	maxHeight = (float)Screen.height / (float)Screen.width;
			float 	maxWidth = (float)Screen.width / (float)Screen.height;
			
			// Half the NGUI screen size, less a 10-unit margin, gives how far markers reach
			// sideways and vertically.
			float radiu = controlSize.x * 0.5f - 10;
			float	verticalRadiu =  controlSize.y * 0.5f - 10;
			
			//计算控制器本地坐标朝向 x轴对应摄像机在水平面xoz平面焦距方向 y对应正前方 z为焦距方向叉积left
			Vector3	forward = Camera.main.transform.forward;
			forward.y = 0;
			forward.Normalize();
			// With forward (0,0,1) this gives (1,0,0), so zYundirection is +1 when the target lies
			// toward +x as the camera sees it.
			Vector3	left = Vector3.Cross(forward, Vector3.up) * -1.0f;
			left.Normalize();

            foreach (RemotePlayer remote in allRemote)
			{
				// Players who are not in the playing state, or are already visible to the top-view
				// camera, get no marker.
				if ((remote.InPlayingState() == false) || TopviewCamera.GetInstance().IsInView(remote.GetPosition()))
                {
					continue;
				}	
				
				//本地坐标系控制朝向x
				Vector3	toDirection = remote.GetPosition() - localPlayerPos;
				toDirection.y = 0;
				// After normalizing, verticalDot below is the cosine of the angle off forward, and
				// horizonDot is the length of the sideways remainder, that angle's sine without a
				// sign.
				toDirection.Normalize();

                //摄像机焦距方向投影 远近
				float	verticalDot =Vector3.Dot(forward, toDirection);
                //磁引朝向在z方向的投影
				float	horizonDot = Vector3.Magnitude((toDirection - verticalDot * forward));
				
				//计算角度
				float zYundirection = Vector3.Dot (left,toDirection);	
				// Only the side is kept here; the sign is put back onto horizonDot below.
				zYundirection = (zYundirection < 0.0f ? -1.0f: 1.0f);
				
				
				//避免两者除尽导致为负
				float fZ = horizonDot;
				float fFroovard = Mathf.Abs (verticalDot);
				
				// A direction almost exactly ahead or behind goes to the top or bottom centre.
				if(fZ < 0.001f)//由于浮点精度问题
				{
					verticalDot = (verticalDot > 0.0f ? 1.0f : -1.0f);
					horizonDot = fZ * zYundirection;
				}
				else
				{					
					float tanTheta = fFroovard / fZ;

					// Steep angles reach the top or bottom edge. At 45 degrees on 1920x1080,
					// tanTheta is 1, giving verticalDot 1 and horizonDot 1/1.778, about 0.5625
					// toward the target's side.
					if(tanTheta >= maxHeight)
					{
						verticalDot = (verticalDot > 0.0f ? 1.0f : -1.0f);
						
						if(fZ > 0.01f)
						{
							fZ = 1.0f / tanTheta;
						}
						fZ /= maxWidth;
						horizonDot = fZ * zYundirection;
					}
					else
					{
						// Shallow angles reach a side edge. At 80 degrees off forward, tanTheta is
						// about 0.176, giving verticalDot about 0.31 and horizonDot ±1.
						verticalDot = ( verticalDot > 0.0f ? tanTheta : -tanTheta) ;
						verticalDot /= maxHeight;
						horizonDot = zYundirection;
					}
				}				
				
				Vector3	localScreenPos = new Vector3(horizonDot * radiu, verticalDot * verticalRadiu,0);
				
				// Markers are handed out in child order, one per remote player shown.
				NGUITools.SetActive(mAllPostionIndicators[count], true);
				mAllPostionIndicators[count].transform.localPosition = localScreenPos;
				UISprite sprite = mAllPostionIndicators[count].GetComponent(typeof(UISprite)) as UISprite;
				
				if( sprite != null )
				{
					string SpriteName = "assist_atk";
					// Enemies get one sprite name and others get another; the name is written only
					// when it changes.
					if( LocalPlayer.GetInstance().IsEnemy(remote))
					{
						SpriteName = "master_atk";
					}
					if(	sprite.spriteName != SpriteName )
					{
						sprite.spriteName = SpriteName;
					}
				}				
				count++;
			}
			
			// Markers past the number used this frame are hidden.
			for(int i=count; i<mAllPostionIndicators.Count; ++i)
			{
				NGUITools.SetActive(mAllPostionIndicators[i], false);
			}
		}
	}
	
	/// <summary>
	/// Takes every direct child with a UISprite as a marker, in hierarchy order, and starts them
	/// all hidden.
	/// </summary>
	void CollectSpriteChildren()
	{
		mAllPostionIndicators = new List<GameObject>();
		for( int i=0; i<transform.childCount; ++i)
		{
			GameObject child = transform.GetChild(i).gameObject;
			
			if( child.GetComponent(typeof(UISprite)) != null)
			{
				mAllPostionIndicators.Add(child);
			}	
		}
		
		for(int i=0; i<mAllPostionIndicators.Count; ++i)
		{
			NGUITools.SetActive(mAllPostionIndicators[i], false);
		}
	}
}
