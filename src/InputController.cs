/*
 * Turns each frame's raw input into movement and camera-look values for gameplay. On PC it reads
 * the Horizontal and Vertical axes and the Jump button; on touch devices it reads up to two
 * touches as a floating move thumbstick, camera drags and a shoot zone. Init must run once before
 * Update, because it caches the HUD move stick, its MoveStick script and its sprites, and copies
 * the thumb radius from the owned Joystick. Update is called each frame: it writes MoveDirection,
 * inputInfo and cameraRotation, and keeps finger ids and last touch positions across frames so
 * that drags can be measured as deltas.
 */
using UnityEngine;
using System;

public class InputController
{
	//bool pad active or not
	private bool mEnable=false;

    /// <summary>
    /// Filled by Update each frame. Its fire flag is only cleared here, on the blocked path.
    /// </summary>
    public InputInfo inputInfo = new InputInfo();

    public InputInfo previousInputInfo = new InputInfo();

	/// <summary>
	/// After Update this holds a world-space, flattened, unit-length direction, or zero when there
	/// is no input.
	/// </summary>
	public Vector3 MoveDirection=Vector3.zero;

    public bool CanFire
    {
        get { return bCanFire; }
        set { bCanFire = value; }
    }

    public bool RotateCamera
    {
        get { return bCanRotateCamera; }
        set { bCanRotateCamera = value; }
    }

    public bool Block
    {
        get { return bBlock; }
        set { bBlock = value; }
    }

	protected float touchX=0;
	protected float touchY=0;

	public Vector2 CameraRotation {
		get { return cameraRotation; }
		set { cameraRotation = value; }
	}

	public Vector2 ThumbCenterToScreen {
		get { return thumbCenterToScreen; }
		set { thumbCenterToScreen = value; }
	}

	public float ThumbRadius {
		get { return thumbRadius; }
		set { thumbRadius = value; }
	}

	/// <summary>
	/// Rebuilds the stick touch in screen pixels from the normalized touchX/touchY. For example,
	/// center (300,400), radius 200 and touchX 0.5 give x = 400. For a finger outside the radius,
	/// the result is the square-clamped edge point, not the real finger position.
	/// </summary>
	public Vector2 LastTouchPos {
		get { return new Vector2( thumbCenterToScreen.x + touchX * thumbRadius,  thumbCenterToScreen.y + touchY * thumbRadius); }
	}

	public Vector2 LastShootTouch {
		get { return lastShootTouch; }
	}
	
    public Vector2 ShootThumbCenterToScreen
    {
		get { return shootThumbCenterToScreen; }
		set { shootThumbCenterToScreen = value; }
	}

    /// <summary>
    /// Must run before the first Update, since Update dereferences mMoveStickScript and
    /// mMoveStickSprites. ShootThumbCenterToScreen should be set first, because it seeds
    /// lastShootTouch.
    /// </summary>
    public void Init()
    {
		mEnable = true;
		// Joystick's constructor sets this to 200, which replaces the field default of 50.
		thumbRadius = Joystick.Radius;

		lastShootTouch = shootThumbCenterToScreen;

		for ( int i = 0; i < 2; i++ )
		{
			lastTouch[i] = new Touch();
		}

        bBlock = false;

        mMoveStick = InGameHUD.GetInstance().MoveStick;

        mMoveStickScript = mMoveStick.GetComponent<MoveStick>();
        mMoveStickSprites = mMoveStick.GetComponentsInChildren<UISprite>(true);
    }
	/// <summary>
	/// Begin and End only toggle whether Update runs. Finger ids and press flags are left as they
	/// were.
	/// </summary>
	public void Begin()
	{
		mEnable = true;
	}
	public void End()
	{
		mEnable = false;
	}
    
