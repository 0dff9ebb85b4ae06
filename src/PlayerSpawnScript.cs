/*
 * Spawns the local player when the spawn object wakes, then wires that player into the camera and
 * game world and starts the battle. Awake first makes sure a persistent GameLauncher object
 * exists, then initialises level settings and game logic, and then calls spawn. spawn picks the
 * model from the skill tree and takes one of three routes: a pooled object, an instantiated
 * configured prefab, or a streaming request. Each route ends in PostSpawn, which does the shared
 * setup.
 */
using UnityEngine;

public class PlayerSpawnScript : MonoBehaviour
{
	private void PostSpawn(GameObject playerObject, Transform t)
	{
		// The spawn object's local position is used as the player's world position.
		playerObject.transform.position = t.localPosition;
		playerObject.transform.rotation = t.rotation;
		playerObject.name = "_LocalPlayer";
		// LocalPlayer must hold the object and be initialised before the camera and the other
		// characters are set up around it.
		LocalPlayer.GetInstance().SetObject(playerObject);
		LocalPlayer.GetInstance().Init();
		TopviewCamera.GetInstance().SetupMainCamera(LocalPlayer.GetInstance());
		GameWorld.GetInstance().SetupAllCharacters();

		if (!GameApp.GetInstance().GetGameMode().IsPlayingArenaSubMode())
		{
			//player and enemy level must be set before use in game
			GameWorld.GetInstance().LevelSetting.CalculateEnemyLevel(LocalPlayer.GetInstance().Level);
		}

		GameWorld.GetInstance().BeginBattle();
	}
	
	public void spawn()
	{
		int skillModelType = LocalPlayer.GetInstance().GetSkillTree().GetFinalSkillModelType();
		
		if (-1 != skillModelType)
		{
			GameObject skillObject = AllPlayerConfig.GetBySkillMode(skillModelType);
			if (null != skillObject)
			{
				GameObject playerObject = Instantiate(skillObject) as GameObject;
				playerObject.SetActive(true);
				playerObject.transform.parent = null;
				PostSpawn(playerObject, this.transform);
			}
			else if (null != StreamingManager.sInstance)
			{
				// The load is asynchronous, so the battle begins only when the request calls
				// PostSpawn back. When neither a prefab nor a StreamingManager exists, nothing is
				// spawned.
				SuperPlayerInStreammingRequest request = new SuperPlayerInStreammingRequest();
				request.Init(skillModelType, this.transform);
				request.OnLoadCallback = PostSpawn;
				StreamingManager.sInstance.AskRequest(request);
			}
		}
		else
		{
			string resPath = ResDatabase.GetInstance().Get(ECreatureType.PLAYER, skillModelType);
			GameObject playerObject = ObjectPool.sGetInstance().Allocate(resPath);
			{
				PostSpawn(playerObject, this.transform);
			}
		}
	}
	
	void Awake()
	{
		//make instance
		if (GameObject.Find("GameLauncher") == null)
		{
			Debug.Log("Create GameLauncher.");
			GameObject go = new GameObject("GameLauncher");
			DontDestroyOnLoad(go);
			go.AddComponent<GameLauncher>();
		}
		
		GameWorld.GetInstance().InitLevelSetting();
		
		//game logic system
		GameLogic.GetInstance().Begin();
		
		spawn();
	}
	
	// Use this for initialization
	void Start () 
	{
		GameApp.GetInstance().CreateGameScene();
	}
}
