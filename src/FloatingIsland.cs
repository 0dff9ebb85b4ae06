/*
 * Scrolls a pool of islands past a boat along +z, respawning them at spawn points, and stages
 * three cut-scene islands tied to enemy-spawn waves. Each frame Update runs the state machine
 * (NORMAL, WAITING, BLENGING, CUTTING, then back to NORMAL), then CheckWave reacts to the "cut
 * sceneN finish" waves by moving the boat, players and spawn points, then shakes the islands if
 * enabled. staticIslandsIndex picks which cut-scene island and camera point are used and advances
 * once per CUTTING entry. Awake records the starting layout that Restart restores before calling
 * Start again.
 */
using UnityEngine;
using System.Collections.Generic;

public class FloatingIsland : MonoBehaviour {
	//Game item
	public GameObject		boat;

	//Island object
	public List<GameObject> IslandList;
	public List<GameObject> IslandSpawnList;
	public List<GameObject> CutSceneIslands;
	public List<GameObject> CutScenePoints;
	public List<GameObject> EnemyPoints;

	//Shake setting
	public float shakeRange = 5.0f;
	public float shakeInterval = 10.0f;
	public float shakeTime = 1.0f;


	public float speed;
	public float maxZ = 1800;
	public float BlendPosition = 1200.0f;
	public float StopPosition = 1400.0f;
	//Position when combat with cutscene 2
	private Vector3 secondPlace = new Vector3(-528.86f, 71.027f, 1175);
	//Position when combat with cutscene 3
	private Vector3 thirdPlace = new Vector3(-530.06f, 71.767f, 1529.6f);

	private Vector3 speedVector;

	//Restart position
	private Vector3 OriginPosition;
	/// <summary>
	/// Holds the spawn-point positions first and then the cut-scene island positions; Restart reads
	/// them back with one running index, so both lists must keep the counts they had in Awake.
	/// </summary>
	private List<Vector3> mIslandOriginalPositionList = new List<Vector3>();
	/// <summary>
	/// mReset, mInitRotation and mInitVisible are parallel arrays indexed by boat child order.
	/// </summary>
	private Transform[] mReset;

	private Quaternion mOriginRotation;
	private Quaternion[] mInitRotation;
	private bool[] mInitVisible;

	private Vector3[] playerOriginPositions = new Vector3[3];

	public List<GameObject> needHide;
	public List<GameObject> needShow;
	public bool isShake;
	public float TimeOfIslandMove;

	private EventParameter mEventParameter;


	/// <summary>
	/// Spawn point to use for the next respawned island; MoveAllLand wraps it to 0 when it reaches
	/// IslandSpawnList.Count.
	/// </summary>
	private byte index;
	/// <summary>
	/// Current cut scene, used as an index into CutSceneIslands and CutScenePoints and to build the
	/// "cut sceneN" event name.
	/// </summary>
	private byte staticIslandsIndex;
	private float LastShakeTime;
	private float DeltaY;
	private float mIslandTime;
	/// <summary>
	/// Time the third cut-scene island was shown; 0 means LastIslandsMove has nothing to wait for.
	/// </summary>
	private float checkTime;
	/// <summary>
	/// False from a cut-scene start until ResetBoatPosition runs once after its finish wave.
	/// </summary>
	private bool needRecord;
	/// <summary>
	/// While true, MoveAllLand and check() respawn no pooled islands.
	/// </summary>
	private bool noMoreIsland;
	private bool hasModifyRotate;
	private bool hasModifyToThelast;
	private bool isLastIslandsMoved;

