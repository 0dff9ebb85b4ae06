/*
 * Singleton that serves translated strings by key from a table loaded per language, and maps skill
 * types to the keys of their title and detail texts. Setting currentLanguage collapses every
 * language except Chinese to English, loads the matching resource and replaces the table. Load
 * parses a text asset and builds the skill map the first time it runs. GetString falls back to the
 * key itself when the key is missing. The skill getters return keys rather than text, so their
 * results still need to go through GetString.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class LocalizationManager
{
	/// <summary>
	/// These are two price and amount pairs, each giving 16 per unit of price (64/4 and 320/20).
	/// </summary>
	public const int Auto_Buy_Mithril_Price1 = 4;
	public const int Auto_Buy_Mithril_Num1 = 64;
	public const int Auto_Buy_Mithril_Price2 = 20;
	public const int Auto_Buy_Mithril_Num2 = 320;
	
    /// <summary>
    /// Created eagerly when the class loads, with mLanguage at the enum's default value.
    /// </summary>
    static LocalizationManager instance = new LocalizationManager();
    public static LocalizationManager GetInstance()
    {
        return instance;
    }

    SystemLanguage mLanguage;
	
	/// <summary>
	/// Current language
	/// </summary>
	/// <value>The current language.</value>
	public SystemLanguage currentLanguage
    {
        get
        {
            return mLanguage;
        }
        set
        {
            // Setting a language that resolves to the current one does nothing, so the table is not
            // reloaded; a fresh instance starts at the enum's default value, which no assignment
            // resolves to, so the first assignment always loads.
            if (mLanguage != (value == SystemLanguage.Chinese ? value : SystemLanguage.English))
            {
                // Only Chinese is kept; any other language, for example Japanese, is stored and
                // loaded as English.
                if (value == SystemLanguage.Chinese)
                {
                    mLanguage = value;
                }
                else
                {
                    mLanguage = SystemLanguage.English;
                }

                // The path is "Localization/" plus the enum name, for example
                // Localization/English.
                TextAsset asset = Resources.Load("Localization/" + mLanguage.ToString(), typeof(TextAsset)) as TextAsset;
                if (asset != null)
                {
                    mDictionary.Clear();
                    Load(asset);
                    Debug.Log("Language loaded: " + mLanguage);
                    asset = null;
                }
                else
                {
                    // Without an asset the table is left empty, so GetString returns keys until a
                    // language loads.
                    mDictionary.Clear();
                }
            }
        }
    }

    /// <summary>
    /// Maps each key to its text; Load replaces the whole dictionary rather than merging into it.
    /// </summary>
    Dictionary<string, string> mDictionary = new Dictionary<string, string>();

    /// <summary>
    /// Free clear language dictionary
    /// </summary>
    public void Free()
    {
        mDictionary.Clear();
    }
	
	/// <summary> 
	/// Load a new langauge from file.
	/// </summary>
	public void Load (TextAsset asset)
	{	
		// ByteReader builds a fresh dictionary from the asset, which replaces the current table.
		ByteReader reader = new ByteReader(asset);
        mDictionary = reader.ReadDictionary();
		reader = null;

        // The skill map is filled only once, because Dictionary.Add would throw on the duplicate
        // keys of a second fill.
        if (mSkillLocals.Count == 0)
        {
            InitSkillLocals();
        }
	}

	/// <summary>
	/// Get localization by key
	/// </summary>
    /// <param name="key">Localization key</param>
	public string GetString (string key)
    {
        // A missing key returns itself, and each "<n>" becomes a newline, so "A<n>B" shows as two
        // lines.
        string val;
        val = mDictionary.TryGetValue(key, out val) ? val : key;
        val = val.Replace("<n>", "\n");
        return val;
    }

    /// <summary>
    /// Get formatted string(can format params)
    /// </summary>
    public string GetString(string key, params object[] param)
    {
        // A missing key is still formatted as the key itself. If formatting fails, the error is
        // logged and the unformatted text is returned.
        string val = GetString(key);
        try
        {//Format may cause error if any param unavailable
            if (val != null && param != null)
            {
                val = string.Format(val, param);
            }
	    }
        catch (Exception e)
        {
	        Debug.LogError("Parameter Error in " + key);
            Debug.LogError(e);
	    }
        return val;
    }
	
	#region For skills
	
    /// <summary>
    /// Holds the two localization keys for one skill, its title and its details.
    /// </summary>
    struct SkillLocaliation
    {
        public string title;
        public string details;

        public SkillLocaliation(string title, string details)
        {
            this.title = title;
            this.details = details;
        }
    }
	
    Dictionary<ESkillType, SkillLocaliation> mSkillLocals = new Dictionary<ESkillType, SkillLocaliation>();

    /// <summary>
    /// Pairs each skill with fixed title and detail keys. These keys must match the table's keys
    /// exactly, including their spelling, because GetString returns unmatched keys unchanged.
    /// </summary>
    void InitSkillLocals()
    {
        mSkillLocals.Add(ESkillType.ShieldBash, new SkillLocaliation("SKILL_Shield Bash_TITLE", "SKILL_Shield Bash_DETAIL"));
        mSkillLocals.Add(ESkillType.DeadlyBash, new SkillLocaliation("SKILL_Deadly Bash_TITLE", "SKILL_Deadly Bash_DETAIL"));
        mSkillLocals.Add(ESkillType.SwordBlast, new SkillLocaliation("SKILL_Sword blast_TITLE", "SKILL_Sword blast_DETAIL"));
        mSkillLocals.Add(ESkillType.SuperBlast, new SkillLocaliation("SKILL_Super blast_TITLE", "SKILL_Super blast_DETAIL"));
        mSkillLocals.Add(ESkillType.ClawDance, new SkillLocaliation("SKILL_Claw dance_TITLE", "SKILL_Claw dance_DETAIL"));
        mSkillLocals.Add(ESkillType.WildDance, new SkillLocaliation("SKILL_Wild dance_TITLE", "SKILL_Wild dance_DETAIL"));
        mSkillLocals.Add(ESkillType.PenetratingShot, new SkillLocaliation("SKILL_Penetrating shot_TITLE", "SKILL_Penetrating shot_DETAIL"));
        mSkillLocals.Add(ESkillType.BreakingShot, new SkillLocaliation("SKILL_Breaking shot_TITLE", "SKILL_Breaking shot_DETAIL"));
        mSkillLocals.Add(ESkillType.RapidShoot, new SkillLocaliation("SKILL_Rapid shoot_TITLE", "SKILL_Rapid shoot_DETAIL"));
        mSkillLocals.Add(ESkillType.RapidCannon, new SkillLocaliation("SKILL_Rapid cannon_TITLE", "SKILL_Rapid cannon_DETAIL"));
        mSkillLocals.Add(ESkillType.FirePillar, new SkillLocaliation("SKILL_Fire pillar_TITLE", "SKILL_Fire pillar_DETAIL"));
        mSkillLocals.Add(ESkillType.HealingPulse, new SkillLocaliation("SKILL_Healing pulse_TITLE", "SKILL_Healing pulse_DETAIL"));
        mSkillLocals.Add(ESkillType.HealingShield, new SkillLocaliation("SKILL_Superheal_TITLE", "SKILL_Superheal_DETAIL"));
        mSkillLocals.Add(ESkillType.DeathImpact, new SkillLocaliation("SKILL_Death impact_TITLE", "SKILL_Death impact_DETAIL"));
        mSkillLocals.Add(ESkillType.DevilCurse, new SkillLocaliation("SKILL_Devilcurse_TITLE", "SKILL_Devilcurse_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamFerocitySkill, new SkillLocaliation("SKILL_Ferocity_TITLE", "SKILL_Ferocity_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamClosefighterSkill, new SkillLocaliation("SKILL_Close fighter_TITLE", "SKILL_Close fighter_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamIronBonesSkill, new SkillLocaliation("SKILL_Iron bones_TITLE", "SKILL_Iron bones_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamStrongSkill, new SkillLocaliation("SKILL_Strong_TITLE", "SKILL_Strong_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamMasterSkill, new SkillLocaliation("SKILL_Master_TITLE", "SKILL_Master_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamFollowUpSkill, new SkillLocaliation("SKILL_Follow up_TITLE", "SKILL_Follow up_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamEagleEyesSkill, new SkillLocaliation("SKILL_Eagle eyes_TITLE", "SKILL_Eagle eyes_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamQuickSkill, new SkillLocaliation("SKILL_Quick_TITLE", "SKILL_Quick_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamMadSkill, new SkillLocaliation("SKILL_Mad_TITLE", "SKILL_Mad_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamEnduringSkill, new SkillLocaliation("SKILL_Enduring_TITLE", "SKILL_Enduring_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamGoldFinderSkill, new SkillLocaliation("SKILL_Gold finder_TITLE", "SKILL_Gold finder_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamHardSkinSkill, new SkillLocaliation("SKILL_Hard skin_TITLE", "SKILL_Hard skin_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamSelfconfidentSkill, new SkillLocaliation("SKILL_Self-confident_TITLE", "SKILL_Self-confident_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamFocusSkill, new SkillLocaliation("SKILL_Focus_TITLE", "SKILL_Focus_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamResistenceSkill, new SkillLocaliation("SKILL_Resistence_TITLE", "SKILL_Resistence_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamDoubleHitsSkill, new SkillLocaliation("SKILL_Doulbe hits_TITLE", "SKILL_Doulbe hits_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamVampirismSkill, new SkillLocaliation("SKILL_Vampirism_TITLE", "SKILL_Vampirism_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamRageSkill, new SkillLocaliation("SKILL_Rage_TITLE", "SKILL_Rage_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamStruggleSkill, new SkillLocaliation("SKILL_Struggle_TITLE", "SKILL_Struggle_DETAIL"));
        mSkillLocals.Add(ESkillType.TeamThornsSkill, new SkillLocaliation("SKILL_Thorns_TITLE", "SKILL_Thorns_DETAIL"));
        mSkillLocals.Add(ESkillType.WhirlWindBlade, new SkillLocaliation("SKILL_Whirdwindblade_TITLE", "SKILL_Whirdwindblade_DETAIL"));
        mSkillLocals.Add(ESkillType.ShockingHit, new SkillLocaliation("SKILL_Shockinghit_TITLE", "SKILL_Shockinghit_DETAIL"));
        mSkillLocals.Add(ESkillType.BloodySlash, new SkillLocaliation("SKILL_Bloodyslash_TITLE", "SKILL_Bloodyslash_DETAIL"));
        mSkillLocals.Add(ESkillType.CurvedArrow, new SkillLocaliation("SKILL_Curvedarrow_TITLE", "SKILL_Curvedarrow_DETAIL"));
        mSkillLocals.Add(ESkillType.ClusterGrenade, new SkillLocaliation("SKILL_Clustergrenade_TITLE", "SKILL_Clustergrenade_DETAIL"));
        mSkillLocals.Add(ESkillType.DeadlyVenom, new SkillLocaliation("SKILL_Deadlyvenom_TITLE", "SKILL_Deadlyvenom_DETAIL"));
        mSkillLocals.Add(ESkillType.FireShield, new SkillLocaliation("SKILL_Fireshield_TITLE", "SKILL_Fireshield_DETAIL"));
        mSkillLocals.Add(ESkillType.VenomSpray, new SkillLocaliation("SKILL_Multi spray_TITLE", "SKILL_Multi spray_DETAIL"));
    }

    /// <summary>
    /// Returns the title key. For a skill that is not mapped, which includes every skill before the
    /// first Load, it logs an error and returns the skill's enum name.
    /// </summary>
    public string GetSkillTitle(ESkillType skill)
    {
        if (mSkillLocals.ContainsKey(skill))
        {
            return mSkillLocals[skill].title;
        }

        Debug.LogError("No localization title for skill " + skill);
        return "" + skill;
    }

    /// <summary>
    /// Behaves like GetSkillTitle but returns the detail key.
    /// </summary>
    public string GetSkillDetail(ESkillType skill)
    {
        if (mSkillLocals.ContainsKey(skill))
        {
            return mSkillLocals[skill].details;
        }

        Debug.LogError("No localization detail for skill " + skill);
        return "" + skill;
    }
    #endregion
}
