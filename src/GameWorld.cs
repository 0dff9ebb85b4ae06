using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The world of the game: the profile (economy, the saved player, the fighting and stored
/// assistants, bought boosts), the configuration (creature parameters, the player's fight
/// config, online parameters), and in battle the units on the player's side, the remote players,
/// chests, chain and experience. Creates the units of every ECreatureType.
/// </summary>
public class GameWorld
{
    private static GameWorld sInstance = new GameWorld();

    public static GameWorld GetInstance()
    {
        return sInstance;
    }

    public const string CONFIG_OBJECT = "GameConfig";
    public const string CONFIG_PREFAB = "Game/GameConfig";

    public CreatureParameter CreatureParam;
    public FightConfig PlayerFightConfig;
    public OnlineParameters OnlineParameters;
    public CameraDataInfo CameraDataInfo;
    public LevelSetting LevelSetting;
    public Economic WorldEconomic;
    public UIAtlas MenuAtlas;
    public UIAtlas HUDAtlas;

    public float ComboTurnSpeedRad;
    public float ChainScaleValuePercent = 1f;
    public float ChainTimeUpPercent = 1f;
    public float MoneyIncreasePercent = 1f;
    public int SurvivalWaveCount;
    public int SurvivalWaveBeginCount;

    public List<EquipSaveData> GainsFromChest = new List<EquipSaveData>();
    // Index 0 the player, 1 and 2 the fighting assistants: before the battle and at its end.
    public SerializedRole[] PlayerRecord = new SerializedRole[Global.MAX_ASSISTANT_NUM + 1];
    public SerializedRole[] PlayerEndRecord = new SerializedRole[Global.MAX_ASSISTANT_NUM + 1];

    private SerializedPlayer mSerializedPlayer;
    private List<SerializedAssistant> mAssistantFighting = new List<SerializedAssistant>();
    private List<SerializedAssistant> mAssistantRepo = new List<SerializedAssistant>();
    private List<string> mUsedNames = new List<string>();

    private LocalPlayer mLocalPlayer;
    private List<GameUnit> mPlayerList = new List<GameUnit>();
    private List<Assistant> mSparePlayerList = new List<Assistant>();
    private List<RemotePlayer> mRemotePlayers = new List<RemotePlayer>();
    private Dictionary<Assistant, SerializedAssistant> mFightingUnits = new Dictionary<Assistant, SerializedAssistant>();
    private List<GameUnit> mTempUnits = new List<GameUnit>();
    private List<Chest> mChestList = new List<Chest>();
    private List<FirstWaveReward> mFirstRewards = new List<FirstWaveReward>();
    private int mDeadTimes;

    private GameWorld()
    {
        WorldEconomic = new Economic();
        mSerializedPlayer = new SerializedPlayer();
    }

    #region start and profile

    /// <summary>
    /// Takes the configuration from the object "GameConfig" (made from the prefab Game/GameConfig
    /// if the scene has none) and makes an empty profile for the save to be read into, with no
    /// units.
    /// </summary>
    public void Init()
    {
        GameObject config = GameObject.Find(CONFIG_OBJECT);
        if (config == null)
        {
            config = Object.Instantiate(Resources.Load(CONFIG_PREFAB)) as GameObject;
            config.name = CONFIG_OBJECT;
            Object.DontDestroyOnLoad(config);
        }

        CreatureParam = config.GetComponent<CreatureParameter>();
        if (CreatureParam != null)
        {
            CreatureParam.Init();
            // The range checks read squared ranges, which the creature data leaves to be worked out.
            foreach (CreatureParam param in CreatureParam.mCreatureParams)
            {
                for (int i = 0; i < 4; i++)
                {
                    param.mParams[(int)EParamName.DETECT_RANGE_SQR + i] = param.mParams[(int)EParamName.DETECT_RANGE + i] * param.mParams[(int)EParamName.DETECT_RANGE + i];
                }
            }
        }
        PlayerFightConfig = config.GetComponent<FightConfig>();
        if (PlayerFightConfig != null)
        {
            PlayerFightConfig.Init();
        }
        OnlineParameters = config.GetComponent<OnlineParameters>();
        OnlineParameters.sInstance = OnlineParameters;
        CameraDataInfo = config.GetComponent<CameraDataInfo>();
        LevelIfoSetting levelInfo = config.GetComponent<LevelIfoSetting>();
        if (levelInfo != null)
        {
            levelInfo.Init();
        }

        WorldEconomic = new Economic();
        mSerializedPlayer = new SerializedPlayer();
        mAssistantFighting.Clear();
        mAssistantRepo.Clear();
        mPlayerList.Clear();
        mSparePlayerList.Clear();
        mRemotePlayers.Clear();
        mFightingUnits.Clear();
    }

    /// <summary>
    /// After a save was read: fills the fighting slots up to MAX_ASSISTANT_NUM and notes the names
    /// the assistants already have.
    /// </summary>
    public void UseGameData()
    {
        FillFightingSlots();
        CleanAlreadyUsedNames();
    }

    /// <summary>
    /// The profile of a first start: the base coins, mithril and storage slots of
    /// CreatureParameter.MoneySet, nothing else in stock, a level 1 player with Infect only, the
    /// first level open and empty assistant slots.
    /// </summary>
    public void FirstTimeGameLoad()
    {
        MoneyBase money = CreatureParam.MoneySet;
        WorldEconomic.SetCash(money.baseCoinNum);
        WorldEconomic.SetMithril(money.baseMithirlNum);
        WorldEconomic.SetCostMithril(0);
        WorldEconomic.SetOre(0);
        WorldEconomic.SlotsLimitNum = money.baseSlotsNum;
        for (int i = 0; i < (int)MedicinalType.NONE; i++)
        {
            WorldEconomic.SetMedicineNum((MedicinalType)i, 0);
        }

        mSerializedPlayer = new SerializedPlayer();
        mSerializedPlayer.mName = string.Empty;
        // The skill tree as it starts: Infect taken, with its one point.
        mSerializedPlayer.TakedSkill = (int)ESkillType.Infect;
        mSerializedPlayer.mSkillPoints[(int)SkillTree.ECharacterSkillType.Skill_Infect] = 1;
        mAssistantFighting.Clear();
        mAssistantRepo.Clear();
        FillFightingSlots();
        CleanAlreadyUsedNames();
        GameLevel.GetInstance().Init();
        // The daily reward server is told once that this player is new.
        GameApp.GetInstance().GetGlobalState().bIsNewReward = true;
    }

    private void FillFightingSlots()
    {
        while (mAssistantFighting.Count < Global.MAX_ASSISTANT_NUM)
        {
            mAssistantFighting.Add(new SerializedAssistant());
        }
    }

    /// <summary>
    /// Makes the local player from the saved one.
    /// </summary>
    public void InitLocalPlayer()
    {
        mLocalPlayer = new LocalPlayer();
        mLocalPlayer.Read(mSerializedPlayer);
    }

    public LocalPlayer GetLocalPlayer()
    {
        return mLocalPlayer;
    }

    public SerializedPlayer GetSerializedPlayer()
    {
        return mSerializedPlayer;
    }

    public void AddMithril(int mithril)
    {
        WorldEconomic.AddMithril(mithril);
    }

    #endregion

    #region assistant repository

    public List<SerializedAssistant> GetAssistantRepo()
    {
        return mAssistantRepo;
    }

    public int GetAssistantRepoCount()
    {
        return mAssistantRepo.Count;
    }

    public void AddAssistantRepo(SerializedAssistant assistant)
    {
        mAssistantRepo.Add(assistant);
    }

    /// <summary>
    /// Takes the assistant out of storage and pays its dismiss money; a fighting assistant leaves
    /// its slot empty.
    /// </summary>
    public void SoldAssistant(SerializedAssistant assistant)
    {
        if (!mAssistantRepo.Remove(assistant) && !mAssistantFighting.Contains(assistant))
        {
            return;
        }
        WorldEconomic.AddCash(CreatureParam.GetDismissMoney(assistant.mLevel, assistant.mStarsLevel));
        mUsedNames.Remove(assistant.mName);
        if (mAssistantFighting.Contains(assistant))
        {
            assistant.Reset();
        }
    }

    public List<SerializedAssistant> GetAssistantFightingList()
    {
        return mAssistantFighting;
    }

    public SerializedAssistant GetAssistantFighting(int index)
    {
        return index >= 0 && index < mAssistantFighting.Count ? mAssistantFighting[index] : null;
    }

    /// <summary>
    /// A new level 1 assistant of the type, ready to fight, named with a name of the name table
    /// that no other assistant has.
    /// </summary>
    public SerializedAssistant CreateSerializedAssistant(ECreatureType type)
    {
        SerializedAssistant assistant = new SerializedAssistant();
        assistant.mType = (byte)type;
        assistant.mLevel = 1;
        assistant.isReadyToFight = true;
        assistant.Init();

        string[] names = CreatureParam.characterNameTable != null ? CreatureParam.characterNameTable.m_Names : null;
        if (names != null && names.Length > 0)
        {
            List<string> free = new List<string>();
            foreach (string name in names)
            {
                if (!mUsedNames.Contains(name))
                {
                    free.Add(name);
                }
            }
            assistant.mName = free.Count > 0 ? free[Random.Range(0, free.Count)] : names[Random.Range(0, names.Length)];
            mUsedNames.Add(assistant.mName);
        }
        return assistant;
    }

    /// <summary>
    /// Recounts the names in use from the fighting and stored assistants.
    /// </summary>
    public void CleanAlreadyUsedNames()
    {
        mUsedNames.Clear();
        foreach (SerializedAssistant assistant in mAssistantFighting)
        {
            mUsedNames.Add(assistant.mName);
        }
        foreach (SerializedAssistant assistant in mAssistantRepo)
        {
            mUsedNames.Add(assistant.mName);
        }
    }

    public int GetTotalHpImproved()
    {
        return GetTotalHpImproved(mAssistantFighting);
    }

    public int GetTotalAttackImproved()
    {
        return GetTotalAttackImproved(mAssistantFighting);
    }

    public int GetTotalDefenseImproved()
    {
        return GetTotalDefenseImproved(mAssistantFighting);
    }

    public int GetTotalHpImproved(List<SerializedAssistant> assistants)
    {
        int total = 0;
        foreach (SerializedAssistant assistant in assistants)
        {
            total += assistant.IsValid() ? CreatureParam.GetHpImproved(assistant) : 0;
        }
        return total;
    }

    public int GetTotalAttackImproved(List<SerializedAssistant> assistants)
    {
        int total = 0;
        foreach (SerializedAssistant assistant in assistants)
        {
            total += assistant.IsValid() ? CreatureParam.GetAttackImproved(assistant) : 0;
        }
        return total;
    }

    public int GetTotalDefenseImproved(List<SerializedAssistant> assistants)
    {
        int total = 0;
        foreach (SerializedAssistant assistant in assistants)
        {
            total += assistant.IsValid() ? CreatureParam.GetDefenseImproved(assistant) : 0;
        }
        return total;
    }

    // The player's values sent at the online login.
    public int GetMaxHP()
    {
        return mSerializedPlayer.GetParam(EParamName.HP);
    }

    public int GetMaxAtk()
    {
        return mSerializedPlayer.GetParam(EParamName.ATTACK);
    }

    public int GetMaxDef()
    {
        return mSerializedPlayer.GetParam(EParamName.DEFENSE);
    }

    #endregion

    #region boosts

    public void AddBuffTime(EBuffDrugType type, int seconds)
    {
        mSerializedPlayer.mBuffTime[(int)type] += seconds;
    }

    public bool IsHaveBuff(EBuffDrugType type)
    {
        return mSerializedPlayer.mBuffTime[(int)type] > 0;
    }

    public bool IsHaveAnyBuff()
    {
        foreach (float time in mSerializedPlayer.mBuffTime)
        {
            if (time > 0)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Runs the boosts' time down; in battle a boost that runs out is told on the HUD.
    /// </summary>
    public void UpdateBuff(bool inBattle)
    {
        float[] times = mSerializedPlayer.mBuffTime;
        for (int i = 0; i < times.Length; i++)
        {
            if (times[i] > 0)
            {
                times[i] -= Time.deltaTime;
                if (times[i] <= 0)
                {
                    times[i] = 0;
                    if (inBattle)
                    {
                        HUDManager.GetInstance().PopupBuffFinishTip((EBuffDrugType)i);
                    }
                }
            }
        }
    }

    #endregion

    #region purchases

    /// <summary>
    /// Buys the VIP pack through the store; the pack (the coins, mithril and ore of its product
    /// row in IAPParameter) is given only when the store reports the purchase paid.
    /// </summary>
    public void OnVipBuy(VIPPackage package)
    {
        string productId = package.ToString();
        IAP.Purchase(productId);
        UnlockLevelIAP.sInstance.StartCheckPurchaseMithirl(null, delegate () { DeliverVipPackage(productId); });
    }

    private void DeliverVipPackage(string productId)
    {
        int index = IAPParameter.sIntance != null ? IAPParameter.sIntance.GetIndex(productId) : -1;
        if (index < 0)
        {
            return;
        }
        float[] row = IAPParameter.sIntance.GetIndex(index).m_Row;
        WorldEconomic.AddMithril((int)row[(int)IAPExchange.EColumn.Mithril]);
        WorldEconomic.AddCash((int)row[(int)IAPExchange.EColumn.Coin]);
        WorldEconomic.AddOre((int)row[(int)IAPExchange.EColumn.Ore]);
        GameApp.GetInstance().Save();
    }

    /// <summary>
    /// Called by UnlockLevelIAP once the unlock purchase is paid: the full game and multiplayer
    /// open.
    /// </summary>
    public void DeliverIAPUnlockLevel()
    {
        GameApp.GetInstance().GetGlobalState().UnlockLevel = true;
        GameApp.GetInstance().Save();
    }

    #endregion

    #region equipment

    public static bool IsWeapon(EqType type)
    {
        return type >= EqType.SWORD_LV1 && type <= EqType.SKULL_LV4;
    }

    public static bool IsAccessory(EqType type)
    {
        return type >= EqType.BRONZE_LV1 && type <= EqType.HEAD_BAND;
    }

    public static bool IsHat(EqType type)
    {
        return type >= EqType.horn && type <= EqType.firecrown;
    }

    public static string GetIcon(EqType type)
    {
        return type.ToString();
    }

    // The creature class that wields each weapon band of ten (EqType / 10).
    private static ECreatureType[] sWeaponClasses = new ECreatureType[] {
        ECreatureType.SOLDIER_ZOMBIE, ECreatureType.SLAYER_ZOMBIE, ECreatureType.ZEALOT_ZOMBIE,
        ECreatureType.ARCHER_ZOMBIE, ECreatureType.RIFLEMAN_ZOMBIE, ECreatureType.POISONSAC_ZOMBIE,
        ECreatureType.FIREMAGE_ZOMBIE, ECreatureType.PRIEST_ZOMBIE, ECreatureType.LICH_ZOMBIE };

    /// <summary>
    /// The level 1 weapon of a creature's class (zombie or enemy), or NONE for a class without one.
    /// </summary>
    public static EqType GetWeaponType(ECreatureType type)
    {
        for (int i = 0; i < sWeaponClasses.Length; i++)
        {
            ECreatureType zombie = sWeaponClasses[i];
            if (type == zombie || (zombie != ECreatureType.ZEALOT_ZOMBIE && zombie != ECreatureType.POISONSAC_ZOMBIE
                && zombie != ECreatureType.LICH_ZOMBIE && type == zombie + 1))
            {
                return (EqType)(i * 10);
            }
        }
        return EqType.NONE;
    }

    /// <summary>
    /// Puts the weapon's models under the object's weapon points: the right hand always, the left
    /// hand for the weapons that have a left part (shield, second fist).
    /// </summary>
    public static void ChangeWeapon(GameObject go, EqType type)
    {
        if (go == null || !IsWeapon(type))
        {
            return;
        }
        ResDatabase res = ResDatabase.GetInstance();
        ReplaceModel(FindChildWithTag(go, "RightWeaponPoint"), res.Get(type, EWeaponPosition.RIGHT));
        string left = res.Get(type, EWeaponPosition.LEFT);
        if (left != res.Get(type))
        {
            ReplaceModel(FindChildWithTag(go, "LeftWeaponPoint"), left);
        }
    }

    /// <summary>
    /// Puts the hat's model (Shopitems/Hat/type) on the object's hat point, or takes it off for
    /// NONE.
    /// </summary>
    public static void ChangeHat(GameObject go, EqType type)
    {
        if (go == null)
        {
            return;
        }
        ReplaceModel(FindChildWithTag(go, "HatPoint"), IsHat(type) ? "Shopitems/Hat/" + type : string.Empty);
    }

    private static void ReplaceModel(Transform point, string path)
    {
        if (point == null)
        {
            return;
        }
        for (int i = point.childCount - 1; i >= 0; i--)
        {
            ObjectPool.sGetInstance().Deallocate(point.GetChild(i).gameObject);
        }
        if (path != string.Empty)
        {
            GameObject model = ObjectPool.sGetInstance().Allocate(path, false);
            model.transform.parent = point;
            model.transform.localPosition = Vector3.zero;
            model.transform.localRotation = Quaternion.identity;
        }
    }

    public static Transform FindChildWithTag(GameObject go, string tag)
    {
        foreach (Transform t in go.GetComponentsInChildren<Transform>())
        {
            if (t.tag == tag)
            {
                return t;
            }
        }
        return null;
    }

    /// <summary>
    /// Picks an index with the given weights (they need not sum to 1); all zero gives 0.
    /// </summary>
    public static int GetRandomIndex(float[] rates)
    {
        float total = 0;
        foreach (float rate in rates)
        {
            total += rate;
        }
        float rand = Random.value * total;
        for (int i = 0; i < rates.Length; i++)
        {
            if (rand < rates[i])
            {
                return i;
            }
            rand -= rates[i];
        }
        return 0;
    }

    /// <summary>
    /// One of the skills the class casts besides its normal attack, picked at random (the
    /// creature's chain skill and the skill of a new weapon of the class).
    /// </summary>
    public ESkillType GetRandomInitiativeSkill(ECreatureType type)
    {
        ESkillType[] skills;
        switch (type)
        {
            case ECreatureType.SOLDIER_ZOMBIE:
            case ECreatureType.SOLDIER_ENEMY:
                skills = new ESkillType[] { ESkillType.ShieldBash, ESkillType.WhirlWindBlade };
                break;
            case ECreatureType.SLAYER_ZOMBIE:
            case ECreatureType.SLAYER_ENEMY:
                skills = new ESkillType[] { ESkillType.SwordBlast, ESkillType.BloodySlash };
                break;
            case ECreatureType.ZEALOT_ZOMBIE:
                skills = new ESkillType[] { ESkillType.ClawDance, ESkillType.ShockingHit };
                break;
            case ECreatureType.ARCHER_ZOMBIE:
            case ECreatureType.ARCHER_ENEMY:
                skills = new ESkillType[] { ESkillType.PenetratingShot, ESkillType.CurvedArrow };
                break;
            case ECreatureType.RIFLEMAN_ZOMBIE:
            case ECreatureType.RIFLEMAN_ENENMY:
                skills = new ESkillType[] { ESkillType.RapidCannon, ESkillType.ClusterGrenade };
                break;
            case ECreatureType.JAVELINEER_ZOMBIE:
            case ECreatureType.JAVELINEER_ENEMY:
                skills = new ESkillType[] { ESkillType.ShootingStar };
                break;
            case ECreatureType.POISONSAC_ZOMBIE:
                skills = new ESkillType[] { ESkillType.VenomSpray, ESkillType.DeadlyVenom };
                break;
            case ECreatureType.FIREMAGE_ZOMBIE:
            case ECreatureType.FIREMAGE_ENEMY:
                skills = new ESkillType[] { ESkillType.FirePillar, ESkillType.FireShield };
                break;
            case ECreatureType.ICEMAGE_ZOMBIE:
            case ECreatureType.ICEMAGE_ENEMY:
                skills = new ESkillType[] { ESkillType.IceSpike };
                break;
            case ECreatureType.PRIEST_ZOMBIE:
            case ECreatureType.PRIEST_ENEMY:
                skills = new ESkillType[] { ESkillType.HealingPulse, ESkillType.HealingShield };
                break;
            case ECreatureType.LICH_ZOMBIE:
                skills = new ESkillType[] { ESkillType.DeathImpact, ESkillType.DevilCurse };
                break;
            default:
                return ESkillType.TeamSkillNone;
        }
        return skills[Random.Range(0, skills.Length)];
    }

    /// <summary>
    /// The skill of a new weapon: one of the skills of the class that wields it.
    /// </summary>
    public ESkillType GetRandomInitiativeSkill(EqType type)
    {
        int band = (int)type / 10;
        return IsWeapon(type) && band < sWeaponClasses.Length ? GetRandomInitiativeSkill(sWeaponClasses[band]) : ESkillType.TeamSkillNone;
    }

    #endregion

    #region configuration values

    public CreatureParam GetParam(ECreatureType type)
    {
        return CreatureParam.GetParam(type);
    }

    public BombParameter GetBombParameter()
    {
        return OnlineParameters.m_bombParameter;
    }

    // Defence counts in full against damage.
    public float GetDefenseCoefficient()
    {
        return 1f;
    }

    public float GetChainScaleValue()
    {
        return CreatureParam.ChainValueScale * ChainScaleValuePercent;
    }

    public float GetVenusIncreaseRate()
    {
        return OnlineParameters.m_flagModePlayerParameter.m_venusIncreaseRate;
    }

    public int GetVenusLoseNum()
    {
        return OnlineParameters.m_flagModePlayerParameter.m_venusLoseNum;
    }

    public int GetVenusLoseNumForHugePlayer()
    {
        return OnlineParameters.m_flagModePlayerParameter.m_venusLoseNumWhenHugePlayerDie;
    }

    public int GetVenusLoseNumForNormalPlayer()
    {
        return OnlineParameters.m_flagModePlayerParameter.m_venusLoseNumWhenNormalPlayerDie;
    }

    /// <summary>
    /// The hp a huge player loses for each throw of venus: losing its whole hp throws as many
    /// times as the venus it loses when it dies.
    /// </summary>
    public float GetVenusLosePhase(int maxHp)
    {
        return (float)maxHp / OnlineParameters.m_flagModePlayerParameter.m_venusLoseNumWhenHugePlayerDie;
    }

    public float GetHugePlayerAttackInterval()
    {
        return OnlineParameters.m_flagModePlayerParameter.m_HugePlayerAttackInterval;
    }

    public float GetFFAInvinInterval()
    {
        return OnlineParameters.m_FFAParameter.FFA_InvincibleInterval;
    }

    public float GetFFACameraMoveSpeed()
    {
        return OnlineParameters.m_FFAParameter.FFA_CameraMoveSpeed;
    }

    #endregion

    #region creatures

    /// <summary>
    /// The unit class of a creature type, or null for a type that has none.
    /// </summary>
    public static Creature CreateCreature(ECreatureType type)
    {
        switch (type)
        {
            case ECreatureType.SOLDIER_ZOMBIE: return new SoldierZombie();
            case ECreatureType.SOLDIER_ENEMY: return new Soldier();
            case ECreatureType.WARRIOR_ZOMBIE: return new WarriorZombie();
            case ECreatureType.WARRIOR_ENEMY: return new Warrior();
            case ECreatureType.SLAYER_ZOMBIE: return new SlayerZombie();
            case ECreatureType.SLAYER_ENEMY: return new Slayer();
            case ECreatureType.ZEALOT_ZOMBIE: return new ZealotZombie();
            case ECreatureType.ARCHER_ZOMBIE: return new ArcherZombie();
            case ECreatureType.ARCHER_ENEMY: return new Archer();
            case ECreatureType.RIFLEMAN_ZOMBIE: return new RiflemanZombie();
            case ECreatureType.RIFLEMAN_ENENMY: return new Rifleman();
            case ECreatureType.JAVELINEER_ZOMBIE: return new JavelineerZombie();
            case ECreatureType.JAVELINEER_ENEMY: return new Javelineer();
            case ECreatureType.POISONSAC_ZOMBIE: return new PoisonsacZombie();
            case ECreatureType.FIREMAGE_ZOMBIE: return new FiremageZombie();
            case ECreatureType.FIREMAGE_ENEMY: return new Firemage();
            case ECreatureType.ICEMAGE_ZOMBIE: return new IcemageZombie();
            case ECreatureType.ICEMAGE_ENEMY: return new Icemage();
            case ECreatureType.PRIEST_ZOMBIE: return new PriestZombie();
            case ECreatureType.PRIEST_ENEMY: return new Priest();
            case ECreatureType.LICH_ZOMBIE: return new LichZombie();
            case ECreatureType.KNIGHT: return new Knight();
            case ECreatureType.STONE_GIANT: return new StoneGiant();
            case ECreatureType.AIR_ELEMENTAL: return new AirElemental();
            case ECreatureType.DRAGON: return new Dragon();
            case ECreatureType.ARCHMAGE: return new Archmage();
            case ECreatureType.SMALL_ELEMENT_STONE: return new SmallElementStone();
            case ECreatureType.SMALL_ELEMENT_AIR: return new SmallElementAir();
            case ECreatureType.SMALL_ELEMENT_DARK: return new SmallElementDark();
            case ECreatureType.DEMOLISHER: return new DemolisherGear();
            case ECreatureType.SURVIVAL_KNIGHT: return new SurvivalKnight();
            case ECreatureType.SURVIVAL_STONE_GIANT: return new SurvivalStoneGiant();
            case ECreatureType.SURVIVAL_AIR_ELEMENTAL: return new SurvivalAirElemental();
            case ECreatureType.SURVIVAL_DRAGON: return new SurvivalDragon();
            case ECreatureType.SURVIVAL_ARCHMAGE: return new SurvivalArchmage();
            default:
                Debug.LogError("No creature class for " + type);
                return null;
        }
    }

    /// <summary>
    /// Makes the creature of the type on the object, placed at position and rotation. An enemy
    /// gets the level's enemy level, is initialised and joins the scene; an assistant is returned
    /// for its leader to be set before Init.
    /// </summary>
    public GameUnit CreateCreatureWithGameObject(Vector3 position, Quaternion rotation, ECreatureType type, GameObject go)
    {
        Creature creature = CreateCreature(type);
        if (creature == null)
        {
            return null;
        }
        go.transform.position = position;
        go.transform.rotation = rotation;
        creature.SetObject(go);

        Enemy enemy = creature as Enemy;
        if (enemy != null)
        {
            float level = LevelSetting != null ? Mathf.Max(1f, LevelSetting.mEnemyLevel) : 1f;
            enemy.Level = (int)level;
            enemy.AcurateLevel = level;
            enemy.Init();
            // Named as it is registered: a gear is found again by this name when it is removed.
            enemy.Name = type.ToString();
            GameScene.GetInstance().AddEnemy(enemy.Name, enemy);
        }
        return creature;
    }

    private Assistant CreateAssistant(Player leader, ECreatureType type, bool isAdvance, Vector3 position, Quaternion rotation)
    {
        GameObject go = ObjectPool.sGetInstance().Allocate(ResDatabase.GetInstance().Get(type, -1, isAdvance), position, rotation);
        Assistant assistant = CreateCreatureWithGameObject(position, rotation, type, go) as Assistant;
        if (assistant == null)
        {
            ObjectPool.sGetInstance().Deallocate(go);
            return null;
        }
        assistant.SetLeader(leader);
        return assistant;
    }

    /// <summary>
    /// An assistant of a remote player (an elite one, isPalace, with the advanced model).
    /// </summary>
    public Assistant CreateByCreatureType(RemotePlayer owner, ECreatureType type, bool isPalace)
    {
        Assistant assistant = CreateAssistant(owner, type, isPalace, owner.GetPosition(), owner.GetTransform().rotation);
        if (assistant != null)
        {
            assistant.Init();
        }
        return assistant;
    }

    /// <summary>
    /// Brings the fighting assistants that are ready into the battle beside the local player.
    /// </summary>
    public void SetupAllCharacters()
    {
        mPlayerList.Clear();
        mFightingUnits.Clear();
        mPlayerList.Add(mLocalPlayer);
        // The companions captured in the last battle were offered on its settlement page.
        mLocalPlayer.CleanZombieSummonStoneList();
        foreach (SerializedAssistant serialized in mAssistantFighting)
        {
            if (!serialized.IsValid() || !serialized.isReadyToFight)
            {
                continue;
            }
            bool isAdvance = serialized.mColorTeamSkill != (int)ESkillType.TeamSkillNone;
            Assistant assistant = CreateAssistant(mLocalPlayer, (ECreatureType)serialized.mType, isAdvance, mLocalPlayer.GetPosition(), mLocalPlayer.GetTransform().rotation);
            if (assistant == null)
            {
                continue;
            }
            assistant.Init();
            assistant.Read(serialized);
            mFightingUnits.Add(assistant, serialized);
            mPlayerList.Add(assistant);
        }
        // The skill tree and the team skills take effect: raised hp, the chain meter at its new rate.
        mLocalPlayer.ApplyPassiveSkill();
        mLocalPlayer.ApplySkillImprovement();
        ChainManager.GetInstance().RefreshChainScaleValue();
        // The other players of the online room come into the battle at their seats.
        foreach (RemotePlayer remotePlayer in mRemotePlayers)
        {
            remotePlayer.StartBattle();
        }
    }

    /// <summary>
    /// A killed enemy that was infected rises as a zombie of its class and runs off the field;
    /// its summon stone (picked by the player) gives the assistant after the battle.
    /// </summary>
    public void AddConvertedEnemy(Enemy enemy)
    {
        ECreatureType type = Creature.ConvertEnemy(enemy.CreatureType);
        Vector3 position = enemy.GetPosition();
        Quaternion rotation = enemy.GetTransform().rotation;
        int level = enemy.Level;
        enemy.Deactivate();
        if (type == ECreatureType.CREATURE_NONE)
        {
            return;
        }
        Assistant zombie = CreateAssistant(mLocalPlayer, type, enemy.IsParameterImproved, position, rotation);
        if (zombie == null)
        {
            return;
        }
        zombie.SimpleInitFromEnemy();
        zombie.Level = level;
        mSparePlayerList.Add(zombie);
        zombie.LeaveBattleField();
    }

    public void RemoveSparePlayer(Assistant assistant)
    {
        mSparePlayerList.Remove(assistant);
    }

    public void AddPlayer(Assistant assistant)
    {
        if (!mPlayerList.Contains(assistant))
        {
            mPlayerList.Add(assistant);
        }
        foreach (Enemy enemy in GameScene.GetInstance().GetEnemies().Values)
        {
            assistant.AddEnemyCheckHitTimer(enemy);
            enemy.AddEnemyCheckHitTimer(assistant);
        }
    }

    public void RevivePlayer(Assistant assistant)
    {
        AddPlayer(assistant);
    }

    public void RemovePlayer(Assistant assistant)
    {
        mPlayerList.Remove(assistant);
        foreach (Enemy enemy in GameScene.GetInstance().GetEnemies().Values)
        {
            enemy.RemoveEnemyCheckHitTimer(assistant);
        }
    }

    public List<GameUnit> GetPlayerList()
    {
        return mPlayerList;
    }

    public int GetPlayerCount()
    {
        return mPlayerList.Count;
    }

    public GameUnit GetPlayerAt(int index)
    {
        return mPlayerList[index];
    }

    public List<GameUnit> GetAssistantPlayers()
    {
        List<GameUnit> assistants = new List<GameUnit>();
        foreach (GameUnit unit in mPlayerList)
        {
            if (unit is Assistant)
            {
                assistants.Add(unit);
            }
        }
        return assistants;
    }

    private List<GameUnit> GetAllUnits()
    {
        mTempUnits.Clear();
        mTempUnits.AddRange(mPlayerList);
        foreach (RemotePlayer remotePlayer in mRemotePlayers)
        {
            mTempUnits.AddRange(remotePlayer.GetAllUnits());
        }
        return mTempUnits;
    }

    public GameUnit FindPlayer(string name)
    {
        foreach (GameUnit unit in GetAllUnits())
        {
            if (unit.Name == name)
            {
                return unit;
            }
        }
        return null;
    }

    public GameUnit FindAssistant(string name)
    {
        foreach (GameUnit unit in GetAllUnits())
        {
            if (unit is Assistant && unit.Name == name)
            {
                return unit;
            }
        }
        return null;
    }

    #endregion

    #region experience

    /// <summary>
    /// A kill by a unit of the local team gives the experience to the killer and every playing
    /// member of the team (the player with its boosts and equipment, the assistants up to the
    /// level 25 total), who then level up as far as it goes.
    /// </summary>
    public void AddExperiene(GameUnit killer, int experience)
    {
        Assistant assistant = killer as Assistant;
        Player leader = assistant != null ? assistant.GetLeader() : killer as Player;
        if (leader == null || leader != mLocalPlayer)
        {
            return;
        }
        int maxExperience = CreatureParam.GetExperienceInUpgrade(CreatureParameter.MAX_LEVEL);
        List<GameUnit> team = new List<GameUnit>(leader.GetAllUnits());
        if (!team.Contains(killer))
        {
            team.Add(killer);
        }
        foreach (GameUnit unit in team)
        {
            if (!unit.InPlayingState())
            {
                continue;
            }
            if (unit is Player)
            {
                unit.AddExperience(experience);
            }
            else
            {
                unit.Experience = Mathf.Min(unit.Experience + experience, maxExperience);
            }
            unit.Upgrade();
        }
    }

    #endregion

    #region battle

    /// <summary>
    /// Battle start (GameLogic.BattleStart): clears what the last battle left and starts the combo
    /// and chain meters.
    /// </summary>
    public void Begin()
    {
        mChestList.Clear();
        GainsFromChest.Clear();
        mFirstRewards.Clear();
        mDeadTimes = 0;
        EnemySpawnScript.sEliteSpawned = 0;
        ComboManager.sGetInstance().Init();
        ChainManager.GetInstance().Init();
    }

    /// <summary>
    /// Finds the level's settings object ("LevelSetting") and takes its enemy level range.
    /// </summary>
    public void InitLevelSetting()
    {
        // The survival arena is a scene of its own (HUDManager's ARENA scene); leaving it sets Story again.
        if (Application.loadedLevelName.StartsWith("Level_Suvival"))
        {
            GameApp.GetInstance().GetGameMode().SubModePlay = SubMode.Arena_Survival;
        }
        GameObject go = GameObject.Find("LevelSetting");
        LevelSetting = go != null ? go.GetComponent<LevelSetting>() : null;
        if (LevelSetting != null)
        {
            if (LevelIfoSetting.GetInstance() != null)
            {
                LevelSetting.init();
            }
            GameScene.GetInstance().LevelId = LevelSetting.LevelId;
        }
    }

    /// <summary>
    /// The team is in place (PlayerSpawnScript): records it for the settlement, sets the summon
    /// stone odds afresh and, with the HP boost bought, raises the player's hp.
    /// </summary>
    public void BeginBattle()
    {
        RecordTeam(PlayerRecord);
        LootManager.GetInstance().RefreshInBeginBattle();
        if (IsHaveBuff(EBuffDrugType.HP))
        {
            mLocalPlayer.MaxHp = (int)(mLocalPlayer.MaxHp * (1f + CreatureParam.BuffIncreaseRatioHP));
            mLocalPlayer.Hp = mLocalPlayer.MaxHp;
        }
        if (GameApp.GetInstance().GetGameMode().IsPlayingArenaSubMode())
        {
            // The run begins at the wave after the last cleared one, which the count stands at.
            SurvivalWaveCount++;
            SurvivalWaveBeginCount = SurvivalWaveCount;
        }
        if (GameApp.GetInstance().GetGameMode().IsMultiPlayer())
        {
            // Online the server answers with the countdown and then the start of the fight.
            GameApp.GetInstance().GetNetworkManager().SendRequest(new ReadyForBattleRequest((byte)(Lobby.GetInstance().IsMidWay ? 1 : 0)));
        }
    }

    private void RecordTeam(SerializedRole[] record)
    {
        SerializedPlayer player = new SerializedPlayer();
        player.mName = mSerializedPlayer.mName;
        player.mEquipments.DeepCopy(mSerializedPlayer.mEquipments);
        mLocalPlayer.Write(ref player);
        record[0] = player;
        for (int i = 1; i < record.Length; i++)
        {
            record[i] = new SerializedAssistant();
        }
        int index = 1;
        foreach (Assistant assistant in mFightingUnits.Keys)
        {
            SerializedAssistant serialized = new SerializedAssistant();
            assistant.Write(ref serialized);
            record[index++] = serialized;
        }
    }

    public void Update()
    {
        UpdateBuff(true);
        if (GameLogic.isPause)
        {
            foreach (GameUnit unit in GetAllUnits())
            {
                unit.UpdateCurrentAnimTime();
            }
            return;
        }
        foreach (GameUnit unit in new List<GameUnit>(mPlayerList))
        {
            unit.Update();
        }
        foreach (Assistant assistant in new List<Assistant>(mSparePlayerList))
        {
            assistant.UpdateSpareAssistant();
        }
        foreach (RemotePlayer remotePlayer in new List<RemotePlayer>(mRemotePlayers))
        {
            remotePlayer.Update();
        }
        ComboManager.sGetInstance().Update();
        ChainManager.GetInstance().Update();
    }

    public void LateUpdate()
    {
        foreach (GameUnit unit in new List<GameUnit>(mPlayerList))
        {
            unit.LateUpdate();
        }
        foreach (Assistant assistant in new List<Assistant>(mSparePlayerList))
        {
            assistant.LateUpdate();
        }
        foreach (RemotePlayer remotePlayer in new List<RemotePlayer>(mRemotePlayers))
        {
            remotePlayer.LateUpdate();
        }
    }

    public void FixedUpdate()
    {
        foreach (GameUnit unit in new List<GameUnit>(mPlayerList))
        {
            unit.FixedUpdate();
        }
        foreach (Assistant assistant in mSparePlayerList)
        {
            assistant.FixedUpdate();
        }
        foreach (RemotePlayer remotePlayer in mRemotePlayers)
        {
            remotePlayer.FixedUpdate();
        }
    }

    public void AddChestToList(Chest chest)
    {
        mChestList.Add(chest);
    }

    public List<FirstWaveReward> GetFirstRewards()
    {
        return mFirstRewards;
    }

    /// <summary>
    /// The level is won: the chests give their rewards, the pickups go into the economy, a level
    /// without a summon stone brings the sure one nearer, the player and the fighting assistants
    /// keep what they gained, and the team is recorded for the settlement.
    /// </summary>
    public void EndBattle()
    {
        ApplyChests();
        PayGains();
        LootManager.GetInstance().CheckSummonStone();
        mLocalPlayer.Write(ref mSerializedPlayer);
        RecordTeam(PlayerEndRecord);
    }

    /// <summary>
    /// The fighting assistants' level, experience and state go back into their saved records.
    /// </summary>
    public void AssistantInFightingSave()
    {
        foreach (KeyValuePair<Assistant, SerializedAssistant> pair in mFightingUnits)
        {
            SerializedAssistant serialized = pair.Value;
            pair.Key.Write(ref serialized);
        }
    }

    private void ApplyChests()
    {
        foreach (Chest chest in mChestList)
        {
            chest.ApplyReward();
        }
        mChestList.Clear();
    }

    private void PayGains()
    {
        WorldEconomic.AddCash(mLocalPlayer.moneyInScene);
        WorldEconomic.AddOre(mLocalPlayer.oreInScene);
        WorldEconomic.AddMithril(mLocalPlayer.MithrilInScene);
        WorldEconomic.ChangeMedicineNum(MedicinalType.BOTTLE_TRANSFORM, mLocalPlayer.ConvertionPotionInScene);
    }

    /// <summary>
    /// The local player died (single player): the dead popup offers to continue at a cost that
    /// rises with each death. The battle pauses under it, so the dead state reports once.
    /// </summary>
    public void PlayerDead()
    {
        mDeadTimes++;
        GameLogic.isPause = true;
        HUDManager.GetInstance().ShowRestartButton(mDeadTimes);
    }

    /// <summary>
    /// Continues after death if the mithril for it can be paid: full hp and a short immunity.
    /// </summary>
    public void PlayerContinue()
    {
        if (WorldEconomic.Decrease(0, HUDManager.GetInstance().getContinueCost(), 0, true))
        {
            GameLogic.isPause = false;
            HUDManager.GetInstance().HidePlayerDeadPopupWindow();
            mLocalPlayer.Continue();
        }
    }

    /// <summary>
    /// Heals the local team by the fraction of each unit's max hp (a health rune, or the bottle's
    /// amount given as object).
    /// </summary>
    public void TeamRestore(float percent)
    {
        foreach (GameUnit unit in mLocalPlayer.GetAllUnits())
        {
            if (unit.InPlayingState())
            {
                unit.ChangeHp((int)(unit.MaxHp * percent));
            }
        }
    }

    /// <summary>
    /// A revive bottle: the dead assistants rise; fullHp (bool) also heals the living ones.
    /// </summary>
    public void TeamRevive(object fullHp)
    {
        mLocalPlayer.ReviveAssistants((bool)fullHp);
    }

    /// <summary>
    /// The same level again (GameLogic.DoRestart): no chests, the team full and the events from
    /// the start.
    /// </summary>
    public void Restart()
    {
        mChestList.Clear();
        GainsFromChest.Clear();
        mDeadTimes = 0;
        EnemySpawnScript.sEliteSpawned = 0;
        mLocalPlayer.Restart();
        mLocalPlayer.ReviveAssistants(true);
        mLocalPlayer.CleanZombieSummonStoneList();
        EnemySpawnManager.GetInstance().restart();
        ChainManager.GetInstance().Restart();
        ComboManager.sGetInstance().Restart();
    }

    /// <summary>
    /// The next survival sub-scene begins (NextLevelFade): the team stands at its start, full.
    /// </summary>
    public void BeginNextLevel()
    {
        mLocalPlayer.ReviveAssistants(false);
        ChainManager.GetInstance().Restart();
    }

    /// <summary>
    /// The survival run ends: the game stops, the chests, the pickups and the team's gains are kept
    /// and the survival result page (UI/SurvivalResult) pays the wave rewards.
    /// </summary>
    public void EndSurvival()
    {
        GameLogic.isPause = true;
        EnemySpawnManager.GetInstance().Pause();
        ApplyChests();
        PayGains();
        mLocalPlayer.Write(ref mSerializedPlayer);
        AssistantInFightingSave();
        GameObject prefab = Resources.Load("UI/SurvivalResult") as GameObject;
        if (prefab != null && HUDManager.GetInstance().mHUD != null)
        {
            NGUITools.AddChild(HUDManager.GetInstance().mHUD, prefab);
        }
    }

    /// <summary>
    /// Leaving a battle before its end: the game runs again at normal speed.
    /// </summary>
    public void ExitRunningBattle()
    {
        GameLogic.isPause = false;
        Time.timeScale = 1f;
        mChestList.Clear();
        GainsFromChest.Clear();
    }

    /// <summary>
    /// Battle end (GameLogic.BattleEnd).
    /// </summary>
    public void End()
    {
        mChestList.Clear();
        ChainManager.GetInstance().Restart();
    }

    /// <summary>
    /// Takes the battle's units out of the world before the menus load.
    /// </summary>
    public void CleanBattle()
    {
        foreach (GameUnit unit in mPlayerList)
        {
            if (unit != mLocalPlayer)
            {
                unit.Destory();
            }
        }
        foreach (Assistant assistant in mSparePlayerList)
        {
            assistant.Destory();
        }
        mPlayerList.Clear();
        mSparePlayerList.Clear();
        mFightingUnits.Clear();
        mChestList.Clear();
        if (mLocalPlayer != null && mLocalPlayer.IsValid())
        {
            mLocalPlayer.Deactivate();
            mLocalPlayer.Destory();
        }
    }

    #endregion

    #region multiplayer

    public void AddRemotePlayer(RemotePlayer remotePlayer)
    {
        mRemotePlayers.Add(remotePlayer);
    }

    public List<RemotePlayer> GetRemotePlayers()
    {
        return mRemotePlayers;
    }

    public int GetRemotePlayerCount()
    {
        return mRemotePlayers.Count;
    }

    public bool RemotePlayerExists(int userID)
    {
        return GetRemotePlayerByUserID(userID) != null;
    }

    public RemotePlayer GetRemotePlayerByUserID(int userID)
    {
        foreach (RemotePlayer remotePlayer in mRemotePlayers)
        {
            if (remotePlayer.GetUserID() == userID)
            {
                return remotePlayer;
            }
        }
        return null;
    }

    public Player GetPlayerByUserID(int userID)
    {
        if (mLocalPlayer != null && mLocalPlayer.GetUserID() == userID)
        {
            return mLocalPlayer;
        }
        return GetRemotePlayerByUserID(userID);
    }

    public GameUnit GetUnit(NetworkID id)
    {
        Player player = GetPlayerByUserID(id.channelId);
        return player != null ? player.GetUnit(id.assistId) : null;
    }

    public void RemoveRemotePlayer(int userID)
    {
        RemotePlayer remotePlayer = GetRemotePlayerByUserID(userID);
        if (remotePlayer != null)
        {
            mRemotePlayers.Remove(remotePlayer);
            remotePlayer.Destory();
        }
    }

    public void RemoveAllRemotePlayers()
    {
        foreach (RemotePlayer remotePlayer in mRemotePlayers)
        {
            remotePlayer.Destory();
        }
        mRemotePlayers.Clear();
    }

    /// <summary>
    /// Every unit of each side can hit every unit of the other.
    /// </summary>
    public void BecomeEnemy(GameUnit[] side1, GameUnit[] side2)
    {
        foreach (GameUnit unit1 in side1)
        {
            foreach (GameUnit unit2 in side2)
            {
                unit1.AddEnemyCheckHitTimer(unit2);
                unit2.AddEnemyCheckHitTimer(unit1);
            }
        }
    }

    /// <summary>
    /// The online battle starts: every player's team fights every other.
    /// </summary>
    public void FightWithOthers()
    {
        for (int i = 0; i < mRemotePlayers.Count; i++)
        {
            BecomeEnemy(mRemotePlayers[i].GetAllUnits(), mLocalPlayer.GetAllUnits());
            for (int j = i + 1; j < mRemotePlayers.Count; j++)
            {
                BecomeEnemy(mRemotePlayers[i].GetAllUnits(), mRemotePlayers[j].GetAllUnits());
            }
        }
    }

    /// <summary>
    /// A player joining the running battle fights everyone already in it.
    /// </summary>
    public void NewPlayerInBattle(RemotePlayer newPlayer)
    {
        BecomeEnemy(newPlayer.GetAllUnits(), mLocalPlayer.GetAllUnits());
        foreach (RemotePlayer remotePlayer in mRemotePlayers)
        {
            if (remotePlayer != newPlayer)
            {
                BecomeEnemy(newPlayer.GetAllUnits(), remotePlayer.GetAllUnits());
            }
        }
    }

    /// <summary>
    /// The match is over: no one can hit anyone.
    /// </summary>
    public void StopFighting()
    {
        mLocalPlayer.CleanCheckHitTimer();
        foreach (RemotePlayer remotePlayer in mRemotePlayers)
        {
            remotePlayer.CleanCheckHitTimer();
        }
    }

    public void LeaveCurrentRoom()
    {
        GameApp.GetInstance().GetNetworkManager().SendRequest(new LeaveRoomRequest());
        Lobby.GetInstance().SetCurrentRoomID(-1);
        RemoveAllRemotePlayers();
    }

    public GameObject GetPlayerSpawnPoint(int index)
    {
        return GameObject.Find(ObjectNamePrefix.PLAYER_SPAWN_POINT_FULL_PATH + index);
    }

    /// <summary>
    /// The spawn point farthest from the nearest other player, for a rebirth.
    /// </summary>
    public int GetFarFromEnemySpawnPoint(Player player)
    {
        int best = 0;
        float bestDistance = -1f;
        for (int i = 0; ; i++)
        {
            GameObject point = GetPlayerSpawnPoint(i);
            if (point == null)
            {
                break;
            }
            float nearest = float.MaxValue;
            foreach (RemotePlayer remotePlayer in mRemotePlayers)
            {
                if (remotePlayer != player && remotePlayer.IsValid())
                {
                    nearest = Mathf.Min(nearest, Vector3.Distance(point.transform.position, remotePlayer.GetPosition()));
                }
            }
            if (nearest > bestDistance)
            {
                bestDistance = nearest;
                best = i;
            }
        }
        return best;
    }

    #endregion
}
