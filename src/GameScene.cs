/*
 * Singleton registry of the live battle objects: regular enemies keyed by a unique name,
 * demolisher gear units, and bullets pooled under one persistent folder object. Begin preloads
 * pooled prefabs and effects before play, and Update, FixedUpdate and LateUpdate then step
 * enemies, gear and bullets. Removals requested through RemoveEnemy wait until LateUpdate, and new
 * bullets wait until the next bullet merge in Update. Restart deactivates everything but keeps the
 * containers, while End also empties the bullet lists, releases the object pool and frees unused
 * assets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameScene
{
    /// <summary>
    /// Regular enemies keyed by a name that AddEnemy makes unique; the same name is written back
    /// into Enemy.Name.
    /// </summary>
    private Dictionary<String, Enemy> enemyList = null;
    /// <summary>
    /// Names queued by RemoveEnemy; they are acted on only in LateUpdate, so the dictionaries are
    /// not changed while Update or FixedUpdate enumerate them.
    /// </summary>
    private List<String> mEnemyToRemoveList = null;

    /// <summary>
    /// Holds DEMOLISHER enemies stored as GameUnit; they are updated and removed separately and get
    /// no player hit timers.
    /// </summary>
    private Dictionary<String, GameUnit> mGearList = new Dictionary<string, GameUnit>();

    /// <summary>
    /// Persistent parent for every bullet, created by Init; Init must run before AddBullet or
    /// DeactivateGameUnit, which both use it.
    /// </summary>
    private GameObject mBulletFolder = null;
    private List<Bullet> BulletList = null;
    /// <summary>
    /// Bullets created by AddBullet wait here until UpdateBullets merges them, so AddBullet never
    /// grows BulletList directly.
    /// </summary>
    private List<Bullet> ToAddBulletList = new List<Bullet>();

    private bool mIsInitialized = false;

    private GameScene()
	{
        enemyList = new Dictionary<String, Enemy>();
        mEnemyToRemoveList = new List<string>();
        BulletList = new List<Bullet>();
        mIsInitialized = false;
	}

    /// <summary>
    /// Created eagerly when the class is first used; with the private constructor this is the only
    /// instance.
    /// </summary>
    private static GameScene ME = new GameScene();
    public static GameScene GetInstance()
    {
        return ME;
    }

    public int LevelId = 1;
    /// <summary>
    /// Recounted from zero at the start of every Update as the number of active, non-boss enemies
    /// in their attack state.
    /// </summary>
    public int AttackEnemyNum = 0;

    public void Init() 
    {
        // The flag makes Init safe to call repeatedly; only the first call creates the folder.
        if (!mIsInitialized)
        {
            mBulletFolder = new GameObject("BulletFolder");
            // Kept across scene loads so pooled bullets parented to it survive a level change.
            GameObject.DontDestroyOnLoad(mBulletFolder);

            mIsInitialized = true;
        }
    }

    /// <summary>
    /// called before the game start
    /// </summary>
    public void Begin() 
    {
        Init();

        //all enemies need to be preloaded when the game starts.
        Dictionary<ECreatureType, int> typeNumDic = EventParameter.GetInstance().GetAllEnemyType();
        // For each enemy type that passes the check below, preallocates as many pooled instances
        // as the count reported for that type.
        foreach (KeyValuePair<ECreatureType,int> kvp in typeNumDic)
        {
            if (kvp.Key == ECreatureType.SOLDIER_ENEMY || kvp.Key == ECreatureType.SLAYER_ENEMY || kvp.Key == ECreatureType.SLAYER_ENEMY)
            {
                ObjectPool.sGetInstance().PreAllocate(ResDatabase.GetInstance().Get(kvp.Key), kvp.Value);
            }
        }

		//Hack for pre-loading the claw spider resource.
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/vfx_Player_ClawAttack01", 1);
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/vfx_Player_ClawAttack02", 1);
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/vfx_Player_ClawAttack03", 1);
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/vfx_Player_ClawAttack04", 1);
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/vfx_Player_ClawAttack05", 1);

		// Preallocate the damage hit vfx
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/ZB_Hit_001", 1);
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/ZB_CritHit_001", 1);
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/ZB_MagicReady_001", 1);
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/ZB_Stun_001", 1);
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/ZB_Infection_001", 1);
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/ZB_ZS_Power_001", 1);

		// Preallocate level up VFX
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/vfx_Player_SpecialAttack", 1);

		// Preallocate dust burst effect
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/vfx_dust_particle", 1);

		// Preallocate warp VFX
		ObjectPool.sGetInstance().VFXPreAllocate("ZB_effect/vfx_arcmage_move01", 5);

		// Preallocated loot object.
		ObjectPool.sGetInstance().PreAllocate("Loot/health_bottle", 6);
		ObjectPool.sGetInstance().PreAllocate("Loot/money", 1);
		ObjectPool.sGetInstance().PreAllocate("Loot/health_rune", 1);
		ObjectPool.sGetInstance().PreAllocate(PrefabName.SPRAY_BULLET, 2);
        ObjectPool.sGetInstance().PreAllocate(PrefabName.LOOT_VENUS, 6);

        // Collects garbage after the burst of allocations above, before streaming starts.
        System.GC.Collect();

        // Streaming is optional and starts only when a StreamingManager instance exists.
        if (StreamingManager.sInstance != null)
        {
            StreamingManager.sInstance.StartStreamming();
        }
    }

    public void Restart()
    {
        // Deactivation leaves enemies and gear in their dictionaries; only names already queued
        // for removal are removed by the LateUpdate call below.
        foreach (Enemy enemy in enemyList.Values)
        {
            enemy.Deactivate();
        }

        foreach (GameUnit unit in mGearList.Values)
        {
            unit.Deactivate();
        }

        //Clean up the bullet
        foreach (Bullet bullet in BulletList)
        {
            // Bullets are only hidden and stay in BulletList, so AddBullet can reuse them as
            // inactive entries.
            bullet.GetObject().SetActive(false);
        }
        // Queued new bullets are dropped without ever being merged into BulletList.
        ToAddBulletList.Clear();

        // Flushes pending removals and runs each remaining enemy's LateUpdate once.
        LateUpdate();
        VFXManager.GetInstance().End();
    }

    /// <summary>
    /// called after the game ends
    /// </summary>
    public void End() 
    {
        foreach (Enemy enemy in enemyList.Values)
        {
            enemy.Deactivate();
        }

        foreach (GameUnit unit in mGearList.Values)
        {
            unit.Deactivate();
        }

        // Runs before the bullet lists are cleared, so queued enemies are still unlinked from
        // players and destroyed.
        LateUpdate();
        BulletList.Clear();
        ToAddBulletList.Clear();

        VFXManager.GetInstance().End();
        ObjectPool.sGetInstance().ReleaseAll();

        if (StreamingManager.sInstance != null)
        {
            StreamingManager.sInstance.CleanAll();
        }

        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public void AddEnemy(String enemyName, Enemy enemy)
    {
        // Demolishers are tagged and stored as gear only; they skip the unique-name step, so
        // Dictionary.Add throws if that name is already in mGearList.
        if (enemy.mCreatureType == ECreatureType.DEMOLISHER)
        {
            enemy.GetObject().tag = "Demolisher";
            mGearList.Add(enemyName,enemy);
        }
        else
        {
            // Makes the key unique by appending a counter: if "Grunt" and "Grunt0" are taken, the
            // loop tries "Grunt1", which becomes the name.
            if (enemyList.ContainsKey(enemyName))
            {
                int id = 0;
                String newName = enemyName + id;
                while (enemyList.ContainsKey(newName))
                {
                    id++;
                    newName = enemyName + id;
                }

                enemyName = newName;
            }

            // The possibly renamed key is stored on the enemy, so callers can pass Enemy.Name to
            // RemoveEnemy or FindEnemy.
            enemy.Name = enemyName;

            enemyList.Add(enemyName, enemy);

            // add enemies into every player's enemyAttackList
            List<GameUnit> players = GameWorld.GetInstance().GetPlayerList();
            // Links are made both ways: each player tracks the new enemy and the enemy tracks each
            // player.
            foreach (GameUnit player in players)
            {
                player.AddEnemyCheckHitTimer(enemy);
                enemy.AddEnemyCheckHitTimer(player);
            }
            
        }
    }

    public void RemoveEnemy(String enemyName)
    {
        // Removal is deferred: the name is only queued here and acted on in the next LateUpdate; a
        // null name is logged and ignored.
        if (enemyName == null)
        {
            Debug.Log("RemoveEnemy with name null");
        }
        else
        {
            mEnemyToRemoveList.Add(enemyName);
        }
    }

    public Enemy FindEnemy(String enemyName)
    {
        // Looks only in enemyList, so gear units are never found here; a missing name logs a
        // warning and returns null.
        if (enemyList.ContainsKey(enemyName))
        {
            return enemyList[enemyName];
        }
        else
        {
            Debug.LogWarning("Could not find enemy: " + enemyName);
            return null;
        }
    }

    public GameUnit FindGameUnit(String GameUnitName)
    {
        // Searches regular enemies by key, then players by their Name; gear is not searched, and
        // null is returned when nothing matches.
        if (enemyList.ContainsKey(GameUnitName))
        {
            return enemyList[GameUnitName];
        }
        else
        {
            List<GameUnit> playerList = GameWorld.GetInstance().GetPlayerList();
            foreach (GameUnit game_unit in playerList)
            {
                if (game_unit.Name == GameUnitName)
                {
                    return game_unit;
                }
            }
        }

        return null;
    } 

    public Dictionary<String, Enemy> GetEnemies()
    {
        // Returns the live dictionary itself, so changes made by callers bypass the deferred
        // removal in LateUpdate.
        return enemyList;
    }

    public Dictionary<String, GameUnit> GetGearList()
    {
        return mGearList;
    }

    //place bullets back into object pool on unit's death
    public void DeactivateGameUnit(GameUnit unit)
    {
        // A bullet belongs to the unit when it is parented to that unit's transform; such bullets
        // move back under the folder and are hidden, so AddBullet can reuse them.
        foreach (Bullet b in BulletList)
        {
            if (b.GetObject().transform.parent == unit.GetTransform())
            {
                b.GetObject().transform.parent = mBulletFolder.transform;
                b.GetObject().SetActive(false);
            }
        }
    }

    public void AddBullet(GunElement element, GameUnit owner, ICharacterSkill skill)
    {
        // Builds a BulletInfo without setting rotation and discards the returned bullet.
        BulletInfo binfo = new BulletInfo();
        binfo.gunElement = element;
        binfo.owner = owner;
        binfo.skill = skill;

        AddBullet(binfo);
    }

    public void AddBullet(GunElement element, GameUnit owner, ICharacterSkill skill, float rotation)
    {
        BulletInfo binfo = new BulletInfo();
        binfo.gunElement = element;
        binfo.owner = owner;
        binfo.skill = skill;
        binfo.rotation = rotation;

        AddBullet(binfo);
    }

    public Bullet AddBullet(BulletInfo bulletInfo)
    {
        // Reuses the first inactive bullet whose Name matches the gun element's bullet prefab; a
        // new Bullet is created only when none matches.
        foreach (Bullet b in BulletList)
        {
            if (b.Name == bulletInfo.gunElement.BulletPrefab && b.GetObject().activeSelf == false)
            {
                b.Restart(bulletInfo);
                // Reparented to the folder because the bullet may have been left under another
                // transform.
                b.GetObject().transform.parent = mBulletFolder.transform;

                if (bulletInfo.skill.VFXName != null)
                {
                    // A reused bullet asks VFXManager to search its pool for the effect, while a
                    // new bullet below passes false for that search.
                    VFXManager.GetInstance().CreateObject(
                        bulletInfo.skill.VFXName,
                        b.GetObject().transform,
                        Vector3.zero,
                        b.GetObject().transform.forward,
                        5,
                        true,
                        true, // search in the pool
                        1.0f, 
                        1.0f);
                }

                // A looping sound plays only when the skill has one, and the gun element's bullet
                // life is passed along with it.
                if (bulletInfo.skill.Sound != ESoundName.sound_none)
                {
                    b.PlaySoundLoop(bulletInfo.skill.Sound, bulletInfo.gunElement.BulletLife, 1.0f);
                }

                return b;
            }
        }

        Bullet newBullet = new Bullet();
        newBullet.Restart(bulletInfo);

        // Queued rather than added to BulletList, so it is first updated after the next
        // UpdateBullets merge.
        ToAddBulletList.Add(newBullet);

        if (bulletInfo.skill.VFXName != null)
        {
            VFXManager.GetInstance().CreateObject(
                bulletInfo.skill.VFXName,
                newBullet.GetObject().transform,
                Vector3.zero,
                newBullet.GetObject().transform.forward,
                5,
                true,
                false, // search not in the pool
                1.0f,
                1.0f);
        }

        if (bulletInfo.skill.Sound != ESoundName.sound_none)
        {
            newBullet.PlaySoundLoop(bulletInfo.skill.Sound, bulletInfo.gunElement.BulletLife, 1.0f);
        }

        newBullet.GetObject().transform.parent = mBulletFolder.transform;

        return newBullet;
    }

    public void UpdateBullets()
    {
        // Merges bullets queued since the last call before updating, so a bullet added during the
        // loop below waits for the next call.
        foreach (Bullet newBullet in ToAddBulletList)
        {
            BulletList.Add(newBullet);
        }
        ToAddBulletList.Clear();

        foreach (Bullet b in BulletList)
        {
            b.Update();
        }
    }
    
    /// <summary>
    /// called in the Update function of game logic
    /// </summary>
    public void Update() 
    {
        AttackEnemyNum = 0;
        foreach (Enemy enemy in enemyList.Values)
        {
            if (enemy.IsActive && !enemy.IsBoss() && enemy.InAttackState())
            {
                AttackEnemyNum++;
            }
        }

        foreach (Enemy enemy in enemyList.Values)
        {
            // Updates active enemies, and also inactive ones whose IsVisibleAfterBorn is false.
            if (enemy.IsActive || !enemy.IsVisibleAfterBorn)
            {
                enemy.Update();
            }
        }

        // gear updates
        foreach (GameUnit unit in mGearList.Values)
        {
            // Gear updates only while active, after all enemies.
            if (unit.IsActive)
            {
                unit.Update();
            }
        }

        // Bullets update last, after enemies and gear.
        UpdateBullets();
    }


    public void PauseUpdate()
    {
        // While paused, only active enemies advance, and only their animation time.
        foreach (Enemy enemy in enemyList.Values)
        {
            if (enemy.IsActive)
            {
                enemy.UpdateCurrentAnimTime();
            }
        }
    }

    public void FixedUpdate()
    {
        // Every registered enemy gets FixedUpdate regardless of IsActive, and gear units get none.
        foreach (Enemy enemy in enemyList.Values)
        {
            enemy.FixedUpdate();
        }
    }

    /// <summary>
    /// called in the LateUpdate function of game logic
    /// </summary>
    public void LateUpdate()
    {
        // A queued regular enemy is unlinked from each player's hit timers, destroyed and removed;
        // otherwise a matching gear unit is destroyed and removed; unknown or repeated names fail
        // the key checks and are skipped.
        foreach (String dead_target in mEnemyToRemoveList)
        {
            if (enemyList.ContainsKey(dead_target))
            {
                // remove enemy from every player's enemyAttackList
                List<GameUnit> players = GameWorld.GetInstance().GetPlayerList();
                foreach (GameUnit player in players)
                {
                    player.RemoveEnemyCheckHitTimer(enemyList[dead_target]);
                }

                enemyList[dead_target].Destory();
                enemyList.Remove(dead_target);

            }
            else if(mGearList.ContainsKey(dead_target))
            {
                // destroy gear
                mGearList[dead_target].Destory();
                mGearList.Remove(dead_target);
            }
        }
        // Cleared only after the loop, so the list is not changed while it is enumerated.
        mEnemyToRemoveList.Clear();

        // Runs after removals, so destroyed enemies are not stepped.
        foreach (Enemy enemy in enemyList.Values)
        {
            enemy.LateUpdate();
        }
    }

    private void InitSpawnPoints()
    {

    }

    public bool HasBoss()
    {
        // Returns true on the first boss found; an empty scene returns false.
        foreach(Enemy enemy in enemyList.Values)
        {
            if(enemy.IsBoss())
            {
                return true;
            }
        }

        return false; 
    }

    public bool HasElite()
    {
        foreach (Enemy enemy in enemyList.Values)
        {
            // An enemy counts as elite when IsParameterImproved is set.
            if (enemy.IsParameterImproved)
            {
                return true;
            }
        }

        return false;
    }
}
