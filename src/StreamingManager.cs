using System.Collections;
using UnityEngine;

using System.Collections.Generic;
using System;


/// <summary>
/// One entry per loaded bundle in the cache, or per extra instance made from a cached bundle, in
/// which case mAssetBundle is null.
/// </summary>
public class StreamingData
{
    public AssetBundle mAssetBundle;
    public GameObject mGameObject;
    public String mName = String.Empty;
}

/// <summary>
/// Callers set position, rotation, isElite and OnLoadCallback and call SetCreateType before
/// queueing.
/// </summary>
public class EnemyStreammingRequest : StreamingRequest
{
	public Quaternion rotation;
	public Vector3 position;
	public ECreatureType createType;
    public bool isElite;
	
	public PostLoadDelegate OnLoadCallback;
	
	public delegate void PostLoadDelegate(Enemy enemy,bool isElite);
	
	public EnemyStreammingRequest(){

	}
	
	public void SetCreateType(ECreatureType cType){
		createType = cType;
        string enemyRes = ResDatabase.GetInstance().Get(cType, -1, false);
        // Every prefab URL in this file is built under the lv1 folder, whatever the level being
        // played.
        this.name = SceneConfig.GetWWWPrefab(SeparateLevel.lv1,enemyRes);  
		Debug.Log("set create type with prefab "+ this.name);
	}

    public override void OnLoad(GameObject go)
    {
	
		// The "as Enemy" cast yields null if the created creature is not an Enemy, and the
		// callback then receives null.
		Enemy enemy = GameWorld.GetInstance().CreateCreatureWithGameObject(position,rotation,createType,go) as Enemy;  
		// OnLoadCallback must be assigned before queueing; a null delegate throws here, inside the
		// manager's coroutine.
		OnLoadCallback(enemy,isElite);
	}
	
}


/// <summary>
/// 1.UI播放时角色.
/// 2.实时播放时角色.
/// 不同的creatureType使用了相同的模型对象.所以模型初始化异常重要.
/// </summary>
public class PlayerInUIStreammingRequest : StreamingRequest
{
    public bool isAdvance;
	public Transform parent;
    public EqType weaponType;
    public EqType hatType;
    public bool isReadyToFight;

    public PostUILoadDelegate OnLoadCallback;

    public delegate void PostUILoadDelegate(GameObject go, bool isAdvance, Transform parent, EqType weaponType, EqType hatType, bool isReadyToFight);

	public PlayerInUIStreammingRequest()
	{
	}

    /// <summary>
    /// The display settings are only stored here and returned unchanged through OnLoadCallback, so
    /// the callback receives the context of the request that asked.
    /// </summary>
    public void Init(ECreatureType type, int skillModel, bool isAdvance, Transform parent, EqType weaponType, EqType hatType, bool isReadyToFight)
	{

        string enemyRes = ResDatabase.GetInstance().Get(type,skillModel,isAdvance);

        this.name = SceneConfig.GetWWWPrefab(SeparateLevel.lv1, enemyRes);  
        this.isAdvance = isAdvance;
		this.parent = parent;
        this.weaponType = weaponType;
        this.hatType = hatType;
        this.isReadyToFight = isReadyToFight;
	}

    public override void OnLoad(GameObject go)
    {
        OnLoadCallback(go, isAdvance, parent, weaponType, hatType, isReadyToFight);
    }
}

public class SuperPlayerInStreammingRequest : StreamingRequest
{
    public Transform transform;
    public PostSceneLoadDelegate OnLoadCallback;

    public delegate void PostSceneLoadDelegate(GameObject playerObject,Transform t);

    public SuperPlayerInStreammingRequest()
	{
	}

    public void Init(int skillLevel, Transform t)
	{
        // The player resource is picked by skillLevel, with the advanced flag always false.
        string characterRes = ResDatabase.GetInstance().Get(ECreatureType.PLAYER, skillLevel, false);
        this.name = SceneConfig.GetWWWPrefab(SeparateLevel.lv1, characterRes);

        transform = t;
	}

    public override void OnLoad(GameObject go)
    {
        OnLoadCallback(go, transform);
    }
}

public class StartBattlePlayerStreammingRequest : StreamingRequest
{
    public RemotePlayer remotePlayer;
    public PostStartBattleDelegate OnLoadCallback;

    public delegate void PostStartBattleDelegate(RemotePlayer rp, GameObject go);

    public StartBattlePlayerStreammingRequest()
    {
	}

    /// <summary>
    /// The caller supplies the resource name directly, with no ResDatabase lookup.
    /// </summary>
    public void Init(RemotePlayer rp, string characterRes)
    {
        this.name = SceneConfig.GetWWWPrefab(SeparateLevel.lv1, characterRes);

        remotePlayer = rp;
    }

    public override void OnLoad(GameObject go)
    {
        OnLoadCallback(remotePlayer, go);
    }
}

public class RefreshAvatorEnterFlagRequest : StreamingRequest
{
    public Player player;
    public string prefab;
    public int playerNum;

    public RefreshAvatorEnterFlagRequest()
    {
	}

    /// <summary>
    /// prefab is used both to build the URL and, later, as the argument to Player.RefreshAvatar.
    /// </summary>
    public void Init(Player p, string prefab,int playerNum)
    {
        this.player = p;
        this.prefab = prefab;
        this.playerNum = playerNum;
        this.name = SceneConfig.GetWWWPrefab(SeparateLevel.lv1, prefab);
	}

