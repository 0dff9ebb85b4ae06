/*
 * Singleton that spawns and tracks pooled pickup objects when enemies die or chests open, and
 * decides whether a killed creature hands the player a summon stone. SpawnItem picks a prefab and
 * amount per LootType, allocates it from ObjectPool, records it in mLootList and starts its motion
 * through LootScript.init. OnLoot, the two chest methods and SpwanVenus all go through that
 * pool-and-list path, and Clean returns every recorded object. Summon stone odds depend on call
 * order: Init seeds a countdown from the loot-rate table, RefreshInBeginBattle at each battle
 * start may arm a forced drop, CheckSummonStone counts down, and SummomZombie reads and updates
 * that state on each kill.
 */
using UnityEngine;
using System.Collections.Generic;


public class LootManager {
	/// <summary>
	/// Every object spawned through this manager, kept so Clean can hand them back to the pool.
	/// </summary>
	List<GameObject> mLootList = new List<GameObject>();
    /// <summary>
    /// The Venus pickups within mLootList, searched by uid in Pickup.
    /// </summary>
    List<GameObject> mAllVenus = new List<GameObject>();
    /// <summary>
    /// Rate table read from GameWorld in Init; every drop path reads it, so Init must run before
    /// any spawn or summon stone check.
    /// </summary>
    private LootRate mLootRate;
    /// <summary>
    /// Fraction taken off the summon stone drop rate; it grows by SummonStoneMinusRate after each
    /// stone and resets to 0 in RefreshInBeginBattle, e.g. 0.25 turns a 0.2 rate into 0.15.
    /// </summary>
    private float summonStoneRateMinus;
    /// <summary>
    /// Countdown of CheckSummonStone calls made without a stone; once it reaches 0, the next
    /// RefreshInBeginBattle arms a forced drop.
    /// </summary>
    private int summonStoneDropLevelTimer;
    /// <summary>
    /// Set when a stone drops and cleared at battle start; while set, CheckSummonStone leaves the
    /// countdown alone.
    /// </summary>
    private bool hasDropedSummonStone;
    /// <summary>
    /// Number of eligible kills (nonzero rate) still to skip before the forced drop fires.
    /// </summary>
    private int dropStoneTimer;
    /// <summary>
    /// True while a forced drop is pending; cleared once it fires.
    /// </summary>
    private bool mustDrop;

    public LootManager() {
    }

    /// <summary>
    /// Created once when the type loads; GetInstance returns this instance.
    /// </summary>
    static LootManager ME = new LootManager();

    /** 
    *  Get LootManager instance
    */
    public static LootManager GetInstance() {
        return ME;
    }

	/** 
    *  Init something
    */
	public void Init() {
		// Must come before the timer roll below, which reads the must-drop min and max from this
		// table.
		mLootRate = GameWorld.GetInstance().CreatureParam.LootRate;

		RandomTheSummonStoneTimer();

		mLootList.Clear();
	}

    public void RefreshInBeginBattle()
    {
        // Each battle starts with the full drop rate.
        summonStoneRateMinus = 0;
        // Once the countdown has run out, this battle gets a forced drop armed.
        if (summonStoneDropLevelTimer <= 0)
        {
            MustGiveSummonStone();
        }
        hasDropedSummonStone = false;
    }

    public void CheckSummonStone()
    {
        if (!hasDropedSummonStone)
        {
            // Counts one more check without a stone.
            summonStoneDropLevelTimer--;
            // Clamping keeps repeated calls from driving it below 0, so the <= 0 test at battle
            // start still matches.
            if (summonStoneDropLevelTimer < 0)
                summonStoneDropLevelTimer = 0;
        }
    }

