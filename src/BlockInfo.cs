/*
 * Runs a block event's list of scene actions. Each BlockInfoParam pairs a target object with an
 * EventFunction and two tuning values, and BlockParam switches on that function in each lifecycle
 * hook inherited from EventParam. Do starts the actions, Update holds the carried player's
 * rotation, Over undoes carry and camera-path effects, and Restart rewinds animations and frees
 * the player. Do stores state the later hooks read: the player's rotation for carryPlayer and the
 * chain of camera path animators for cameraPath. Do must therefore run before Update or Over reach
 * those entries.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class BlockInfoParam
{
    /// <summary>
    /// Object acted on. Appear, disappear, carryPlayer and teleport check it for null; it must be
    /// set for run, stop, cameraCut and cameraPath.
    /// </summary>
    public GameObject target;
    public EventFunction func;
    /// <summary>
    /// Read by cameraCut as the fourth argument to SetupMoveCameraInfo, and by cameraPath in Over,
    /// where it is remapped before the camera moves back.
    /// </summary>
    public float floatParam;
    public bool boolParam;
}

[System.Serializable]
public class BlockParam : EventParam
{
    public List<BlockInfoParam> m_BlockParam;

    /// <summary>
    /// Rotation captured when carryPlayer starts; Update writes it back while the player is
    /// parented to the moving target.
    /// </summary>
    Quaternion playerRotation;

    /// <summary>
    /// Animators of the current camera path chain, filled by CalculateCameraPathTime in Do and
    /// hidden and reset by Over and Restart. It stays null until a cameraPath entry runs Do.
    /// </summary>
    List<CameraPathBezierAnimator> mCameraPathList;


    /// <summary>
    /// Sets the off trigger's delay; a cameraPath entry in Do overwrites it with the chain's total
    /// time.
    /// </summary>
    public void SetDelayTime(float delay)
    {
        m_OffTrigger.m_Delay = delay;
    }

    public override EventParam GetEvent()
    {
        return this;
    }

    /// <summary>
    /// base.Do first sets IsInEvent and shows the on-collision objects, then each entry's action
    /// runs in list order.
    /// </summary>
    public override void Do()
    {
        base.Do();
        foreach(BlockInfoParam param in m_BlockParam)
        {
            switch (param.func)
            {
                case EventFunction.disappear:
                    if (param.target == null)
                    {
                        Debug.Log("NO target to disappear!!! in Block");
                    }
                    else
                    {
                        param.target.SetActive(false);
                    }
                    break;
                case EventFunction.appear:
                    if (param.target == null)
                    {
                        Debug.Log("NO target to appear!!! in Block");
                    }
                    else
                    {
                        param.target.SetActive(true);
                    }
                    break;
                case EventFunction.run:
                    if (param.target.GetComponent<EliteSpawnPoint>() != null)
                    {
                        param.target.GetComponent<EliteSpawnPoint>().Run();
                    }
                    if (param.target.GetComponent<Animation>() != null)
                    {
                        param.target.GetComponent<Animation>().Play();
                    }
                    break;
                case EventFunction.stop:
                    if (param.target.GetComponent<Animation>() != null)
                    {
                        param.target.GetComponent<Animation>().Stop();
                    }
                    break;
                // Parents every unit in the player list and the local player to the target, plays
                // its animation, disables gravity and saves the player's rotation for Update.
                // Input is blocked even when the target has no Animation, and Over unblocks it.
                case EventFunction.carryPlayer:
                    if (param.target != null && param.target.GetComponent<Animation>() != null)
                    {
                        foreach (GameUnit partner in GameWorld.GetInstance().GetPlayerList())
                        {
                            partner.GetTransform().parent = param.target.transform;
                        }
                        param.target.GetComponent<Animation>().Play();
                        LocalPlayer.GetInstance().GetTransform().parent = param.target.transform; 
                        LocalPlayer.GetInstance().DisableGravity();
                        playerRotation = LocalPlayer.GetInstance().GetTransform().rotation;
                    }
                    LocalPlayer.GetInstance().InputController.Block = true;
                    break;
                case EventFunction.cameraCut:
                    //前后两个delay
                    TopviewCamera.GetInstance().SetupMoveCameraInfo(param.target, 30f, 30f, param.floatParam, false);
                    if (param.boolParam)
                    {
                        TopviewCamera.GetInstance().isCameraZoomCheck = false;
                    }
                    break;
                case EventFunction.cameraPath:
                    // A new list on each run, so a repeated cameraPath entry replaces the chain
                    // that Over will reset.
                    mCameraPathList = new List<CameraPathBezierAnimator>();
                    CameraPathBezierAnimator animator = param.target.GetComponent<CameraPathBezierAnimator>();
                    // The chain's summed pathTime becomes the off trigger's delay, replacing any
                    // SetDelayTime value.
                    float totalTime = CalculateCameraPathTime(animator);
                    m_OffTrigger.m_Delay = totalTime;
                    TopviewCamera.GetInstance().ChangeWorldCamera(0, Vector3.zero, Quaternion.identity, animator);
                    LocalPlayer.GetInstance().InputController.Block = true;
                    break;

                case EventFunction.killAllGear:
                    foreach (GameUnit gear in GameScene.GetInstance().GetGearList().Values)
                    {
                        gear.Deactivate();
                    }
                    break;
                case EventFunction.teleport:
                    if (param.target != null && param.target.transform != null)
                    {
                        LocalPlayer.GetInstance().GetTransform().position = param.target.transform.position;
                    }
                    break;
                default:
                    break;
            }
        }
        
    }

    /// <summary>
    /// base.Over runs first, clearing IsInEvent, re-initialising both triggers, hiding
    /// off-collision objects, waking the compass and unlocking chests; only carryPlayer and
    /// cameraPath need undoing here.
    /// </summary>
    public override void Over()
    {
        base.Over();
        foreach (BlockInfoParam param in m_BlockParam)
        {
            switch (param.func)
            {
                case EventFunction.disappear:
                    break;
                case EventFunction.appear:
                    break;
                case EventFunction.run:
                    break;
                case EventFunction.stop:
                    break;
                case EventFunction.carryPlayer:
                    // Stops the ride, unparents the player and partners and restores gravity; the
                    // input unblock below runs even when no carry took place.
                    if (param.target != null && param.target.GetComponent<Animation>() != null)
                    {
                        param.target.GetComponent<Animation>().Stop();
                        LocalPlayer.GetInstance().GetTransform().parent = null;
                        LocalPlayer.GetInstance().EnableGravity();
                        foreach (GameUnit partner in GameWorld.GetInstance().GetPlayerList())
                        {
                            partner.GetTransform().parent = null;
                        }
                    }
                    LocalPlayer.GetInstance().InputController.Block = false;
                    break;
                case EventFunction.cameraPath:
                    CameraPathBezierAnimator animator = param.target.GetComponent<CameraPathBezierAnimator>();
                    // Needs the list built in Do; each animator in the chain is hidden and reset.
                    foreach (CameraPathBezierAnimator path in mCameraPathList)
                    {
                        path.gameObject.SetActive(false);
                        path.Reset();
                    }
                    TopviewCamera.GetInstance().mEnable = true;
                    // Remaps the return value: 0 becomes -1, a negative value becomes 0, and a
                    // positive one passes through. The result is written back into the entry, so
                    // after an Over with 0 it holds -1, and a later Over would pass 0.
                    if (param.floatParam == 0)
                    {
                        param.floatParam = -1;
                    }
                    else if(param.floatParam < 0){
                        param.floatParam = 0.0f;
                    }                        
                    TopviewCamera.GetInstance().SetupMoveCameraInfo(TopviewCamera.GetInstance().mNoCombatCamera, 30, 30, param.floatParam, false);
                    LocalPlayer.GetInstance().InputController.Block = false;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Only carryPlayer acts here: the rotation saved in Do is rewritten on every call, so the
    /// animated parent's turning does not rotate the player.
    /// </summary>
    public override void Update()
    {
        base.Update();
        foreach (BlockInfoParam param in m_BlockParam)
        {
            switch (param.func)
            {
                case EventFunction.disappear:
                    break;
                case EventFunction.appear:
                    break;
                case EventFunction.run:
                    break;
                case EventFunction.stop:
                    break;
                case EventFunction.carryPlayer:
                    if (param.target != null && param.target.GetComponent<Animation>() != null)
                    {
                        LocalPlayer.GetInstance().GetTransform().rotation = playerRotation;
                    }
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Walks the nextAnimation chain, adding each pathTime and recording each animator in
    /// mCameraPathList. Animators after the first are activated and given the main camera's
    /// transform as animationTarget; the first goes to ChangeWorldCamera instead. Example: times 2,
    /// 3 and 1.5 give 6.5 and a list of three. A null start returns 0 with an empty list, and the
    /// loop ends only at an animator with no nextAnimation.
    /// </summary>
    private float CalculateCameraPathTime(CameraPathBezierAnimator _cameraPath)
    {
        float time = 0;
        if (_cameraPath != null)
        {
            while (true)
            {
                time += _cameraPath.pathTime;
                mCameraPathList.Add(_cameraPath);
                if (_cameraPath.nextAnimation != null)
                {
                    _cameraPath = _cameraPath.nextAnimation;
                    _cameraPath.gameObject.SetActive(true);
                    _cameraPath.animationTarget = Camera.mainCamera.transform;
                }
                else
                {
                    break;
                }
            }
        }
        return time;
    }


    /// <summary>
    /// base.Restart clears IsInEvent, re-initialises both triggers and calls disTouched on the
    /// compass target before the entries are rewound.
    /// </summary>
    public override void Restart()
    {
        base.Restart();
        foreach (BlockInfoParam param in m_BlockParam)
        {
            switch (param.func)
            {
                case EventFunction.carryPlayer:
                    if (param.target != null && param.target.GetComponent<Animation>() != null)
                    {
                        // Samples the clip at time 0 with full weight so the target snaps to its
                        // first frame, then disables the state and stops so nothing keeps playing.
                        Animation targetAnimation = param.target.GetComponent<Animation>();
                        AnimationState state = targetAnimation[targetAnimation.clip.name];
                        state.enabled = true;
                        state.time = 0;
                        state.weight = 1.0f;
                        targetAnimation.Sample();
                        state.enabled = false;
                        targetAnimation.Stop();
                    }
                    // Detaching, gravity and input are restored even when the target had no
                    // animation, so a restart with a carryPlayer entry frees the player.
                    foreach (GameUnit partner in GameWorld.GetInstance().GetPlayerList())
                    {
                        partner.GetTransform().parent = null;
                    }
                    LocalPlayer.GetInstance().GetTransform().parent = null;
                    LocalPlayer.GetInstance().EnableGravity();
                    LocalPlayer.GetInstance().InputController.Block = false;
                    break;
                case EventFunction.cameraPath:
                    // Null when no cameraPath entry has run Do, since the list is only created
                    // there.
                    if(mCameraPathList != null)
                    {
                        foreach (CameraPathBezierAnimator path in mCameraPathList)
                        {
                            path.gameObject.SetActive(false);
                            path.Reset();
                        }
                    }
                    break;
                case EventFunction.run:
                    // Rewinds the run animation to its first frame the same way; spawn points
                    // started by run are not reset here.
                    if (param.target != null && param.target.GetComponent<Animation>() != null)
                    {
                        Animation runAnimation = param.target.GetComponent<Animation>();
                        AnimationState runState = runAnimation[runAnimation.clip.name];
                        runState.enabled = true;
                        runState.time = 0;
                        runState.weight = 1.0f;
                        runAnimation.Sample();
                        runState.enabled = false;
                        runAnimation.Stop();
                    }
                    break;
                default:
                    break;
            }
        }        
    }
}