	public void Update()
    {
		if(!mEnable)
		{
			return;
		}

        // While blocked or paused, the outputs are zeroed and the player counts as still. Touch
        // tracking state is not cleared here.
        if (bBlock || GameLogic.isPause || UIPauseMenu.IsActive())
        {
            cameraRotation = Vector2.zero;
            inputInfo.moving = false;
            inputInfo.fire = false;
            MoveDirection = Vector3.zero;
            inputInfo.moveDirection = Vector3.zero;
            mIsStill = true;
            mIsMoving = false;
            return;
        }

        if ( GameLauncher.IsPC() )
        {
            cameraRotation = Vector2.zero;

            // jumpDown is true only on the frame the button goes down.
            if (Input.GetButtonDown("Jump"))
            {
                inputInfo.jumpDown = true;
            }
            else
            {
                inputInfo.jumpDown = false;
            }

            MoveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			// Clamps the diagonals, so (1,0,1) becomes about (0.707,0,0.707).
			if(MoveDirection.magnitude>1.0f)
			{
				MoveDirection = MoveDirection.normalized;
			}

		}
		else
		{
			float touchSensitivity = 1.0f;//修正系数
			touchX=0;
			touchY=0;
			cameraRotation.x=0;
			cameraRotation.y=0;
			inputInfo.moving = false;

			//没有touch输入的话及时清除touchFingerId
			if(Input.touchCount==0)
			{
				thumbTouchFingerId=-1;
				shootingTouchFingerId=-1;
				lastShootTouch=shootThumbCenterToScreen;
			}
			sensitivityFactor=1;//默认1

            // Reset every frame, then set below to the index of a touch inside the move range, or
            // left at -1 if none is.
            Joystick.mLeftJoystickActivate = -1;
            
            for ( int touchIndex = 0; touchIndex < Input.touchCount; touchIndex++ )
			{
                // lastTouch and Joystick.TouchPos hold two entries each, so a third touch would
                // index past them.
                if (touchIndex >= 2)
                { 
                    break; //only handle two touches
                }

				Touch touch = Input.GetTouch(touchIndex);
				Joystick.TouchPos[touchIndex] = touch.position;
				Vector2 touchVector = touch.position - thumbCenterToScreen;
				// Squared distances avoid a square root. With radius 200, a touch closer than 200
				// pixels to the center counts as inside.
				bool bInMoveThumbCenter = touchVector.sqrMagnitude < thumbRadius * thumbRadius;//touch point in move thumb range
				if(bInMoveThumbCenter)
					Joystick.mLeftJoystickActivate = touchIndex;
                bool bInMoveThumbStick = touch.fingerId == thumbTouchFingerId;//touch point in thumb stick

				Vector2 shootVector = touch.position - shootThumbCenterToScreen;
				bool bInShootThumbCenter = shootVector.sqrMagnitude < ShootRadius * ShootRadius;//touch point in shoot thumb range

				if (touch.phase == TouchPhase.Began)
				{

                    // A new touch in the left part of the screen (40% by default) moves the stick
                    // center under the finger. touchVector then becomes zero, so the press always
                    // counts as inside the range.
                    if(touch.position.x < Screen.width * Joystick.MoveJoystickRatio)
                    {
                        thumbCenterToScreen = Joystick.MoveCenter = touch.position;
                        touchVector = touch.position - thumbCenterToScreen;
                        bInMoveThumbCenter = touchVector.sqrMagnitude < thumbRadius * thumbRadius;//touch point in move thumb range
                        bInMoveThumbStick = touch.fingerId == thumbTouchFingerId;//touch point in thumb stick

                        // Places the HUD stick at the new center, scaled by HUDManager.Ratio, and
                        // shows it at full alpha. It is dimmed to 0.5 when the stick finger lifts.
                        mMoveStick.transform.localPosition = thumbCenterToScreen * HUDManager.Ratio;

                        foreach (var sprite in mMoveStickSprites)
                        {
                            sprite.alpha = 1.0f;
                        }
                    }
                    
                    if (bInMoveThumbCenter || bInMoveThumbStick)
					{
                        bPressThumbCenter = true;
                        pressThumbFingerId = touch.fingerId;
                        Joystick.isMoveJoystickPressed = true;
                    }
                    if (bInShootThumbCenter)
                    {
                        bPressShootThumbCenter = true;
                        pressShootingFingerId = touch.fingerId;
                    }
				}
                else if (touch.phase == TouchPhase.Stationary)
                {
					// Steering needs a press that began on the stick and has not ended. The
					// finger-id check lets a finger that slid outside the radius keep steering.
					if ((bInMoveThumbCenter || bInMoveThumbStick) && bPressThumbCenter)
					{
						if (bInMoveThumbCenter)
						{
							touchX = touchVector.x / thumbRadius;
							touchY = touchVector.y / thumbRadius;
						}
						else
						{
							// Outside the radius, the vector is scaled so that its larger
							// component is ±1. For example, (300,100) with radius 200 gives
							// (1.5,0.5), which becomes (1,0.333).
							touchX = touchVector.x / thumbRadius;
							touchY = touchVector.y / thumbRadius;

							if (Mathf.Abs(touchX) > Mathf.Abs(touchY))
							{
								touchY = touchY / Mathf.Abs(touchX);
								touchX = touchX > 0 ? 1 : -1;
							}
							else if (touchY != 0)
							{
								touchX = touchX / Mathf.Abs(touchY);
								touchY = touchY > 0 ? 1 : -1;
							}
							else
							{
								touchX = 0;
								touchY = 0;
							}
						}

						thumbTouchFingerId = touch.fingerId;
						inputInfo.moving = true;
						mMoveStickScript.SetDirection(touchX, touchY);
					}
					else if(bPressShootThumbCenter)
					{
						//shooting
						if(bInShootThumbCenter || shootingTouchFingerId == touch.fingerId)
						{
							if(bCanFire)
							{
								shootingTouchFingerId = touch.fingerId;
							}
						}
					}
				}
				else if (touch.phase == TouchPhase.Moved)
				{
					if ((bInMoveThumbCenter || bInMoveThumbStick) && bPressThumbCenter)
					{
						if (bInMoveThumbCenter)
						{
							touchX = touchVector.x / thumbRadius;
							touchY = touchVector.y / thumbRadius;
						}
						else
						{
                            touchX = touchVector.x / thumbRadius;
                            touchY = touchVector.y / thumbRadius;

                            if (Mathf.Abs(touchX) > Mathf.Abs(touchY))
                            {
                                touchY = touchY / Mathf.Abs(touchX);
                                touchX = touchX > 0 ? 1 : -1;
                            }
                            else if (touchY != 0)
                            {
                                touchX = touchX / Mathf.Abs(touchY);
                                touchY = touchY > 0 ? 1 : -1;
                            }
                            else
                            {
                                touchX = 0;
                                touchY = 0;
                            }
                        }

						thumbTouchFingerId = touch.fingerId;
						inputInfo.moving=true;
						mMoveStickScript.SetDirection(touchX, touchY);
					}
					else
					{
	                    // A moving finger that is not steering drags the camera. A delta is
	                    // applied only once an earlier Moved position has been stored for that
	                    // finger, so the first moving frame only records the position.
	                    if(lastMoveTouch.phase == TouchPhase.Moved)
	                    {
							if (touch.fingerId == moveTouchFingerId)
		                    {
		                        Vector2 touchVec = touch.position;
		                        // Horizontal drag is weighted 0.3 per pixel and vertical drag
		                        // 0.16. A 10-pixel move to the right gives x = 3 ×
		                        // sensitivityFactor.
		                        cameraRotation.x = (touchVec.x - lastMoveTouch.position.x) * 0.3f * sensitivityFactor * touchSensitivity;
		                        cameraRotation.y = (touch.position.y - lastMoveTouch.position.y) * 0.16f * sensitivityFactor * touchSensitivity;
		                    }
		                    else if (touch.fingerId == moveTouchFingerId2)
		                    {
		                        cameraRotation.x = (touch.position.x - lastMoveTouch2.position.x) * 0.3f * sensitivityFactor * touchSensitivity;
		                        cameraRotation.y = (touch.position.y - lastMoveTouch2.position.y) * 0.16f * sensitivityFactor * touchSensitivity;
		                    }
							Joystick.isPressedToRotateCamera = true;
	                    }

	                    // The first dragging finger becomes the primary camera finger. Another
	                    // finger becomes the secondary one. The check below does not fire for a
	                    // finger that was just assigned, because its id already matches.
	                    if ( moveTouchFingerId == -1)
	                    {
	                        moveTouchFingerId = touch.fingerId;
	                    }

	                    if (moveTouchFingerId != -1 && touch.fingerId != moveTouchFingerId)
	                    {
							moveTouchFingerId2=touch.fingerId;
						}

	                    if (touch.fingerId == moveTouchFingerId)
	                    {
	                        lastMoveTouch.phase = TouchPhase.Moved;
	                        lastMoveTouch.position = touch.position;
	                    }

	                    if (touch.fingerId == moveTouchFingerId2)
	                    {
	                        lastMoveTouch2.phase = TouchPhase.Moved;
	                        lastMoveTouch2.position = touch.position;
	                    }

						// True when the finger is farther than one fifth of thumbRadius from the
						// shoot center, which is 40 pixels with radius 200. This gives a small
						// dead zone at the center.
						bool bInShootStickSide = shootVector.sqrMagnitude > thumbRadius * thumbRadius / 25;
						
						//camera sight
						if ( bPressShootThumbCenter )
						{
							if ( shootingTouchFingerId == touch.fingerId || bInShootThumbCenter )
							{
								if( bCanFire )
								{
	                                if (bInShootThumbCenter)
	                                {
	                                    // change camera follow touch position
	                                    if (bInShootStickSide)
	                                    {
	                                        // Inside the shoot zone, the turn grows with the
	                                        // horizontal offset, clamped to ±thumbRadius. An
	                                        // offset of 100 pixels adds 0.2.
	                                        cameraRotation.x += Mathf.Clamp(shootVector.x, -thumbRadius, thumbRadius) * 0.002f * sensitivityFactor * touchSensitivity;
					                        lastShootTouch = touch.position;
	                                    }
	                                }
	                                else
	                                {
	                                    // change camera follow move stick
	                                    Vector2 shootVectorNormalize = (touch.position - shootThumbCenterToScreen).normalized;
					                    // Outside the zone, the reported shoot touch is pinned to
					                    // the circle of radius thumbRadius around the shoot
					                    // center. The turn is a constant step toward the finger's
					                    // side: 200 × 0.006 = 1.2 per frame.
					                    lastShootTouch = shootThumbCenterToScreen + shootVectorNormalize * thumbRadius;

	                                    cameraRotation.x += Mathf.Sign(shootVector.x) * thumbRadius * 0.006f * sensitivityFactor * touchSensitivity;
	                                }

	                                shootingTouchFingerId = touch.fingerId;
								}
							}
						}
					}
				}
				else if (  touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
					// Cleared when any touch ends, including one that was not rotating the camera.
					this.Joystick.isPressedToRotateCamera = false;
                    
					// Each role this finger held is released on its own, so a finger can free the
					// stick, the shoot zone and a camera slot in the same frame.
					if (touch.fingerId == thumbTouchFingerId)
					{
						thumbTouchFingerId = -1;
                        foreach (var sprite in mMoveStickSprites)
                        {
                            sprite.alpha = 0.5f;
                        }

						mMoveStickScript.SetDirection(0,0);
					}

                    if (touch.fingerId == shootingTouchFingerId)
                    {
                        shootingTouchFingerId = -1;
                        lastShootTouch = shootThumbCenterToScreen;
                    }

                    if (touch.fingerId == moveTouchFingerId)
                    {
                        moveTouchFingerId = -1;
                        lastMoveTouch.phase = TouchPhase.Ended;
                    }
                    if (touch.fingerId == moveTouchFingerId2)
					{
                        moveTouchFingerId2 = -1;
                        lastMoveTouch2.phase = TouchPhase.Ended;
                    }

					if (touch.fingerId == pressThumbFingerId)
					{
						pressThumbFingerId = -1;
						bPressThumbCenter = false;
						Joystick.isMoveJoystickPressed = false;
					}

					if (touch.fingerId == pressShootingFingerId)
					{
						pressShootingFingerId = -1;
						bPressShootThumbCenter = false;
					}
				}

				lastTouch[touchIndex] = touch;
			}

            // On touch, movement comes only from the stick values. touchX and touchY were zeroed
            // at the start of the frame, so no steering touch means zero movement.
            MoveDirection = new Vector3(touchX, 0, touchY);
        }

        // Picks the dominant axis. Ties go to forward/back, and a zero vector ends up as back.
        if (Mathf.Abs(MoveDirection.x) > Mathf.Abs(MoveDirection.z))
        {
            if (MoveDirection.x > 0) inputInfo.dir = EMoveDirection.right;
            else inputInfo.dir = EMoveDirection.left;
        }
        else 
        {
            if (MoveDirection.z > 0) inputInfo.dir = EMoveDirection.forward;
            else inputInfo.dir = EMoveDirection.back; 
        }

        // Normalizing makes every nonzero input unit length, so stick deflection sets only the
        // direction, not the speed.
        if (MoveDirection.sqrMagnitude > 0)
        {
            mLastTimeReceiveInput = Time.time;
			// change move direciton so that the magnitude is fixed
            float moveMagnitude = MoveDirection.magnitude;
            MoveDirection.x /= moveMagnitude;
            MoveDirection.z /= moveMagnitude;
        }
        
        Vector3 vDir;
        // While a snapshot from CameraDirectionChangeModify is active, movement stays relative to
        // that earlier camera pose. The snapshot is dropped once movement stops, since the vector
        // is then zero.
        if (isUseLastCamera)
        {
            vDir = lastCameraTransformObject.transform.TransformDirection(MoveDirection);
            if(MoveDirection.magnitude<0.1f)
            {
                isUseLastCamera=false;
            }
        }
        else
        {
            vDir = Camera.main.transform.TransformDirection(MoveDirection);
        }

			// Dropping y keeps movement on the ground plane whatever the camera pitch. Unity's
			// Normalize leaves a near-zero vector as zero.
			vDir.y=0;
			vDir.Normalize();
            inputInfo.moveDirection = vDir;

            MoveDirection = vDir;


            if (MoveDirection.sqrMagnitude > 0.01)
            {
                mLastTimeReceiveInput = Time.time;
                mIsStill = false;
                mIsMoving = true;
            }
            else 
            {
                mIsMoving = false;
            }
        
        // mIsStill turns true only after MoveToIdleTime seconds with no input, so a short pause
        // still counts as not still.
        if (Time.time - mLastTimeReceiveInput > MoveToIdleTime)
        {
            mIsStill = true;
        }
    }