    //-2012.11.07 .add loot type
    /**
    * Spawn item which will be looted by player
    */
    public GameObject SpawnItem(LootType lootType, Vector3 pos, Enemy enemy) {

        // Resolves a prefab path and an amount from lootType, then allocates, records and launches
        // the object. Money and Ore read enemy.Level, so they need a non-null enemy; the other
        // types work with null, as SurvivalChest and SpwanVenus pass. Venus and SummonStone keep
        // amount 0.
        float amount = 0f;
        string lootPath = string.Empty;
        switch (lootType) {
            case LootType.Money:
                // A non-boss coin carries the level value split by Divid, since OnLoot rolls up to
                // Divid coins per kill.
                amount = GetMoneyAmountWithLevel(enemy.Level)/mLootRate.Divid;//the target enemy level
                if (enemy.IsBoss())
                {
                    // A boss's whole payout is divided evenly over the GetBossMoneyAmount coins
                    // OnLoot spawns for it, e.g. 300 over 5 coins gives 60 each.
                    amount = GameWorld.GetInstance().CreatureParam.GetBossKilledMoney(enemy.CreatureType);
                    int bossMoneyCountInWave = GameWorld.GetInstance().CreatureParam.GetBossMoneyAmount(enemy.CreatureType);
                    amount /= bossMoneyCountInWave;
                }
                lootPath = "Loot/money";
                break;

            case LootType.Enegy:
                amount = mLootRate.HealthRuneHpAmount;
                lootPath = "Loot/health_rune";
                break;

            case LootType.Item:
                amount = mLootRate.HealthBottleHpAmount;
                lootPath = "Loot/health_bottle";
                break;
            case LootType.Ore:
                amount = GetOreAmountWithLevel(enemy.Level);//the target enemy level
                lootPath = "Loot/Ore";
                break;
            case LootType.ConversionPotion:
                amount = 1f;
                lootPath = "Loot/ConvertionPotion";
                break;
            case LootType.Venus:
                lootPath = PrefabName.LOOT_VENUS;
                break;
            case LootType.SummonStone:
                lootPath = PrefabName.LOOT_SUMMON_STONE;
                break;
            default:
                break;
        }

        GameObject dropItem = null;

		dropItem = ObjectPool.sGetInstance().Allocate(lootPath, false);

        //Save to list
        mLootList.Add(dropItem);

        // The pooled prefab must carry a LootScript or subclass component.
        LootScript loot = dropItem.GetComponent<LootScript>();

        // size scales the random sideways launch speed in LootScript.init, so boss drops scatter
        // over ±12.5 instead of ±5.
        if (enemy != null && enemy.IsBoss())
        {
            loot.init(pos, amount, 25);
        }
        else
        {
            loot.init(pos, amount, 10);
        }
        return dropItem;
    }

    public void OnLoot(Vector3 pos, Enemy enemy)
    {
        // Arena bosses drop nothing at all, not even money.
        if ( GameApp.GetInstance().GetGameMode().IsPlayingArenaSubMode() && enemy.IsBoss() )
        {
            return;
        }


        // One roll is reused for ore, health rune, health bottle and potion, so those drops are
        // linked: a roll under the smallest rate also passes every larger one, e.g. rnd 0.05 with
        // OreRate 0.1 and HealthRuneRate 0.2 gives both.
        float rnd = UnityEngine.Random.value;

        float dropRate = mLootRate.Money;
        if (enemy.IsBoss())
        {
            if ( enemy.CreatureType == ECreatureType.DRAGON )
            {
                // Dragon drops take the player's height, so their landing height in LootScript is
                // measured from the player's ground level.
                pos.y = LocalPlayer.GetInstance().GetPosition().y;
            }
            // Bosses spawn exactly GetBossMoneyAmount coins with no roll.
            for ( int i = 0; i < GameWorld.GetInstance().CreatureParam.GetBossMoneyAmount(enemy.mCreatureType); ++i )
            {
                SpawnItem( LootType.Money, pos, enemy );
            }
        }
        else
        {
            // Non-boss money is Divid independent rolls against the Money rate; Divid 4 with rate
            // 0.5 averages 2 coins.
            for (int i = 0; i < mLootRate.Divid; i++)
            {
                if (UnityEngine.Random.value < dropRate)
                {
                    SpawnItem(LootType.Money, pos, enemy);
                }
            }
        }

        dropRate = mLootRate.OreRate;
        if (rnd < dropRate)
        {
            SpawnItem(LootType.Ore, pos, enemy);
        }

        //-2012.11.07
        if (GameApp.GetInstance().GetGameMode().IsPlayingArenaSubMode())//竞技 不需要掉落物品
        {
            return;
        }

        dropRate = mLootRate.HealthRuneRate;
        if (rnd < dropRate)
        {
            SpawnItem(LootType.Enegy, pos, enemy);
        }

        dropRate = mLootRate.HealthBottleRate;
        if (rnd < dropRate)
        {
            SpawnItem(LootType.Item, pos, enemy);
        }

        if (enemy.IsBoss())
        {
            // Potion rates are indexed by offset from KNIGHT, the first boss type, so the boss
            // types must stay in enum order, matching the array.
            int index = (int)enemy.CreatureType - (int)ECreatureType.KNIGHT;
            dropRate = (float)mLootRate.ConvertionPotionRate[index];
            if ( rnd < dropRate )
            {
                SpawnItem(LootType.ConversionPotion, pos, enemy);
            }
        }

        if (enemy.IsParameterImproved)
        {
            // The IsParameterImproved test comes first, so an improved boss opens the chest built
            // with the extra true argument; plain bosses get the other one and ordinary enemies
            // none.
            Chest chest = new Chest(GameWorld.GetInstance().LevelSetting.LevelId, GameWorld.GetInstance().LevelSetting.LevelId, enemy.GetObject(), true);
            chest.Open();
        }
        else if (enemy.IsBoss())
        {
            Chest chest = new Chest(GameWorld.GetInstance().LevelSetting.LevelId, GameWorld.GetInstance().LevelSetting.LevelId, enemy.GetObject());
            chest.Open();
        }


    }

