/*
 * An enemy that treats both players and every scene enemy as targets. GetTarget picks one
 * uniformly from the combined pool. Both list queries fill and return the shared
 * mTempGameUnitList, so a caller must finish with one result before the next query overwrites it.
 * Init sets up the throw-stone skill and a hidden ground marker sized from the bullet's explosion
 * radius.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class DemolisherGear : Enemy
{
	public DemolisherGear()
	{
	}

    private DemolisherThrowStoneSkill mThrowStoneSkill;

    // 技能状态
    public static CreatureState DEMOLISHER_THROW_STONE_STATE1 = new DemolisherThrowStoneState1();
    public static CreatureState DEMOLISHER_THROW_STONE_STATE2 = new DemolisherThrowStoneState2();

	public override void Init()
	{
		mCreatureType = ECreatureType.DEMOLISHER;
		
		IsNewState = true;
		
		base.Init();
		
		// Passing null as the state means this skill gets no state here; the two static
		// throw-stone states are kept apart from it.
		mThrowStoneSkill = (InitSkill(ESkillType.DemolisherThrowStone, null) as DemolisherThrowStoneSkill);
		
		Mark = ObjectPool.sGetInstance().Allocate("ZB_effect/vfx_Target");
		// x and z scale by a tenth of the explosion radius, so radius 20 gives scale 2.
		Mark.transform.localScale = new Vector3(mThrowStoneSkill.BulletInfo.BulletHitAction.ExplosionRadius * 0.1f,1,mThrowStoneSkill.BulletInfo.BulletHitAction.ExplosionRadius * 0.1f);
		Mark.SetActive(false);

		ConditionStateManager.GetInstance().InitConditionState(this);
	}


    /// <summary>
    /// 自定义
    /// 获取随机目标
    /// </summary>
    public override GameUnit GetTarget(bool force = false)
    {
        List<GameUnit> playerlist = GameWorld.GetInstance().GetPlayerList();
        Dictionary<string, Enemy> enemyList = GameScene.GetInstance().GetEnemies();
       
	    // Indexes players first, then enemies. With 3 players and 2 enemies, r runs 0 to 4, and 3
	    // and 4 pick the first and second enemy in dictionary order. With no units, Range(0, 0)
	    // returns 0, the enemy loop is empty and null is returned.
	    int r = UnityEngine.Random.Range(0,playerlist.Count + enemyList.Count);
		if(r < playerlist.Count)
		    return playerlist[r];

		int index = 0;
        foreach (Enemy enemy in enemyList.Values) {
			if(index == r - playerlist.Count){
				return enemy;
			}
			index++;
		}
        return null;
    }

    /// <summary>
    /// 自定义
    /// 获取所有玩家和敌人
    /// </summary>
    public override List<GameUnit> GetAllPotentialEnemies()
    {
        // The shared list is reset, so the result holds every player and every scene enemy with no
        // state filter.
        mTempGameUnitList.Clear();
        
        //  场景中的英雄
        foreach (GameUnit unit in GameWorld.GetInstance().GetPlayerList())
        {
            mTempGameUnitList.Add(unit);
        }

        // 场景中的小怪
        Dictionary<string, Enemy> list = GameScene.GetInstance().GetEnemies();
        foreach (Enemy enemy in list.Values)
        {
            mTempGameUnitList.Add(enemy);
        }
        return mTempGameUnitList;
    }

    /// <summary>
    /// 自定义
    /// 获取固定范围内的所有玩家和敌人
    /// </summary>
    public override List<GameUnit> GetPotentialEnemiesByDistance(Vector3 position, float distance)
    {
        mTempGameUnitList.Clear();

        //  场景中的英雄
        foreach (GameUnit unit in GameWorld.GetInstance().GetPlayerList())
        {
            // Only units in a playing state and strictly closer than distance are kept. Distance
            // is full 3D, height included.
            if (unit.InPlayingState() && (Vector3.Distance(unit.GetPosition(), position) < distance))
            {
                mTempGameUnitList.Add(unit);
            }
        }

        // 场景中的小怪
        Dictionary<string, Enemy> list = GameScene.GetInstance().GetEnemies();
        foreach (Enemy enemy in list.Values)
        {
            if (enemy.InPlayingState() && (Vector3.Distance(enemy.GetPosition(), position) < distance))
            {
                mTempGameUnitList.Add(enemy);
            }
        }
        return mTempGameUnitList;
    }
	
	
}
