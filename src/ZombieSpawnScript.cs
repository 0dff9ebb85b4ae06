/*
 * While active, spawns allies of a chosen type at this object's position. Update calls Spawn after
 * a random gap when delay is negative, or after the fixed delay otherwise. It goes inactive once
 * the spawned count equals m_EnemyToSpawn. Spawn takes an object from the pool and wraps it in a
 * matching Assistant led by the local player. It then names the ally and adds it to the world.
 */
using UnityEngine;
using System.Collections.Generic;

public class ZombieSpawnScript : MonoBehaviour 
{
    public EnemyType m_EnemyType;
    public EnemySpawnStatus m_ESpawnStatus;
    protected float lastTime;
    protected byte m_EnemySpawned = 0;
    protected List<Enemy> m_SpawnedEnemyList = new List<Enemy>();
    
    public float delay = -1.0f;
    public byte m_EnemyToSpawn = 1;

	void Update()
    {
       switch (m_ESpawnStatus)
       {
           case EnemySpawnStatus.ACTIVE:
               if (delay < 0)
               {
                   // The threshold is redrawn every frame from 0.1 to 1.1 s, so the real wait is
                   // not one uniform draw.
                   if (Time.time - lastTime > UnityEngine.Random.value + 0.1f)
                   {
                       Spawn();
                       lastTime = Time.time;
                   }
               }
               else if (Time.time - lastTime > delay)
               {
                   Spawn();
               }

               // Equality ends spawning at the target count: with 3, the spawner stops right after
               // the third spawn.
               if (m_EnemySpawned == m_EnemyToSpawn)
               {
                   m_ESpawnStatus = EnemySpawnStatus.INACTIVE;
               }
               break;

           default:
               break;
       }
    }

    protected virtual void Spawn()
    {
        Vector3 pos = this.gameObject.transform.position;
        // The count and timestamp update before the object is created.
        m_EnemySpawned++;
        lastTime = Time.time;

        GameObject obj;
        Assistant res;
        switch (m_EnemyType)
        {
            case EnemyType.ZombieWarrior:
                obj = ObjectPool.sGetInstance().Allocate("Assistant/WarriorZombie", pos, this.gameObject.transform.rotation);
                res = new WarriorZombie();
                break;

            default:
                obj = ObjectPool.sGetInstance().Allocate("Assistant/Warrior", pos, this.gameObject.transform.rotation);
                res = new Assistant();
                break;
        }

        res.SetObject(obj);
        res.SetLeader(LocalPlayer.GetInstance());
        res.Init();
        int num = GameScene.GetInstance().GetEnemies().Count;
        // The parts join as text: target 2 with 5 scene enemies gives "enemy25".
        string name = "enemy" + m_EnemyToSpawn + num;
        res.Name = name;
        GameWorld.GetInstance().AddPlayer(res);
        Debug.Log(GameScene.GetInstance().GetEnemies().Count);
    }
}