    /** 
    * Summon a zombie with summon stone, it is a segment to check the condition of loot summon stone
    */
    public bool SummomZombie(Creature enemy)
    {
        //-tutorial 第五章刷敌人后掉落召唤石，进入returnbase后不能证明包子前，不会掉落召唤石，因为TEAM SKILL会扰乱数据
        if (TutorialEnemySpawner.IsTutorialEnemy())//-tutorial 第五章刷敌人后掉落召唤石，进入returnbase后不能证明包子前，不会掉落召唤石，因为TEAM SKILL会扰乱数据
        {
            return false;
        }

        // Relies on enum order: the small elements and the demolisher have no zombie form, so they
        // never give a stone.
        if ((enemy.CreatureType >= ECreatureType.SMALL_ELEMENT_STONE ) &&
            (enemy.CreatureType <= ECreatureType.DEMOLISHER ))
        {
            //不会掉落boss
            return false;
        }
        if (enemy.IsBoss())//伪清除boss id  逻辑bug
        {
            return false;
        }

        // Returns true only when a stone was handed straight to the player through Pick; no pickup
        // object is spawned on this path.
        if (GameApp.GetInstance().GetGameMode().IsPlayingArenaSubMode())//竞技
        {
            // In arena sub mode the level comes from InfinityLevel, with -1 meaning no stone; a
            // valid level becomes the star level.
            int lvResult = InfinityLevel.sInstance.GetZombieLootLevel(enemy);
            if ( lvResult != -1)
            {
                ZombieSummonStone newSummon = new ZombieSummonStone();
                newSummon.Set(enemy);
                newSummon.mStarsLevel = (byte)lvResult;
                LocalPlayer.GetInstance().Pick(newSummon);
                return true;
            }
        }
        else
        {
            GameWorld gameworld = GameWorld.GetInstance();
            float dropRate;

            if (enemy.IsParameterImproved)
            {
                dropRate = mLootRate.EliteZombieRate;
            }
            else
            {
                // Other enemies use the per-level, per-type rate from the creature table.
                dropRate = gameworld.CreatureParam.GetDropSummonStoneRate(gameworld.LevelSetting.LevelId, enemy.CreatureType);
            }

            dropRate *= 1 - summonStoneRateMinus;

            // A pending forced drop counts down only kills whose rate is nonzero; when
            // dropStoneTimer reaches 0 that kill's rate becomes 1. E.g. a timer of 3 makes the
            // fourth eligible kill drop for sure.
            if (mustDrop && dropRate != 0)
            {
                if (dropStoneTimer == 0)
                {
                    dropRate = 1;
                    mustDrop = false;
                }
                else
                {
                    dropStoneTimer--;
                }
            }

            if (enemy.IsParameterImproved)
            {
                dropRate = mLootRate.EliteZombieRate;

            }

            if (UnityEngine.Random.value < dropRate)
            {
                // A drop marks the battle, rerolls the countdown and lowers the odds for later
                // kills in this battle.
                this.hasDropedSummonStone = true;
                RandomTheSummonStoneTimer();
                summonStoneRateMinus += gameworld.CreatureParam.LootRate.SummonStoneMinusRate;
                ZombieSummonStone newSummon = new ZombieSummonStone();
                newSummon.Set(enemy);

                // Only IsParameterImproved enemies get an advanced skill in ZombieSummonStone.Set,
                // so their stones start at star level 1.
                if (newSummon.mAdvancedPassiveSkill != ESkillType.TeamSkillNone)//怪物有高级技能的时候设置为更大
                {
                    newSummon.mStarsLevel = 1;
                }
                else
                {
                    newSummon.mStarsLevel = 0;
                }
                LocalPlayer.GetInstance().Pick(newSummon);
                return true;
            }

        }

        return false;
    }

	/// <summary>
	/// Integer Random.Range excludes the max, so the count lies from SummonStoneMustDropMin to one
	/// below SummonStoneMustDropMax; a 0 is bumped to 1 so at least one CheckSummonStone call is
	/// needed.
	/// </summary>
	private void RandomTheSummonStoneTimer()
    {
        summonStoneDropLevelTimer = UnityEngine.Random.Range(mLootRate.SummonStoneMustDropMin, mLootRate.SummonStoneMustDropMax);
        if (summonStoneDropLevelTimer == 0)
        {
            summonStoneDropLevelTimer++;
        }
    }

