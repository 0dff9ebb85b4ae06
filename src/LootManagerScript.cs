using UnityEngine;

public class LootManagerScript : MonoBehaviour {

    public float dropRate = 1f;

    public LootManagerScript (){
	}

    /**
     * Start automaticlly
     */
	void Start () {
		
	}
	
    /**
     * Update per frame automaticlly
     */
	void Update () {
		
	}

    /**
     * Spawn item
     */
    void SpawnItem(LootType itemType) {
		
    }

    /**
     * Call when enemy died, call spawn item
     */
    public void OnLoot() {

        float rnd = UnityEngine.Random.value;

        float dropRate = this.dropRate;
        // Random.value lies in 0..1, so dropRate works as a chance: 0 never passes.
        if (rnd < dropRate) {

            rnd = UnityEngine.Random.value;
            UnityEngine.Debug.Log("OnLoot..DropRate"+rnd);
            float tmpRand = 0;
        }
    }
}