    public override void OnLoad(GameObject go)
    {
        // The avatar is replaced first, then the player is told to enter flag mode with playerNum.
        Player.RefreshAvatar(player, prefab, go);
        player.PostEnterFlagMode(playerNum);
    }
}

public class RefreshAvatorExitFlagRequest : StreamingRequest
{
    public Player player;
    public string prefab;
   
    public RefreshAvatorExitFlagRequest()
    {
    }

    public void Init(Player p, string prefab)
    {
        this.player = p;
        this.prefab = prefab;
        this.name = SceneConfig.GetWWWPrefab(SeparateLevel.lv1, prefab);
        
    }

    public override void OnLoad(GameObject go)
    {
        Player.RefreshAvatar(player, prefab, go);
        player.PostExitFlagMode();
    }
}
// A simple streamming manager which queue up all the streamming requests and create it's gameobject.
// It support the entire streamming request. You can extend the any new feature of the streamming request if you wanted.

public class StreamingManager : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake and null until this component has woken.
	/// </summary>
	public static StreamingManager sInstance = null;

    /// <summary>
    /// Keyed by the full bundle URL. Each value holds the bundle and the first object instantiated
    /// from it.
    /// </summary>
    private Dictionary<String, StreamingData> allLoadedData = new Dictionary<String, StreamingData>();
    /// <summary>
    /// Instances made from an already cached bundle. Their bundle field is null, so CleanAll only
    /// destroys their objects.
    /// </summary>
    private List<StreamingData> allAssetsData = new List<StreamingData>();
	private Queue<StreamingRequest> requests = new Queue<StreamingRequest>();
	
	
	/// <summary>
	/// DontDestroyOnLoad keeps the queue, cache and running coroutine alive across scene loads.
	/// </summary>
	void Awake () {
		sInstance = this;
		DontDestroyOnLoad(gameObject);
		StartCoroutine(Streamming());
	}

	void Start () {

	}

	void Update () {
	
	}
	
	/// <summary>
	/// Takes the same lock that Streamming, Reset and CleanAll use on the queue.
	/// </summary>
	public void AskRequest( StreamingRequest request ) {
		lock(requests){
			requests.Enqueue(request);
		}
	}
	
	IEnumerator Streamming() {
		while( true ) {
			if( requests.Count > 0 ) {
				StreamingRequest request = null;
				lock( requests ) {
					request = requests.Dequeue();
				}
                StreamingData data;
                // Cache hit: a new copy is instantiated from the cached bundle without yielding,
                // so OnLoad runs in the same frame the request is dequeued.
                if (allLoadedData.ContainsKey(request.name))
                {
                    data = new StreamingData();
                    data.mName = request.name;
                    data.mAssetBundle = null;
                    AssetBundle ab = allLoadedData[request.name].mAssetBundle;

                    data.mGameObject = UnityEngine.Object.Instantiate(ab.mainAsset) as GameObject;
                    allAssetsData.Add(data);
                }
                else
                {
				    WWW www = new WWW(request.name);
                    www.threadPriority = Global.Priority;
				    // The coroutine waits here until the load finishes, and no other request is
				    // served meanwhile.
				    yield return www;
                   
				    data = new StreamingData();
                    data.mName = request.name;
                    data.mAssetBundle = www.assetBundle;
                    if (data.mAssetBundle == null)
                    {
                        Debug.LogWarning("failed to load prefab " + request.name + " " + www.error);
                        // A failed load skips OnLoad, so that request's callback never runs. The
                        // URL is not cached, so a later request for it tries the disk again.
                        continue;
                    }

                    data.mGameObject = UnityEngine.Object.Instantiate(data.mAssetBundle.mainAsset) as GameObject;
                    // Add cannot meet a duplicate key: only this coroutine writes the cache, one
                    // request at a time, after the ContainsKey check.
                    allLoadedData.Add(data.mName,data);
                }
						
                
                // OnLoad runs synchronously in the coroutine, so an exception from it ends the
                // coroutine and no later requests are served.
                request.OnLoad(data.mGameObject);
			} else {
				// When the queue is empty it polls again every 0.1 seconds.
				yield return new WaitForSeconds(0.1f);
			}
		}
	}
	
	/// <summary>
	/// Drops only pending requests; a load the coroutine is already waiting on still completes and
	/// calls OnLoad.
	/// </summary>
	public void Reset() {
		lock( requests ) {
			requests.Clear();
		}
	}
	
	public void StartStreamming() {
        
	}

	/// <summary>
	/// After this, a request for a bundle that was loaded before reads it from disk again, because
	/// the cache is empty.
	/// </summary>
	public void CleanAll()
	{
        lock (requests)
        {
            requests.Clear();
        }


        foreach (var data in allLoadedData.Values)
        {
            if (data.mGameObject != null)
            {
                Destroy(data.mGameObject);
                data.mGameObject = null;
            }

            if (data.mAssetBundle != null)
            {
                // Unload(true) also destroys the assets that were loaded from the bundle.
                data.mAssetBundle.Unload(true);
                data.mAssetBundle = null;
            }
            
        }
        allLoadedData.Clear();


        foreach (StreamingData data in allAssetsData)
        {
            if (data.mGameObject != null)
            {
                Destroy(data.mGameObject);
                data.mGameObject = null;
            }
        }
        allAssetsData.Clear();
	}

}