	//state machine
	private enum EFloatingIslandState {
		NORMAL = 0,
		WAITING,
		BLENGING,
		CUTTING,

	};
	private EFloatingIslandState mState;
	
	
	void Awake()
	{
		OriginPosition = boat.transform.position;
		mOriginRotation = boat.transform.rotation;
		for(int i = 0; i < IslandSpawnList.Count; ++i)
		{
			mIslandOriginalPositionList.Add(IslandSpawnList[i].transform.position);
		}
		for(int i = 0; i < CutSceneIslands.Count; ++i)
		{
			mIslandOriginalPositionList.Add(CutSceneIslands[i].transform.position);
		}

		mReset = new Transform[boat.transform.childCount];
		mInitRotation = new Quaternion[boat.transform.childCount];
		mInitVisible = new bool[boat.transform.childCount];
		for (int i = 0; i < boat.transform.childCount; ++i)
		{
			mReset[i] = boat.transform.GetChild(i);
			mInitRotation[i] = mReset[i].localRotation;
			mInitVisible[i] = mReset[i].gameObject.activeSelf;
		}
	}
	void Start() {
		foreach(GameObject obj in CutSceneIslands)
			obj.SetActive(false);

		mEventParameter = EventParameter.GetInstance();

		mState = EFloatingIslandState.NORMAL;

		index = 0;
		speedVector = new Vector3(0, 0, speed);
		// With the default shakeInterval of 10, Time.time minus -10 exceeds the interval on the
		// first frame after start, so a shake window opens at once when isShake is set.
		LastShakeTime = -10.0f;

		// Start needs IslandList and IslandSpawnList to be non-empty.
		int iIndex = Random.Range(0, IslandList.Count);
		IslandList[iIndex].SetActive(true);
		Modify(IslandList[iIndex]);
		index = (byte)Random.Range(0, IslandSpawnList.Count);
		IslandList[iIndex].transform.position = IslandSpawnList[index].transform.position;
		// check() needs Time.time - mIslandTime > 0.3, so the next respawn comes no sooner than
		// 3.3 seconds from now.
		mIslandTime = Time.time + 3.0f;

		// Moves past the spawn point just used.
		index++;
		needRecord = true;
		staticIslandsIndex = 0;
		noMoreIsland = false;
		hasModifyRotate = false;
		hasModifyToThelast = false;

	}

	void Update() {
		UpdateByState();		

		CheckWave();

		if(isShake)
		{
			// A new shake window opens every shakeInterval seconds and Shake runs every frame of
			// its first shakeTime seconds; with 10 and 1, that is 1 second of shaking in every 10.
			if (Time.time - LastShakeTime > shakeInterval)
			{
				LastShakeTime = Time.time;
			}
			if (Time.time - LastShakeTime < shakeTime)
			{
				Shake();
			}
		}
	}

	void UpdateByState() {
		switch (mState) {
		case EFloatingIslandState.NORMAL:
			MoveAllLand ();
			if( EnemySpawnManager.GetInstance().isInWhichWave("cut scene1") || 
			    EnemySpawnManager.GetInstance().isInWhichWave("cut scene2") ||
			    EnemySpawnManager.GetInstance().isInWhichWave("cut scene3") 
			   )
			{
				// Entering any cut-scene wave stops respawns and shows the next cut-scene island;
				// for the third one, checkTime arms LastIslandsMove.
				noMoreIsland = true;
				mState = EFloatingIslandState.WAITING;
				CutSceneIslands [staticIslandsIndex].SetActive(true);
				if(staticIslandsIndex == 2)
					checkTime = Time.time;
			}
			break;
		case EFloatingIslandState.WAITING:
			MoveAllLand();
			CheckToBlending();
			break;
		case EFloatingIslandState.BLENGING:
			MoveAllLand();
			CheckToCutScene ();
			break;
		case EFloatingIslandState.CUTTING:
			// Islands stop moving in CUTTING; scrolling and respawns resume when wave2, wave3 or
			// wave4 begins.
			if (EnemySpawnManager.GetInstance ().isInWhichWave ("wave2") || EnemySpawnManager.GetInstance ().isInWhichWave ("wave3") || 
			    EnemySpawnManager.GetInstance ().isInWhichWave ("wave4")) {
				noMoreIsland = false;
				mState = EFloatingIslandState.NORMAL;
			}
			LastIslandsMove();
			break;
		}
	}

	void Move(GameObject island) {
		island.transform.position = island.transform.position + Time.deltaTime * speedVector;
		// Islands past maxZ are deactivated, which returns them to the pool for MoveAllLand.
		if (island.transform.position.z > maxZ) {
			island.SetActive(false);
		}
	}

	void MoveAllLand() {
		foreach (GameObject island in IslandList) {
			if (island.activeSelf) {
				Move(island);
			} else {
				// After check() succeeds it pushes mIslandTime 3 seconds ahead, so later inactive
				// islands in the same loop get false and at most one island respawns per success.
				if (check() && !noMoreIsland) {
					island.SetActive(true);
					Modify(island);
					// Modify can push index two places past a valid spawn point, so this wrap
					// keeps the lookup in range.
					if (index >= IslandSpawnList.Count)
					{
						index = 0;
					}	
					island.transform.position = IslandSpawnList[index].transform.position;
					// Random.Range with ints excludes the upper bound, so the next spawn point is
					// a valid index.
					index = (byte)Random.Range(0, IslandSpawnList.Count);
				}
			}
		}
		foreach (GameObject island in CutSceneIslands) {
			if (island.activeSelf) {
				Move(island);
			}
		}
	}