    public void OnChainStart()
	{
	}

#region private
	protected Vector2 deflection;
	protected Vector2 thumbCenter;
	protected Vector2 thumbCenterToScreen;
	protected Vector2 shootThumbCenter;
	protected Vector2 shootThumbCenterToScreen;
	protected Player player;
	protected bool bPressThumbCenter;
	protected bool bPressShootThumbCenter;

	/// <summary>
	/// Last stored positions of the primary and secondary camera-drag fingers. Camera deltas are
	/// measured against these.
	/// </summary>
	protected TouchInfo lastMoveTouch = new TouchInfo();
	protected TouchInfo lastMoveTouch2 = new TouchInfo();
	protected float sensitivityFactor = 1f;
	protected float sensitivityAimFactor = 0.3f;

	protected Touch[] lastTouch = new Touch[2];
	protected Vector2 cameraRotation=new Vector2(0,0);
    
    protected Vector2 lastShootTouch = new Vector2();

	bool mIsStill;
	bool mIsMoving = false;

    float mLastTimeReceiveInput = 0;
    public float MoveToIdleTime;

    public bool IsStill() { return mIsStill; }
    public bool IsMoving() { return mIsMoving; }

	protected float thumbRadius=50f;
	protected float ShootRadius=50f;
	/// <summary>
	/// Finger ids use -1 for "none". All four are cleared when no touches remain.
	/// </summary>
	protected int thumbTouchFingerId=-1;
	protected int shootingTouchFingerId=-1;
	protected int moveTouchFingerId=-1;
	protected int moveTouchFingerId2=-1;
	protected string phaseStr=".";
	protected bool bCanRotateCamera = true;
	protected bool bCanFire = true;
    protected bool bBlock = false;


