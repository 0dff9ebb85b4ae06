/*
 * Runs the tutorial's enemy wave and advances the tutorial once that wave is cleared.
 * SpawnASoldier configures and enables the spawn point, and Update drives it until its status is
 * OVER. Update then waits for the scene's enemy list to empty before starting the timer, and when
 * the timer is ready it shows the next tutorial index. After the EEnergyBar2 step it deactivates
 * its own object, which makes IsTutorialEnemy false.
 */
using UnityEngine;

public class TutorialEnemySpawner : MonoBehaviour {

	public static TutorialEnemySpawner sIntance = null;
	
	public EnemySpawnPoint mSpawnPoint;

    void Awake()
    {
        // Spawning stays off and the timer paused until SpawnASoldier is called.
        mSpawnPoint.enabled = false;
		waitTimer.Pause();
        sIntance = this;
    }

	

    void OnDestroy()
    {
        sIntance = null;
    }

	// Use this for initialization
	void Start () {
	
	}

    bool needCheck = false;

    Timer waitTimer = new Timer(1);

	// Update is called once per frame
	void Update () {
		
		
		if(mSpawnPoint.enabled){
			mSpawnPoint.UpdateSpawn();
			if(mSpawnPoint.m_ESpawnStatus == EnemySpawnStatus.OVER){
				mSpawnPoint.enabled = false;
				needCheck = true;
			}
		}
		
		if(needCheck ){
			if(GameScene.GetInstance().GetEnemies().Count == 0){
				needCheck = false;
				waitTimer.Do();
			}
		}
		
		if(waitTimer.Ready()){
			
			waitTimer.Pause();
			ETutorialIndex_v37 cuo = TutorialManager.me.GetCurrentIndex();
			TutorialManager.me.ShowIfNeed( cuo + 1, 0f );
			if(cuo == ETutorialIndex_v37.EEnergyBar2){
				this.gameObject.SetActive(false);
			}
		}

	}
	
	public void SpawnASoldier(int count){
		mSpawnPoint.reset();
		// count is cast to byte, so values above 255 wrap; for example 300 becomes 44.
		mSpawnPoint.setInfo(ECreatureType.SOLDIER_ENEMY, 0.5f, (byte)count, EnemySpawnStatus.ACTIVE);
		mSpawnPoint.enabled = true;
		// Clears any pending check and pauses the timer, so a wave started mid-wait does not
		// advance the tutorial early.
		needCheck = false;
		waitTimer.Pause();
	}
	
	public static bool IsTutorialEnemy(){
		return sIntance != null && sIntance.gameObject.activeSelf;
	}
}