    private void MustGiveSummonStone()
    {
        // Picks which eligible kill of the battle gets the forced stone, from 0 up to one less
        // than the whole human enemy count, and arms mustDrop.
        int area = 0;
        area = EventParameter.GetInstance().GetWholeHumanEnemyNumber();
        UnityEngine.Debug.Log(area);
        dropStoneTimer = UnityEngine.Random.Range(0, area);
        mustDrop = true;
    }

	//Get value from the loot rate table
    private int GetMoneyAmountWithLevel(int level)
    {
        // Linear in level from the level-1 base, e.g. base 10 and step 5 give 20 at level 3.
        return mLootRate.MoneyAmountLevel1 + (level - 1) * mLootRate.MoneyIncreaseEveryLevel;
    }

    private int GetOreAmountWithLevel(int level)
    {
        // Same linear form as money, using the ore columns.
        return mLootRate.OreAmountLevel1 + (level - 1) * mLootRate.OreIncreaseEveryLevel;
    }

	private void addLoot(GameObject loot) {
    }

    /** 
    * Clean current loot
    */
    public void Clean() {
        
        // Venus objects leave mLootList first so the second loop does not return them to the pool
        // a second time.
        foreach (GameObject entity in mAllVenus) {
            mLootList.Remove(entity);
            ObjectPool.sGetInstance().Deallocate(entity);
        }
        mAllVenus.Clear();
        

        // 回收
        foreach (GameObject entity in mLootList)
        {
            ObjectPool.sGetInstance().Deallocate(entity);
        }
        mLootList.Clear();
    }

    /// <summary>
    /// Venus goes into mAllVenus as well so Pickup can find it by uid; owner, uid and velocity come
    /// later through LootVenus.Set on the returned component.
    /// </summary>
    public LootVenus SpwanVenus(Vector3 pos)
    {
        GameObject venusEntity = SpawnItem(LootType.Venus, pos, null);
        mAllVenus.Add(venusEntity);
        return venusEntity.GetComponent<LootVenus>();
    }

    /// <summary>
    /// Returns the first Venus with a matching uid to the pool and drops it from both lists; the
    /// loop breaks right after removing, so it never keeps iterating the changed list. An unknown
    /// uid does nothing.
    /// </summary>
    public void Pickup(int uid) {
        foreach (GameObject venusEntity in mAllVenus) {
            LootVenus loot = venusEntity.GetComponent<LootVenus>();
            if (loot.GetUid() == uid) {
                ObjectPool.sGetInstance().Deallocate(venusEntity);
                mLootList.Remove(venusEntity);
                mAllVenus.Remove(venusEntity);
                break;
            }
        }
    }

    /// <summary>
    /// Each axis gets a magnitude from 5 to 15; Range(0,5) yields 0 to 4, so x is positive for 3 of
    /// the 5 values and y for 2 of the 5.
    /// </summary>
    public Vector2 CalculateVelocity() {

        float x = UnityEngine.Random.RandomRange(0.5f, 1.5f)*10;
        x = x * (UnityEngine.Random.Range(0,5)<=2? 1:-1);
        float y = UnityEngine.Random.RandomRange(0.5f, 1.5f) * 10;
        y = y * (UnityEngine.Random.Range(0, 5) > 2 ? 1 : -1);
        return new Vector2(x, y);
    }

    //-2012.10.15 .add loot gold
    /**
    * Spawn gold in chest
    */
    public void sMoneyInChest(int amount, int depart, int size, Vector3 pos)
    {
        // Splits amount into depart coins with integer division, so any remainder is not paid out,
        // e.g. 10 over 4 gives four coins of 2; size is the scatter passed to LootScript.init.
        for (int i = 0; i < depart; i++)
        {
            string lootPath = "Loot/money";


            GameObject dropItem = ObjectPool.sGetInstance().Allocate(lootPath, false);

            //Save to list
            mLootList.Add(dropItem);

            LootScript loot = dropItem.GetComponent<LootScript>();

		    loot.init(pos, amount/depart, size);

        }

    }

    //-2012.10.15 .add loot ore
    /**
    * Spawn ore in chest
    */
    public void sOreInChest(int amount, int size, Vector3 pos)
    {
        // A single ore pickup carries the whole amount and is launched with a fixed spread of 10.
        string lootPath = "Loot/Ore";


        GameObject dropItem = ObjectPool.sGetInstance().Allocate(lootPath, false);

        //Save to list
        mLootList.Add(dropItem);

        LootScript loot = dropItem.GetComponent<LootScript>();

        loot.init(pos, amount, 10);

    }
};