    /// <summary>
    /// The controller owns this Joystick. GetJoystick exposes it so that other code can read the
    /// flags Update sets.
    /// </summary>
    protected Joystick Joystick = new Joystick();
    protected int pressThumbFingerId = -1;
    protected int pressShootingFingerId = -1;

    public Joystick GetJoystick()
    {
        return this.Joystick;
    }

	private GameObject mMoveStick;
	private MoveStick mMoveStickScript;
	private UISprite[] mMoveStickSprites;

    Vector3 mLastMousePosition;
    GameObject lastCameraTransformObject = null;
    bool isUseLastCamera = false;

    /// <summary>
    /// Takes a snapshot of the main camera's current pose in a GameObject made once, which is used for
    /// the movement basis until input is released.
    /// </summary>
    public void CameraDirectionChangeModify()
    {
        isUseLastCamera = true;
        // The holder GameObject is created only once and then reused by later calls.
        if (lastCameraTransformObject == null)
            lastCameraTransformObject = new GameObject();
        lastCameraTransformObject.transform.rotation = Camera.main.transform.rotation;
        lastCameraTransformObject.transform.position = Camera.main.transform.position;
    }
#endregion private
}

/// <summary>
/// Shared layout and per-frame touch state for the on-screen sticks. The constructor sets the
/// defaults, and InputController updates the flags and the move center.
/// </summary>
public class Joystick
{
    public Joystick()
    {
        IsFixed = true;
        isMoveJoystickPressed = false;
        isPressedToRotateCamera = false;

        // Shifts divide the screen size by 4 and 2, so a 1920×1080 screen gives a default move
        // center of (480,540).
        MoveCenter = new Vector2((float)(Screen.width >> 2), (float)(Screen.height >> 1));
        ShootCenter = new Vector2(720, 160);
            
        TouchPos = new Vector2[2];
        TouchPos[0] = Vector2.zero;
        TouchPos[1] = Vector2.zero;

        Radius = 200;

        // Touches that begin left of this fraction of the screen width recenter the move stick.
        moveJoystickRatio = 0.4f;
    }

    float moveJoystickRatio;
    public float MoveJoystickRatio { get { return moveJoystickRatio; } }

    public int mLeftJoystickActivate = -1;

    /// <summary>
    /// The screen positions of the first two touches in the last processed frame.
    /// </summary>
    public Vector2[] TouchPos { get; set; }

    public bool IsFixed { get; set; }

    public bool isMoveJoystickPressed { get; set; }
    public bool isPressedToRotateCamera { get; set; }
    public Vector2 MoveCenter { get; set; }
    public Vector2 ShootCenter { get; set; }
    public float Radius { get; set; }
}