	void CheckToBlending() {
		foreach (GameObject cutSceneIsland in CutSceneIslands) {
			if (cutSceneIsland.activeSelf) {
				// An active cut-scene island past BlendPosition aims the current camera point at
				// the boat and moves the top-view camera there, passing 2.0 as the change
				// duration.
				if (cutSceneIsland.transform.position.z > BlendPosition) {
					mState = EFloatingIslandState.BLENGING;
					CutScenePoints[staticIslandsIndex].transform.LookAt(boat.transform);
					TopviewCamera.GetInstance().ChangeCameraToPos(CutScenePoints[staticIslandsIndex].transform.position, 
					                                              CutScenePoints[staticIslandsIndex].transform.rotation, 
					                                              2.0f);
				}
			}
		}
	}

	public void CheckToCutScene() {
		foreach (GameObject cutSceneIsland in CutSceneIslands) {
			if (cutSceneIsland.activeSelf) {
				if (cutSceneIsland.transform.position.z > StopPosition) {
					// For staticIslandsIndex 0 the event is "cut scene1"; its trigger delay is set
					// to zero before the index advances to the next cut scene.
					string eventName = "cut scene" + (staticIslandsIndex + 1);
					mEventParameter.Find(eventName).m_OnTrigger.m_Delay = 0.0f;
					mState = EFloatingIslandState.CUTTING;
					++staticIslandsIndex;
				}
			}
		}
	}

	void copy(GameObject island) {
		// Clones an island and adds the clone to the respawn pool.
		GameObject newIsland = Instantiate(island) as GameObject;
		IslandList.Add(newIsland);
	}
	
	bool check() {
		if (noMoreIsland) {
			return false;
		}

		// At most once every 0.3 seconds the timer is reset and, with a 70% chance, pushed 3
		// seconds ahead while true is returned.
		if (Time.time - mIslandTime > 0.3f) {
			mIslandTime = Time.time;
			if (Random.value > 0.3f) {
				mIslandTime += 3.0f;
				return true;
			}
		}
		return false;
	}
	
	void Modify(GameObject island) {
		// When the island is IslandList[1] and index is 1 or 2, index skips ahead by two, for
		// example 1 to 3; IslandList needs at least two entries.
		if (island == IslandList[1] && index == 2 || island == IslandList[1] && index == 1) {
			index++;
			index++;
		}
	}


	
	void Shake()
	{
		// A single random vertical offset in [-shakeRange, shakeRange] is added to every pooled
		// island, active or not, and the offsets build up frame after frame with no reset.
		float random = Random.Range(-shakeRange, shakeRange);
		Vector3 newSpeedShake = new Vector3 (0.0f, random, 0.0f);

		foreach (GameObject Island in IslandList) {
			Island.transform.position += newSpeedShake;
		}
	}

	void HideMovingIsland()
	{
		// If any cut-scene island is active, every pooled island is deactivated.
		foreach (GameObject island in CutSceneIslands) {
			if (island.activeSelf) {
				foreach (GameObject active in IslandList) {
					active.SetActive (false);
				}
				break;
			}
		}	
	}
	void ResetBoatPosition(bool isfirstChange)
	{
		// needRecord is set at the end and cleared at the next cut-scene start, so this runs once
		// per finish wave.
		if (needRecord) {
			return;
		}
		// The first finish wave moves the boat to secondPlace and later ones to thirdPlace, with
		// players placed 30 units above it; the main camera is parented to the local player while
		// players move so it follows, then detached and its position handed to TopviewCamera.
		if (isfirstChange) {
			boat.transform.position = secondPlace;
			//update player position
			int i = 0;
			Camera.main.transform.parent = LocalPlayer.GetInstance().GetTransform();
			foreach(GameUnit player in GameWorld.GetInstance().GetPlayerList()){
				player.GetTransform().position = secondPlace + new Vector3(0, 30, 0);
				i++;
			}
			Camera.main.transform.parent = null;
			TopviewCamera.GetInstance ().SetCameraLastPosition (Camera.main.transform.position);
		} else {
			boat.transform.position = thirdPlace;
			//update player position
			int i = 0;
			Camera.main.transform.parent = LocalPlayer.GetInstance().GetTransform();
			foreach(GameUnit player in GameWorld.GetInstance().GetPlayerList())
			{
				player.GetTransform().position = thirdPlace + new Vector3(0,30,0);
				i++;
			}
			Camera.main.transform.parent = null;
			TopviewCamera.GetInstance ().SetCameraLastPosition (Camera.main.transform.position);
		}
		needRecord = true;
	}

