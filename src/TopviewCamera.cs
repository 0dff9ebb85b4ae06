/*
 * Drives one shared game camera that follows the local player at an offset, blends between camera
 * placements authored in the level, and zooms for combat. SetupMainCamera must run first: it picks
 * the scene camera, then Init records an offset and rotation for every level camera and places the
 * view from the first one. Each frame, Update turns the camera toward the player and advances any
 * blend started by SetupMoveCameraInfo or ChangeCameraToPos. It then steps the camera's
 * CharacterController toward player position plus mDelta and checks enemy distance to switch
 * between combat and non-combat views. Static placements skip the follow step and ease toward a
 * fixed world point.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Topview camera control script
/// </summary>
public class TopviewCamera
{
    /// <summary>
    /// Camera Info
    /// </summary>
    private LevelSetting mLevelSetting;

    /// <summary>
    /// Moves the camera instead of setting its position directly, so collisions can stop it; it is
    /// replaced whenever the active camera object changes.
    /// </summary>
    protected CharacterController mChracterController;

    /// <summary>
    ///  Is camera activing
    /// </summary>
    public bool mEnable = false; 

    /// <summary>
    /// Camera object
    /// </summary>
    private GameObject mCamera;

    /// <summary>
    /// local player object
    /// </summary>
    private Player mPlayer;

    /// <summary>
    /// local player transform
    /// </summary>
    private Transform mPlayerTransform;

    /// <summary>
    /// the difference between player and camera position
    /// </summary>
    private Vector3 mDelta;

    /// <summary>
    /// mDelta in last frame
    /// </summary>
    private Vector3 mLastDelta;


    /// <summary>
    /// Rotation
    /// </summary>
    private Quaternion mRotation;


    /// <summary>
    /// The last level camera chosen that is not the level's CombatCamera; ZoomOut returns here, and
    /// ZoomIn reuses it when default combat zoom is on.
    /// </summary>
    public GameObject mNoCombatCamera;

    

    /// <summary>
    /// Whether to zoom the camera for combat
    /// </summary>
    public bool isCameraZoomCheck;
    
    
    /// <summary>
    /// Set while the combat view is active; CheckDistance uses it so ZoomIn and ZoomOut each start
    /// their blend once per change rather than every frame.
    /// </summary>
    public bool isChangeToCombat;


   

	private bool useLookAt = false;

	/// <summary>
	/// When true, the follow step is skipped and blends ease toward staticCameraDestination in
	/// world space.
	/// </summary>
	private bool isStatic = false;

	/// <summary>
	/// Target of a blend: an offset from the player in SetupMoveCameraInfo, but a world position in
	/// ChangeCameraToPos.
	/// </summary>
	private Vector3 mToPos; 


	private Quaternion mToRot;

	private float mMoveSpeed;
	
	private float mMoveTime;

	private float mRotSpeed;

	private bool isMoveCamera = false;

	/// <summary>
	/// Time.time at which a timed blend stops; MoveCamera only checks it when mMoveTime is
	/// non-zero.
	/// </summary>
	private float mOverTime;

	private Vector3 staticCameraDestination;


	private bool useCurve = false;

	private float mToRadius;
	private float mRadiusSpeed;
	private float mRadius;
	

	/// <summary>
	/// Smoothing time handed to MoveCameraInWorld while easing to a static placement.
	/// </summary>
	private float blendToStaticTime = 0f;

	/// <summary>
	/// Camera position after the previous move; the follow step measures its displacement from
	/// here, so anything that teleports the camera must refresh it.
	/// </summary>
	private Vector3 mCameraLastTransformPosition;


	/// <summary>
	/// map from camera gameobject to camera info
	/// </summary>
	private Dictionary<GameObject, CameraInfo> mCameraInfoList;

	/// <summary>
	/// Snapshot of one level camera taken in InitCameraList: delta is its offset from its anchor
	/// and combatDelta the zoomed offset.
	/// </summary>
	private struct CameraInfo
	{
		public Vector3 delta;
		public  Quaternion  rotation;
		public Vector3 combatDelta;
		public bool useLookAt;
		public bool isStatic;
        public bool isPlayerFollowCamera;
        public float fov;
	}

    private bool mIsFixed = false;

    /// <summary>
    /// SmoothDamp velocity state; it must persist between frames for the damping to stay
    /// continuous.
    /// </summary>
    private Vector3 mVelocity = Vector3.zero;


    private EShakeType mShakeType = EShakeType.NONE;

    /// <summary>
    /// 非战斗摄像机的跟随灵敏度
    /// </summary>
    float mFFACameraMoveSpeed = 20;

    /// <summary>
    /// Single shared instance, created when the type is first used; every caller goes through
    /// GetInstance.
    /// </summary>
    private static TopviewCamera ME = new TopviewCamera();

    public EShakeType CameraShake
    {
        get { return mShakeType; }
        // Only a stronger shake (higher enum value) replaces the current one, so the strongest
        // request made before the next Update wins.
        set
        {
            if (value > mShakeType)
            {
                mShakeType = value;
            }
        }
    }

    public static TopviewCamera GetInstance()
    {
        return ME;
    }

	/// <summary>
	/// 初始化
	/// </summary>
	private void Init(Player player)
    {
		isStatic = false;

		isMoveCamera = false;
        mPlayer = player;
        mLevelSetting = GameWorld.GetInstance().LevelSetting;
        mCameraInfoList = new Dictionary<GameObject, CameraInfo>();
        mEnable = true;
        // Fixed cameras never zoom and ignore SetupMoveCameraInfo; this may be forced on below
        // when the level lists no cameras.
        mIsFixed = player.GetFightConfig().IsCameraFixed;
        mPlayerTransform = player.GetTransform();        
        // Needs mPlayerTransform and mLevelSetting set above, because offsets are measured from
        // them.
        InitCameraList();
        mChracterController = mCamera.GetComponent<CharacterController>();
        
		mCameraLastTransformPosition = mCamera.transform.position;
        
        if (mCameraInfoList.Count > 0)
        {
            // The first listed level camera is the starting view; it is always a key, because
            // InitCameraList adds every listed camera.
            CameraInfo cameraInfo = mCameraInfoList[mLevelSetting.CameraList[0]];			
            if (cameraInfo.isStatic)
            {
				mCamera.transform.position = mLevelSetting.CameraList[0].transform.position;
				
                isStatic = true;
		        staticCameraDestination = mCamera.transform.position;
            }
                        
            useLookAt = cameraInfo.useLookAt;
            
            mDelta = cameraInfo.delta;
            
            mNoCombatCamera = mLevelSetting.CameraList[0];
             
            // The displacement is (player + delta) minus the current position, so the camera lands
            // exactly at the offset unless it collides.
            if(!cameraInfo.isStatic) mChracterController.Move(GetFocusPosition() - mCameraLastTransformPosition + mDelta);
            
            if(cameraInfo.useLookAt)
            {
	            mCamera.transform.LookAt(GetFocusPosition());
            }
            else
            {
                mCamera.transform.rotation = mCameraInfoList[mLevelSetting.CameraList[0]].rotation;
            }
                                    
            mCamera.camera.farClipPlane = mLevelSetting.CameraList[0].camera.farClipPlane;            
            mCamera.camera.fieldOfView = mLevelSetting.CameraList[0].camera.fieldOfView;
        }
        //must fix camera's position
        else
        {
            // With no level cameras, the current offset is kept, so the Move below has zero
            // displacement and the camera stays where it is.
            mDelta = mCamera.transform.position - mPlayerTransform.position;
            mChracterController.Move(GetFocusPosition() - mCameraLastTransformPosition + mDelta);
            mIsFixed = true;
        }
        mCameraLastTransformPosition = mCamera.transform.position;
        isCameraZoomCheck = GameWorld.GetInstance().LevelSetting.useZoom;
        
        isChangeToCombat = false;

        // Leaves the local player as the current combo unit when the camera is set up.
        GameUnit.CurrentComboGameUnit = mPlayer;

        
		// Resets the blend time so an earlier static easing does not carry over.
		blendToStaticTime = 0;

        //设置非战斗相机的跟随灵敏度。
        mFFACameraMoveSpeed = GameWorld.GetInstance().GetFFACameraMoveSpeed();

    }

    /// <summary>
    /// 启用相机控制
    /// </summary>
    public void Begin()
    {
        mEnable = true ;
    }

    /// <summary>
    /// 禁用相机控制
    /// </summary>
    public void End()
    {
        // Clearing these flags stops any blend and any combat state from resuming when Begin is
        // called later.
        isChangeToCombat = false;
        isMoveCamera = false;
        mEnable = false;

    }



    /// <summary>
    /// make camera face to the friend or enemy.
    /// </summary>
    private void LookAt()
    {
        if(!useLookAt)
        {
            return ;
        }
        
        Vector3 dir = GetFocusPosition() - mCamera.transform.position;
        // Turns at most 62.8 × deltaTime radians per frame (about 1.26 rad at 0.02 s); max
        // magnitude 1 keeps the vector unit length, so the turn stays smooth instead of snapping.
        Vector3 Rotation = Vector3.RotateTowards(mCamera.transform.forward, dir.normalized, 62.8f * Time.deltaTime, 1.0f);
        mCamera.transform.LookAt(mCamera.transform.position + Rotation);
    }

    /// <summary>
    /// update camera.
    /// </summary>

    public void Update()
    {
        // Nothing runs until SetupMainCamera has assigned a player transform, or while End or
        // ChangeWorldCamera has disabled control.
        if(!mEnable || mPlayerTransform == null)
        {
            return;
        }

		LookAt() ;
		
		//transform the camera to specified scene location, camera need to move to another position.
		if(isMoveCamera && !isStatic)
		{
			MoveCamera();
		}//change to scene position.
		else if (isMoveCamera && isStatic)
		{
			// While the static blend is active, nothing in Update clears isMoveCamera, so the
			// easing keeps running every frame.
			MoveCameraInWorld(blendToStaticTime);			
		}


        if(isStatic)
        {
        }
        //camera follow the player.
        else
        {


			// Gap between the desired spot (player + mDelta) and where the camera ended last
			// frame.
			Vector3 moveDistance = GetFocusPosition() - mCameraLastTransformPosition + mDelta;
            // Covers a fraction of the gap each frame: at deltaTime 0.02 the camera moves 0.4 of
            // it, and from 0.05 s upward it covers the whole gap.
            float moveSpeed = Mathf.Clamp(Time.deltaTime * 20f, 0 , 1);
            mChracterController.Move(moveDistance * moveSpeed);
        }

        // Records the position actually reached, which can be short after a collision, as the base
        // for the next frame.
        mCameraLastTransformPosition = mCamera.transform.position;


        //fixed camera can not zoom
		if(mIsFixed) 
		{
	
		}
		else if(isCameraZoomCheck)
		{	
			CheckDistance();
		}


        if (this.CameraShake != EShakeType.NONE)
        {
            // The shake level lasts one frame; CameraShake can only raise it, so it must be reset
            // here before the next request.
            mShakeType = EShakeType.NONE;
        }

      
    }



    /// <summary>
    /// Set the current camera.
    /// </summary>
    /// <param name="camera">camera</param>
    private void SetCamera(GameObject camera)
    {
        // Detaching first makes the camera move in world space instead of following a parent.
        camera.transform.parent = null;

        if(camera != mCamera)
        {
            if(mCamera != null)
            {
                // The outgoing camera is parked under the local player and switched off, keeping
                // one active camera.
                mCamera.transform.parent = LocalPlayer.GetInstance().GetTransform();
                mCamera.SetActive(false);
                mCamera = camera;
                mCamera.SetActive(true);
                // Recomputes the offset and the last position from the new camera so the next
                // follow step does not jump.
                mDelta = mCamera.transform.position - GetFocusPosition();
                mRotation = mCamera.transform.rotation;

                mCameraLastTransformPosition = mCamera.transform.position;
                mChracterController = mCamera.GetComponent<CharacterController>();

            }
            else
            {
                // On first use only the object is stored; Init then fills in the offset and the
                // controller.
                mCamera = camera;
                mCamera.SetActive(true);
            }
        }
    }


    
    /// <summary>
    /// 判断目标是否在摄像机视野中
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public bool IsInView(Vector3 pos)
    {
        Vector3 viewPos = mCamera.camera.WorldToViewportPoint(pos);
        // Only x and y are tested, with strict bounds, so points exactly on the screen edge count
        // as outside.
        if (viewPos.x > 0 && viewPos.x < 1 && viewPos.y > 0 && viewPos.y < 1)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 获取屏幕坐标
    /// </summary>
    /// <param name="pos"></param>
    /// <returns></returns>
    public Vector3 GetScreenPos(Vector3 pos)
    {
        Vector3 retPos = mCamera.camera.WorldToScreenPoint(pos);
        // z (depth) is dropped so the result is a flat pixel position.
        retPos.z = 0;
        return retPos;
    }
    
    /// <summary>
    /// get camera info from level setting.
    /// </summary>
    private void InitCameraList()
    {
        mCameraInfoList.Clear();
        if(mLevelSetting != null)
        {
            foreach(GameObject camera in mLevelSetting.CameraList)
            {
                CameraInfo cameraInfo = new CameraInfo();
                
                cameraInfo.rotation = camera.transform.rotation;
                

                Vector3 delta;

                // Unparented level cameras are measured from the player; parented ones from their
                // parent's position.
                if(camera.transform.parent == null)
                {
                    delta = camera.transform.position - mPlayerTransform.position;
                }
                else
                {                    
                    Transform parent = camera.transform.parent;
                    Vector3 temp = parent.position;
                    // Unparents and then re-parents so the hierarchy is left as it was after the
                    // offset is read.
                    camera.transform.parent = null;
                    delta = camera.transform.position - temp;
                    camera.transform.parent = parent;
                }

                cameraInfo.delta = delta;
                
                if(mLevelSetting.IsZoomRelativeToCamera)
                {
                    // Shortens the offset by Zoom along its own direction: an offset of length 10
                    // with Zoom 3 becomes length 7.
                    cameraInfo.combatDelta = delta - delta.normalized * mLevelSetting.Zoom;
                }
                else
                {
                    // Here the combat offset keeps the direction but has length exactly Zoom, e.g.
                    // 3, whatever the original distance.
                    cameraInfo.combatDelta = delta.normalized * mLevelSetting.Zoom;
                }
                
                if(camera.GetComponent<CameraConfigInfo>() != null)
                {
                    cameraInfo.useLookAt = !camera.GetComponent<CameraConfigInfo>().DontUseLookAt;
                    cameraInfo.isStatic = camera.GetComponent<CameraConfigInfo>().isStatic;
                }
                else
                {
                    // Cameras without CameraConfigInfo default to looking at the player and
                    // following it.
                    cameraInfo.useLookAt = true;
                    cameraInfo.isStatic = false;
                }
                
				if(camera.camera != null)
				{
					// Without a Camera component fov stays 0, which SetupMoveCameraInfo then
					// applies.
					cameraInfo.fov = camera.camera.fieldOfView;
				}

                // Dictionary.Add throws if the same camera object appears twice in CameraList.
                mCameraInfoList.Add(camera , cameraInfo);
            }
        }
    }

    /// <summary>
    /// distance from player to camera.
    /// </summary>
    /// <returns></returns>
    public float DistanceToPlayer()
    {      
        return Vector3.Distance(mPlayerTransform.position, mCamera.transform.position);
    }

	/// <summary>
	/// change camera view to the specified position.
	/// </summary>
    private void MoveCamera()
    {        
   
        // Both values are offsets from the player, so this is the offset still left to cover.
        Vector3 deltaDistance = mToPos - mDelta;
        if(useLookAt)
		{
			//current camera move to the next camera.
			if(mMoveTime != 0 )
			{
                // Timed blends stop when the deadline passes, wherever the offset has reached.
                if(Time.time > mOverTime)
                {
                    isMoveCamera = false;
                    return;
                }
			}
			//current camera arrive then end the effect.
			else if(mMoveTime == 0 && deltaDistance.magnitude < 1)
			{
				isMoveCamera = false;
				return;
			}
			// Steps the offset at most mMoveSpeed × deltaTime toward the target; Update's follow
			// step then carries the camera there.
			mDelta = Vector3.MoveTowards(mDelta, mToPos, mMoveSpeed * Time.deltaTime);
          
			// update the radius if use curve 
			if(useCurve)
			{
				mRadius += mRadiusSpeed * Time.deltaTime  ;
				mDelta = mDelta.normalized * mRadius ;
			}
		}
        else
        {
			//current camera arrive then end the effect.
			if(mMoveTime == 0 && deltaDistance.magnitude < 1)
			{
				//current rotation arrive then end the effect.
				if(mCamera.transform.rotation.Equals(mToRot))
				{
					isMoveCamera = false;
					return;
				}
			}
			//current camera move to the next camera. 			
			else if(mMoveTime != 0 )
			{
                if (Time.time > mOverTime)
                {
                    isMoveCamera = false;
                    return;
                }
			}
			//update the position.
			mDelta = Vector3.MoveTowards(mDelta, mToPos, mMoveSpeed * Time.deltaTime);

			if(useCurve)
			{
				mRadius += mRadiusSpeed * Time.deltaTime  ;
				mDelta = mDelta.normalized * mRadius ;					
			}
			
			//update the rotation
			try
            {
                Quaternion rotation = Quaternion.RotateTowards(mCamera.transform.rotation , mToRot, mRotSpeed * Time.deltaTime);
                // A NaN result is treated as a failed step and the target rotation is applied
                // directly.
                if(float.IsNaN(rotation.x))
                {
                    mCamera.transform.rotation = mToRot;
                }
                else
                {
                    mCamera.transform.rotation = rotation;
                }
            }
            catch(Exception)
            {
                Debug.Log("failed to rotation");
                Debug.Log("1 mCamera : " + mCamera.transform.rotation);
                Debug.Log("2 mToRot : " + mToRot);
			}
        }
    }



		
	
  	private void MoveCameraInWorld(float time = 0.5f)
	{
		// Eases the world position toward the static destination, with time as the SmoothDamp
		// smoothing time.
		mCamera.transform.position = Vector3.SmoothDamp(mCamera.transform.position , staticCameraDestination , ref mVelocity , time);
		if(!useLookAt)
		{
			mCamera.transform.rotation = Quaternion.RotateTowards(mCamera.transform.rotation , mToRot, mRotSpeed * Time.deltaTime);
		}
	}

    /// <summary>
    /// setup the camera information when transform camera view. 
    /// </summary>
    /// <param name="newCamera">transform to the camera</param>
    /// <param name="moveSpeed"> move speed </param>
    /// <param name="rotSpeed"> rot speed </param>
    /// <param name="moveTime"> transform camera's  time</param>
    /// <param name="combatZoom"> is zoom for combat</param>
    public void SetupMoveCameraInfo(GameObject newCamera , float moveSpeed, float rotSpeed , float moveTime, bool combatZoom = false)
    {
        // Captures the current offset so a blend starts from where the camera really is.
        mDelta = mCamera.transform.position - GetFocusPosition();
        mCameraLastTransformPosition = mCamera.transform.position;
        // Fixed cameras ignore every switch, including combat zoom requests.
        if(!mIsFixed)
        {
            CameraInfo cameraInfo = mCameraInfoList[newCamera];
			
			isStatic = false;
            
            // A negative moveTime means an instant switch; 0 or more starts a blend that Update
            // runs.
            if(moveTime < 0)
            {
				//transform to the scene coordinate.
				if(cameraInfo.isStatic)
				{
					// Static placements snap position, rotation and FOV and return without
					// changing mNoCombatCamera.
					mCamera.transform.position = newCamera.transform.position;
					
			        staticCameraDestination = newCamera.transform.position;
                    mCamera.transform.rotation = cameraInfo.rotation;
                    mCamera.camera.fieldOfView = cameraInfo.fov;
                    CameraAnimation.ChangeFov(cameraInfo.fov, 0);
                    useLookAt = cameraInfo.useLookAt;
                    isStatic = cameraInfo.isStatic;
                    isMoveCamera = false;

					return;
				}
                //no blend time ,immediately apply to camera.
                
                if(newCamera != mLevelSetting.CombatCamera)
                {
                    mNoCombatCamera = newCamera;
                }

                mToPos = cameraInfo.delta;
				mDelta = cameraInfo.delta;
                useLookAt = cameraInfo.useLookAt;
                mCamera.transform.rotation = cameraInfo.rotation;
                mToRot = cameraInfo.rotation;
  
                mCamera.camera.fieldOfView = cameraInfo.fov;

                mMoveSpeed = 0;
                mRotSpeed = 0;
                
                // Snaps the camera to player + new offset in one move, then records the new
                // position.
                mChracterController.Move(GetFocusPosition() - mCameraLastTransformPosition + mDelta);
                mCameraLastTransformPosition = mCamera.transform.position;
                
                if(cameraInfo.useLookAt)
	            {
		            mCamera.transform.LookAt(GetFocusPosition());
                }
                isMoveCamera = false;
            }
            else
            {
				if(cameraInfo.isStatic)
				{
					isStatic = true;
					blendToStaticTime = moveTime;
			        staticCameraDestination = newCamera.transform.position;
				}
                //set up camera blend animation to change camera
                //set up zoom animation to change camera's zoom.
			
                if(newCamera != mLevelSetting.CombatCamera)
                {
                    mNoCombatCamera = newCamera;
                }
				



                if(combatZoom)
                {
                    mToPos = cameraInfo.combatDelta;
                }
                else
                {
					mToPos = cameraInfo.delta;                    
                }
                
                mToRot = cameraInfo.rotation;
		
				useLookAt = cameraInfo.useLookAt;
				isStatic = cameraInfo.isStatic;
				
                mMoveSpeed = moveSpeed;
                // A rotation speed of 0 falls back to the move speed.
                mRotSpeed = (rotSpeed == 0 ? moveSpeed : rotSpeed);
                mMoveTime = moveTime;
				// With a usable time, speeds are derived so position and rotation finish together:
				// a 6-unit gap and 45° over 1.5 s give 4 units/s, 30°/s and a deadline 1.5 s from
				// now.
				if(mMoveTime > 0.01f)
				{
					mRotSpeed = Quaternion.Angle(mCamera.transform.rotation, mToRot) / mMoveTime ;
					mMoveSpeed = (mToPos - mDelta).magnitude / mMoveTime ;
					mOverTime = Time.time + mMoveTime ;
					useCurve = false;
					mToRadius = mToPos.magnitude;
					mRadius = mDelta.magnitude;
					mRadiusSpeed = (mToRadius - mRadius) / mMoveTime;

                    CameraAnimation.ChangeFov(cameraInfo.fov, mMoveTime);
				}
				else
				{
                    // Short or zero blends keep the given speeds and fade the FOV over 2 seconds.
                    CameraAnimation.ChangeFov(cameraInfo.fov, 2f);
				}

				isMoveCamera = true;
				
            }
        }
    }

    private void CheckDistance()
    {
		if(isStatic)
		{
			return;
		}

        // Combat is judged from the units in the local player's mCheckHitTimers, once the scene
        // reports any enemy.
        if(GameScene.GetInstance().GetEnemies().Count > 0)
        {
            //change to combat camera.
            Vector3 position = LocalPlayer.GetInstance().GetTransform().position;

            // Starts at 1024, so units 1024 or more units away never count.
            float minDistance = 1024f;
            foreach (var unit in LocalPlayer.GetInstance().mCheckHitTimers.Keys)
            {
                float tmp = Vector3.Magnitude(unit.GetTransform().position - position);
                if (tmp < minDistance)
                {
                    minDistance = tmp;
                    // Any unit inside the threshold triggers the zoom: with threshold 8 and units
                    // at 12 then 6, the 6 becomes the minimum and zooms in.
                    if (minDistance < GameWorld.GetInstance().CameraDataInfo.m_ZoomData.distanceToCombatZoom)
                    {
                        if (!isChangeToCombat)
                        {
                            isChangeToCombat = true;
                            ZoomIn();
                        }
                        return;
                    }
                }
            }
            // No unit is close enough, so an active combat view is undone.
            if (isChangeToCombat)
            {
                isChangeToCombat = false;
                ZoomOut();
            }
        }
        else
        {
            if (isChangeToCombat)
            {
                isChangeToCombat = false;
                ZoomOut();
            }
        }
    }

    private void ZoomIn()
    {
        if(mLevelSetting.useDefaultCombatCameraZoom)
        {
            // Default combat zoom stays on the current non-combat camera but blends to its
            // combatDelta.
            SetupMoveCameraInfo(mNoCombatCamera, mLevelSetting.CombatCameraSpeed, mLevelSetting.CombatCameraRotSpeed, mLevelSetting.CombatCameraTime, true);

        }
        else
        {
            // Otherwise it blends to the level's dedicated combat camera with its normal offset.
            SetupMoveCameraInfo(mLevelSetting.CombatCamera, mLevelSetting.CombatCameraSpeed, mLevelSetting.CombatCameraRotSpeed, mLevelSetting.CombatCameraTime);
        }
    }

    private void ZoomOut()
    {
        if (mLevelSetting.useDefaultCombatCameraZoom)
        {
            // Both branches blend back to the stored non-combat camera with its normal offset.
            SetupMoveCameraInfo(mNoCombatCamera, mLevelSetting.CombatCameraSpeed, mLevelSetting.CombatCameraRotSpeed, mLevelSetting.CombatCameraTime);
        }
        else
        {
            SetupMoveCameraInfo(mNoCombatCamera, mLevelSetting.CombatCameraSpeed, mLevelSetting.CombatCameraRotSpeed, mLevelSetting.CombatCameraTime);

        }
    }

    /// <summary>
    ///  change camera position and rotation to wold for watch some partical effect.
    /// </summary>
    /// <param name="position">position</param>
    /// <param name="rotation">rotation</param>
    public void ChangeWorldCamera(float moveTime ,Vector3 position, Quaternion rotation, CameraPathBezierAnimator cameraPath)
    {
        if(!mIsFixed)
        {
			
            // Only a moveTime of 0 or less does anything: the Bezier animator takes over the
            // camera transform.
            if(moveTime <= 0)
            {
                #region linear speed
				cameraPath.animationTarget = mCamera.transform;
					
				cameraPath.gameObject.SetActive(true) ;

				cameraPath.Play() ;

				// Turning off control stops Update from fighting the path animation; Begin
				// restores it.
				mEnable = false ;
				#endregion

            }
        }
    }

	/// <summary>
	/// lean the camera to the position and rotation through specified time.
	/// </summary>
	/// <param name="pos"></param>
	/// <param name="rotation"></param>
	/// <param name="time"></param>
	public void ChangeCameraToPos(Vector3 pos , Quaternion rotation , float time)
	{
		// pos is a world position here; isStatic makes Update ease toward it via MoveCameraInWorld
		// with time as the smoothing time.
		mToPos = pos ;
		staticCameraDestination = pos;
		mMoveTime = time;		
		mToRot = rotation ;

		useLookAt = false ;
		isStatic = true;
		isMoveCamera = true ;

		// Rotation speed is angle over time, so the turn finishes in about time seconds: 90° over
		// 2 s turns at 45°/s.
		mRotSpeed = Quaternion.Angle(mCamera.transform.rotation,mToRot) / mMoveTime ;
		mMoveSpeed = (mToPos - mDelta).magnitude / mMoveTime ;
		mOverTime = Time.time + mMoveTime ;
		

		blendToStaticTime = time;

        // The FOV always fades to 60 over 2 seconds, whatever the time given.
        CameraAnimation.ChangeFov(60f, 2f);

    }



    private Vector3 GetFocusPosition()
    {
         // Every offset (mDelta, level camera deltas) is measured from this point.
         return mPlayerTransform.position ;
    }

    public void SetupMainCamera(LocalPlayer localPlayer)
    {
        Transform t = localPlayer.GetTransform();
        if (null != t)
        {
            GameObject camera = null;
            // A camera under the local player is preferred; otherwise the scene is searched by
            // name.
            if (t.FindChild("Main Camera") == null)
            {
                camera = GameObject.Find("Main Camera");
            }
            else
            {
                camera = t.FindChild("Main Camera").gameObject;
            }
            
            if (camera != null)
            {
                // SetCamera must precede Init, because Init reads mCamera and its components.
                SetCamera(camera);
                Init(localPlayer);
				GUILayer guiLayer = camera.GetComponent<GUILayer>();
				if(null != guiLayer)
				{
					// GUILayer and FlareLayer are switched off if the chosen camera has them.
					guiLayer.enabled = false;
				}
				
				Behaviour flareLayer = (Behaviour)camera.GetComponent("FlareLayer");
				if(flareLayer != null)
				{
					flareLayer.enabled = false;
				}
			}
            else
            {
                Debug.Log("!!!NO Main Camera!!!");
            }
        }
    }

    public void ResetAfterCombatIfIsStatic()
    {
        if (isStatic)
        {
            // Returns a static camera to its destination, snapping without easing.
            mCamera.transform.position = staticCameraDestination;
        }
    }


    public void SetCameraLastPosition(Vector3 newPos)
    {
        // The next follow step measures from this position, so it shifts where the camera moves on
        // that frame.
        mCameraLastTransformPosition = newPos;
    }


    public void ChangePlayerTransform(Player player)
    {
        // mDelta is kept, so the camera moves to the same offset around the new player.
        mPlayerTransform = player.GetTransform();
    }
}
