/*
 * Plays one party role's result after a battle. EnumRole selects the role's pre-battle record and
 * its end-of-battle record, and the experience bar fills frame by frame until the pre-battle
 * record catches up with the end record. Each time the bar fills, the level rises, the bar
 * restarts from empty and the stat gains since the battle began are shown. The model is loaded
 * through the base page controller with its shadow child hidden.
 */
using UnityEngine;

public class SettlementRole : UIPageController
{
    // 原始数据
    private SerializedRole Avatar;

    // 战斗结束时的数据
    private SerializedRole EndBattleAvatar;

    // 经验增长速率
    private float EndBattleAvatarExpRate;

    /// <summary>
    /// Level and base stats at the start of the animation, kept as the baseline for the "+N" gain
    /// labels.
    /// </summary>
    private int level;
    private int hp;
    private int atk;
    private int def;

    private SerializedPlayer mPlayer;
    private FightConfig mFightConfig;

    public GameObject LevelAddIndicate;

    public UIFilledSprite Exp;

    public SettlementEnumRole EnumRole ;
    public UILabel Level;
    public UILabel Hp;
    public UILabel Atk;
    public UILabel Def;
    public UILabel AddHp;
    public UILabel AddAtk;
    public UILabel AddDef ;

	void Start () {
        Init();
	}

    void Update() 
    {
        UpGrade();
    }

    /// <summary>
    /// 初始化
    /// </summary>
    private void Init() 
    {
       // Both records are indexed by the same role value. Avatar is the object stored in
       // PlayerRecord, so the experience and level written during the animation go into that
       // record.
       Avatar = GameWorld.GetInstance().PlayerRecord[(int)EnumRole];
       EndBattleAvatar = GameWorld.GetInstance().PlayerEndRecord[(int)EnumRole];
       if (Avatar.mType != (int)ECreatureType.CREATURE_NONE) 
       {
           ExistAvatar();
       }
    }

    public void ExistAvatar() 
    {
       mPlayer = (SerializedPlayer)Avatar;
       mFightConfig = GameWorld.GetInstance().PlayerFightConfig;

       LevelAddIndicate.SetActive(false);

       level = Avatar.mLevel;
       Level.text = level.ToString();

       hp = (int)mPlayer.GetBasicParam(EParamName.HP, level, 0);
       Hp.text = hp.ToString();

       atk = (int)mPlayer.GetBasicParam(EParamName.ATTACK, level, 0);
       Atk.text = atk.ToString();

       def = (int)mPlayer.GetBasicParam(EParamName.DEFENSE, level, 0);
       Def.text = def.ToString();

       // The bar shows progress within the current level. If level 3 starts at 100, level 4 at
       // 250, and the experience is 160, the fill is 60 / 150 = 0.4.
       Exp.fillAmount = (mPlayer.mExperience - GameWorld.GetInstance().CreatureParam.GetExperienceInUpgrade(Avatar.mLevel)) / (float)(GameWorld.GetInstance().CreatureParam.GetExperienceInUpgrade(Avatar.mLevel + 1) - GameWorld.GetInstance().CreatureParam.GetExperienceInUpgrade(Avatar.mLevel));

       LoadPrefab(Avatar, Avatar.mLevel);
    }

    /// <summary>
    /// 逐渐升级
    /// </summary>
    private void UpGrade() 
    {
        // Runs every frame until the pre-battle experience reaches the end-of-battle value, which
        // is then copied over exactly.
        if (Avatar.mExperience < EndBattleAvatar.mExperience)
        {
            if (Exp.fillAmount < 1) 
            {
                // The bar gains 0.6 per second, so one level takes at least about 1.7 seconds.
                Exp.fillAmount += Time.deltaTime * 0.6f;
                // Experience is rebuilt from the bar position, so the record follows the animation
                // and not the other way round.
                Avatar.mExperience = GameWorld.GetInstance().CreatureParam.GetExperienceInUpgrade(Avatar.mLevel) + (int)(Exp.fillAmount * (GameWorld.GetInstance().CreatureParam.GetExperienceInUpgrade(Avatar.mLevel + 1) - GameWorld.GetInstance().CreatureParam.GetExperienceInUpgrade(Avatar.mLevel)));

                if (Exp.fillAmount >= 1)
                {
                    UpdateUI();
                }
            }
            else 
            {
                UpdateUI();
            }
        }
        else 
        {
            Avatar.mExperience = EndBattleAvatar.mExperience;
        }
    }

    private void UpdateUI() 
    {
        // The level rises by one per full bar, and the bar restarts from zero below.
        Avatar.mLevel++;
        
        Level.text = Avatar.mLevel.ToString();
        Level.color = Color.green;
        Level.GetComponent<TweenScale>().Reset();
        Level.GetComponent<TweenScale>().Play(true);
        
        Exp.fillAmount = 0;

        if (LevelAddIndicate != null)
        {
            if (!LevelAddIndicate.activeSelf)
                LevelAddIndicate.gameObject.SetActive(true);
            // The level offset is measured from the starting level. Starting at 5 and now at 7
            // gives an offset of 2, and the label shows the total gain over both levels, for
            // example 150 - 120 = "+30".
            int nextLevelHp = (int)mPlayer.GetBasicParam(EParamName.HP, level, Avatar.mLevel - level);
            int nextLevelAtk = (int)mPlayer.GetBasicParam(EParamName.ATTACK, level, Avatar.mLevel - level);
            int nextLevelDef = (int)mPlayer.GetBasicParam(EParamName.DEFENSE, level, Avatar.mLevel - level);

            AddHp.text = "+" + (nextLevelHp - hp);
            AddAtk.text = "+" + (nextLevelAtk - atk);
            AddDef.text = "+" + (nextLevelDef - def);

            // Reaching the maximum level reloads the model for the new level.
            if (Avatar.mLevel >= (int)ECommon.MAXLEVEL)
            {
                LoadPrefab(Avatar, Avatar.mLevel);
            }

            AudioManager.GetInstance().PlaySound(ESoundName.sound_levelup);
        }
    }

    /// <summary>
    /// 加载模型
    /// </summary>
    public override GameObject LoadPrefab(SerializedRole baseRole, int level, bool isReadyToFight = true) 
    {
        GameObject tGameObject = base.LoadPrefab(baseRole, level, isReadyToFight);
        if (tGameObject != null) 
        {
            // The loaded model must have a child named "chr_shadow_1.2", which is hidden on this
            // page.
            tGameObject.transform.FindChild("chr_shadow_1.2").gameObject.SetActive(false);
        }
        return tGameObject;
    }

    /// <summary>
    /// Re-reads the pre-battle record and loads its model, or returns null when the role slot holds
    /// no creature.
    /// </summary>
    public GameObject LoadRole() 
    {
        Avatar = GameWorld.GetInstance().PlayerRecord[(int)EnumRole];
        if (Avatar.mType != (int)ECreatureType.CREATURE_NONE) 
        {
            return LoadPrefab(Avatar,Avatar.mLevel);
        }
        return null;
    }
}