	void CheckWave()
	{
		// These finish waves are checked every frame while active; the needRecord, hasModifyRotate
		// and hasModifyToThelast guards keep the relocation steps from repeating.
		if (EnemySpawnManager.GetInstance ().isInWhichWave ("cut scene1 finish")) {
			CutSceneIslands [0].SetActive (false);
			ResetBoatPosition (true);
			boat.animation.clip = boat.animation.GetClip ("fly02");
			RotateShipSonObject ();
		} else if (EnemySpawnManager.GetInstance ().isInWhichWave ("cut scene2 finish")) {
			CutSceneIslands [1].SetActive (false);
			ResetBoatPosition (false);
			boat.animation.clip = boat.animation.GetClip ("fly03");
			TurnAllToLastPlace ();
		} else if (EnemySpawnManager.GetInstance ().isInWhichWave ("cut scene3 finish")) {
			CutSceneIslands [2].SetActive (false);
			ResetBoatPosition (false);
		}

		
		if (needRecord) {
			if( EnemySpawnManager.GetInstance().isInWhichWave("cut scene1") || 
			    EnemySpawnManager.GetInstance().isInWhichWave("cut scene2") ||
			    EnemySpawnManager.GetInstance().isInWhichWave("cut scene3") 
			   )
			{
				// Saves each player's position at cut-scene start into playerOriginPositions,
				// which has room for three players.
				needRecord = false;
				int i = 0;
				foreach(GameUnit player in GameWorld.GetInstance().GetPlayerList())
				{
					playerOriginPositions[i] = player.GetTransform().position;
					i++;
				}
			}
		}
	}

	void RotateShipSonObject()
	{
		if (!hasModifyRotate) {
			// All boat children except the last four turn 270 degrees about x while the boat turns
			// -270, and the spawn points shift by the boat's move from its start to secondPlace.
			for(int i = 0; i < boat.transform.childCount - 4; ++i)
			{
				boat.transform.GetChild(i).transform.Rotate(new Vector3(270.0f, 0.0f, 0.0f));
			}
			boat.transform.Rotate (new Vector3(-270.0f,0.0f,0.0f));

			foreach (GameObject Island in IslandSpawnList) {
				Island.transform.position += secondPlace - OriginPosition;
			}

			foreach (GameObject hide in needHide) {
				hide.SetActive(false);
			}
			
			foreach (GameObject show in needShow) {
				show.SetActive(true);
			}
			hasModifyRotate = true;
		}
	}
	public	void TurnAllToLastPlace()
	{
		if (!hasModifyToThelast) {
			foreach (GameObject island in IslandSpawnList) {
				// Together with RotateShipSonObject's shift, spawn points end at their original
				// positions plus thirdPlace - OriginPosition.
				island.transform.position += thirdPlace - secondPlace;
			}
			hasModifyToThelast = true;
		}
	}

	public void LastIslandsMove()
	{
		if (isLastIslandsMoved) {
			// Once armed, the third cut-scene island keeps moving along +z at speed each frame
			// while in CUTTING.
			CutSceneIslands [2].transform.position = CutSceneIslands [2].transform.position + Time.deltaTime * speedVector;
		}
		if (checkTime != 0.0f) {
			// Starts that movement TimeOfIslandMove seconds after the island appeared and disarms
			// the timer.
			if (Time.time - checkTime > TimeOfIslandMove) {
				isLastIslandsMoved = true;
				checkTime = 0.0f;
			}
		}
	}

	public void Restart()
	{
		// Puts boat children back to the rotation and visibility recorded in Awake.
		for(int i = 0; i < mReset.Length; ++i)
		{
			mReset[i].localRotation = mInitRotation[i];
			mReset[i].gameObject.SetActive(mInitVisible[i]);
		}
		int iIndex = 0;
		for(int i = 0; i < IslandSpawnList.Count; ++i)
		{
			IslandSpawnList[i].transform.position = mIslandOriginalPositionList[iIndex++];
		}

		for(int i = 0; i < CutSceneIslands.Count; ++i)
		{
			CutSceneIslands[i].transform.position = mIslandOriginalPositionList[iIndex++];
		}

		// Enabling fly01 at time 0 with full weight and sampling poses the boat at the clip's
		// first frame before the clip is disabled and stopped.
		boat.animation.clip = boat.animation.GetClip("fly01");
		boat.animation["fly01"].time = 0.0f;
		boat.animation["fly01"].enabled = true;
		boat.animation["fly01"].weight = 1;
		boat.animation.Sample();
		boat.animation["fly01"].enabled = false;
		boat.animation.Stop();

		boat.transform.position = OriginPosition;
		boat.transform.rotation = mOriginRotation;
		isLastIslandsMoved = false;
		checkTime = 0.0f;

		// Start resets the state machine, cut-scene index, guards and the first island.
		Start();
	}
}
