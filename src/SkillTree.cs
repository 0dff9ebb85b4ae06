/*
 * Tracks a character's skill points across 19 skills arranged as three branches from a root skill,
 * and decides which skills may take another point. Each ECharacterSkillType value is used directly
 * as an index into the parallel arrays for skill objects, full-point caps, title keys and
 * description keys, so all four must stay in enum order. Init loads settings and gives the root
 * skill its first point. AddPoint moves points from the unspent TotalPoint pool into a skill, and
 * Start then applies every skill holding points to the owner. Write and Read save and restore the
 * pool, the chain skill and all 19 point counts.
 */
using System;
using UnityEngine;

public class SkillTree
{
	public enum ECharacterSkillType
	{
		Skill_Infect,
		Skill_Command,
		Skill_Force,
		Skill_Spray,
		Skill_Drive,
		Skill_Morale,
		Skill_Inspire,
		Skill_Reckless,
		Skill_SharpTeeth,
		Skill_CrazyRush,
		Skill_BodyOdour,
		Skill_Venom,
		Skill_AllAttack,
		Skill_Horror,
		Skill_Carrion,
		Skill_Fart,
		Skill_BloodThirsty,
		Skill_Encourage,
		Skill_Berserker,
		Skill_Num
	}

	/// <summary>
	/// Cap that IncreasePoint checks against.
	/// </summary>
	public const int MAX_SKILL_POINT = 25;

	/// <summary>
	/// Per-skill maximum points, indexed by ECharacterSkillType.
	/// </summary>
	private byte[] mSkillFullPoints;

	/// <summary>
	/// Skill objects indexed by ECharacterSkillType; their PointNum values are the spent points.
	/// </summary>
	private ICharacterSkill[] mSkills;

	private SkillTree.ECharacterSkillType[] mInitiativeSkills;

	/// <summary>
	/// Unspent points the player can still assign; AddPoint lowers it and IncreasePoint and
	/// ClearAllSkillPoints raise it.
	/// </summary>
	private int mTotalPoint;

	private GameUnit mPlayer;

	private string[] mTitleIds;

	private string[] mDescriptionIds;

	/// <summary>
	/// Chosen chain skill; Read passes it to the owning Player and ClearAllSkillPoints resets it to
	/// Infect.
	/// </summary>
	public ESkillType TakedSkill;

	public int TotalPoint
	{
		get
		{
			return this.mTotalPoint;
		}
		set
		{
			this.mTotalPoint = value;
		}
	}

	public SkillTree(GameUnit owner)
	{
		this.mPlayer = owner;
		// The caps repeat 1,3,3: the root and each branch's single-skill tiers cap at 1, and each
		// pair of sibling skills caps at 3.
		int[] original_skillFullPoints = new int[]
		{
			1,
			3,
			3,
			1,
			3,
			3,
			1,
			3,
			3,
			1,
			3,
			3,
			1,
			3,
			3,
			1,
			3,
			3,
			1
		};
		// Convert.ToByte throws OverflowException for any cap outside 0 to 255.
		this.mSkillFullPoints = Array.ConvertAll<int, byte>(original_skillFullPoints, (int i) => Convert.ToByte(i));
		// Each slot's skill class must match the enum value at that index, because lookups cast
		// the enum straight to an index.
		this.mSkills = new ICharacterSkill[19];
		this.mSkills[0] = new CharacterInfectSkill();
		this.mSkills[1] = new CharacterCommandSkill();
		this.mSkills[2] = new CharacterForceSkill();
		this.mSkills[3] = new CharacterSpraySkill();
		this.mSkills[4] = new CharacterDriveSkill();
		this.mSkills[5] = new CharacterMoraleSkill();
		this.mSkills[6] = new CharacterInspireSkill();
		this.mSkills[7] = new CharacterRecklessSkill();
		this.mSkills[8] = new CharacterSharpTeethSkill();
		this.mSkills[9] = new CrazyRushSkill();
		this.mSkills[10] = new CharacterBodyOdourSkill();
		this.mSkills[11] = new CharacterVenomSkill();
		this.mSkills[12] = new CharacterAllAttackSkill();
		this.mSkills[13] = new CharacterHorrorSkill();
		this.mSkills[14] = new CharacterCarrionSkill();
		this.mSkills[15] = new CharacterFartSkill();
		this.mSkills[16] = new CharacterBloodThirstySkill();
		this.mSkills[17] = new CharacterEncourageSkill();
		this.mSkills[18] = new CharacterBerserkerSkill();
		ICharacterSkill[] mSkills = this.mSkills;
		for (int i = 0; i < mSkills.Length; i++)
		{
			ICharacterSkill iCharacterSkill = mSkills[i];
			if (iCharacterSkill != null)
			{
				iCharacterSkill.SetOwner(owner);
			}
		}
		this.mInitiativeSkills = new SkillTree.ECharacterSkillType[]
		{
			SkillTree.ECharacterSkillType.Skill_Infect,
			SkillTree.ECharacterSkillType.Skill_Spray,
			SkillTree.ECharacterSkillType.Skill_CrazyRush,
			SkillTree.ECharacterSkillType.Skill_Fart
		};
		this.mTitleIds = new string[]
		{
			"PLAYER_SKILL_INFECT_TITLE",
			"PLAYER_SKILL_COMMAND_TITLE",
			"PLAYER_SKILL_FORCE_TITLE",
			"PLAYER_SKILL_SPRAY_TITLE",
			"PLAYER_SKILL_DRIVE_TITLE",
			"PLAYER_SKILL_MORALE_TITLE",
			"PLAYER_SKILL_INSPIRE_TITLE",
			"PLAYER_SKILL_RECKLESS_TITLE",
			"PLAYER_SKILL_SHARPTEETH_TITLE",
			"PLAYER_SKILL_CRAZYRUSH_TITLE",
			"PLAYER_SKILL_BODYODOUR_TITLE",
			"PLAYER_SKILL_VENOM_TITLE",
			"PLAYER_SKILL_ALLATTACK_TITLE",
			"PLAYER_SKILL_HORROR_TITLE",
			"PLAYER_SKILL_CARRION_TITLE",
			"PLAYER_SKILL_FART_TITLE",
			"PLAYER_SKILL_BLOODTHIRSTY_TITLE",
			"PLAYER_SKILL_ENCOURAGE_TITLE",
			"PLAYER_SKILL_BERSERKER_TITLE"
		};
		this.mDescriptionIds = new string[]
		{
			"PLAYER_SKILL_INFECT_DETAILS",
			"PLAYER_SKILL_COMMAND_DETAILS",
			"PLAYER_SKILL_FORCE_DETAILS",
			"PLAYER_SKILL_SPRAY_DETAILS",
			"PLAYER_SKILL_DRIVE_DETAILS",
			"PLAYER_SKILL_MORALE_DETAILS",
			"PLAYER_SKILL_INSPIRE_DETAILS",
			"PLAYER_SKILL_RECKLESS_DETAILS",
			"PLAYER_SKILL_SHARPTEETH_DETAILS",
			"PLAYER_SKILL_CRAZYRUSH_DETAILS",
			"PLAYER_SKILL_BODYODOUR_DETAILS",
			"PLAYER_SKILL_VENOM_DETAILS",
			"PLAYER_SKILL_ALLATTACK_DETAILS",
			"PLAYER_SKILL_HORROR_DETAILS",
			"PLAYER_SKILL_CARRION_DETAILS",
			"PLAYER_SKILL_FART_DETAILS",
			"PLAYER_SKILL_BLOODTHIRSTY_DETAILS",
			"PLAYER_SKILL_ENCOURAGE_DETAILS",
			"PLAYER_SKILL_BERSERKER_DETAILS"
		};
		// New trees start with Infect as the chain skill.
		this.TakedSkill = ESkillType.Infect;
	}

	/// <summary>
	/// Compares the skill's spent points with its cap; for example Command with 3 of 3 returns
	/// true, with 2 of 3 false.
	/// </summary>
	public bool IsFullPoint(SkillTree.ECharacterSkillType skillType)
	{
		int num = (int)skillType;
		ICharacterSkill iCharacterSkill = this.mSkills[num];
		return iCharacterSkill.PointNum >= this.mSkillFullPoints[num];
	}

	public bool IsPointRise(SkillTree.ECharacterSkillType skillType)
	{
		int num = (int)skillType;
		ICharacterSkill iCharacterSkill = this.mSkills[num];
		return iCharacterSkill.PointNum >= 1;
	}

	/// <summary>
	/// Encodes the prerequisites: Infect unlocks three branches, each running pair, single, pair,
	/// final. In each branch both skills of a pair must be full to unlock the next single, and the
	/// single must be full to unlock the next pair. For example Spray opens only when Command and
	/// Force both hold 3 points. Indexes outside the enum return false.
	/// </summary>
	public bool IsAvariable(int iIndex)
	{
		bool result = false;
		SkillTree.ECharacterSkillType eCharacterSkillType = (SkillTree.ECharacterSkillType)iIndex;
		switch (eCharacterSkillType)
		{
		case SkillTree.ECharacterSkillType.Skill_Infect:
			result = true;
			break;
		case SkillTree.ECharacterSkillType.Skill_Command:
		case SkillTree.ECharacterSkillType.Skill_Force:
			result = this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Infect);
			break;
		case SkillTree.ECharacterSkillType.Skill_Spray:
			result = (this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Command) && this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Force));
			break;
		case SkillTree.ECharacterSkillType.Skill_Drive:
		case SkillTree.ECharacterSkillType.Skill_Morale:
			result = this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Spray);
			break;
		case SkillTree.ECharacterSkillType.Skill_Inspire:
			result = (this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Drive) && this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Morale));
			break;
		case SkillTree.ECharacterSkillType.Skill_Reckless:
		case SkillTree.ECharacterSkillType.Skill_SharpTeeth:
			result = this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Infect);
			break;
		case SkillTree.ECharacterSkillType.Skill_CrazyRush:
			result = (this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Reckless) && this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_SharpTeeth));
			break;
		case SkillTree.ECharacterSkillType.Skill_BodyOdour:
		case SkillTree.ECharacterSkillType.Skill_Venom:
			result = this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_CrazyRush);
			break;
		case SkillTree.ECharacterSkillType.Skill_AllAttack:
			result = (this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_BodyOdour) && this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Venom));
			break;
		case SkillTree.ECharacterSkillType.Skill_Horror:
		case SkillTree.ECharacterSkillType.Skill_Carrion:
			result = this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Infect);
			break;
		case SkillTree.ECharacterSkillType.Skill_Fart:
			result = (this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Horror) && this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Carrion));
			break;
		case SkillTree.ECharacterSkillType.Skill_BloodThirsty:
		case SkillTree.ECharacterSkillType.Skill_Encourage:
			result = this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Fart);
			break;
		case SkillTree.ECharacterSkillType.Skill_Berserker:
			result = (this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_BloodThirsty) && this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Encourage));
			break;
		default:
			result = false;
			break;
		}
		return result;
	}

	/// <summary>
	/// Returns true once every skill in the given skill's tier is full: both members of a pair, or
	/// the skill itself for a single tier. Infect always returns true.
	/// </summary>
	public bool CanGoUp(SkillTree.ECharacterSkillType skillType)
	{
		bool result = false;
		switch (skillType)
		{
		case SkillTree.ECharacterSkillType.Skill_Infect:
			result = true;
			break;
		case SkillTree.ECharacterSkillType.Skill_Command:
		case SkillTree.ECharacterSkillType.Skill_Force:
			result = (this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Command) && this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Force));
			break;
		case SkillTree.ECharacterSkillType.Skill_Spray:
			result = this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Spray);
			break;
		case SkillTree.ECharacterSkillType.Skill_Drive:
		case SkillTree.ECharacterSkillType.Skill_Morale:
			result = (this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Drive) && this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Morale));
			break;
		case SkillTree.ECharacterSkillType.Skill_Inspire:
			result = this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Inspire);
			break;
		case SkillTree.ECharacterSkillType.Skill_Reckless:
		case SkillTree.ECharacterSkillType.Skill_SharpTeeth:
			result = (this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Reckless) && this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_SharpTeeth));
			break;
		case SkillTree.ECharacterSkillType.Skill_CrazyRush:
			result = this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_CrazyRush);
			break;
		case SkillTree.ECharacterSkillType.Skill_BodyOdour:
		case SkillTree.ECharacterSkillType.Skill_Venom:
			result = (this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_BodyOdour) && this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Venom));
			break;
		case SkillTree.ECharacterSkillType.Skill_AllAttack:
			result = this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_AllAttack);
			break;
		case SkillTree.ECharacterSkillType.Skill_Horror:
		case SkillTree.ECharacterSkillType.Skill_Carrion:
			result = (this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Horror) && this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Carrion));
			break;
		case SkillTree.ECharacterSkillType.Skill_Fart:
			result = this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Fart);
			break;
		case SkillTree.ECharacterSkillType.Skill_BloodThirsty:
		case SkillTree.ECharacterSkillType.Skill_Encourage:
			result = (this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_BloodThirsty) && this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Encourage));
			break;
		case SkillTree.ECharacterSkillType.Skill_Berserker:
			result = this.IsFullPoint(SkillTree.ECharacterSkillType.Skill_Berserker);
			break;
		default:
			result = false;
			break;
		}
		return result;
	}

	/// <summary>
	/// Checks the three branch-ending skills in a fixed order (Inspire, AllAttack, Berserker) and
	/// returns the first with any points, or null if none has any.
	/// </summary>
	public ICharacterSkill GetFinalSkill()
	{
		ICharacterSkill iCharacterSkill = this.mSkills[6];
		if (iCharacterSkill.PointNum > 0)
		{
			return iCharacterSkill;
		}
		iCharacterSkill = this.mSkills[12];
		if (iCharacterSkill.PointNum > 0)
		{
			return iCharacterSkill;
		}
		iCharacterSkill = this.mSkills[18];
		if (iCharacterSkill.PointNum > 0)
		{
			return iCharacterSkill;
		}
		return null;
	}

	/// <summary>
	/// Maps the final skill to 0, 1 or 2 in the same order; returns -1 when there is no final skill
	/// or its type matches none of the three.
	/// </summary>
	public int GetFinalSkillModelType()
	{
		ICharacterSkill finalSkill = this.GetFinalSkill();
		if (finalSkill != null)
		{
			if (finalSkill.GetSkillType() == ESkillType.Inspire)
			{
				return 0;
			}
			if (finalSkill.GetSkillType() == ESkillType.AllAttack)
			{
				return 1;
			}
			if (finalSkill.GetSkillType() == ESkillType.Berserker)
			{
				return 2;
			}
		}
		return -1;
	}

	/// <summary>
	/// Requires the ESkillType values for these 19 skills to be consecutive from 2 and in enum
	/// order; a skill with no setting in fightConfig keeps its uninitialised state.
	/// </summary>
	public void Init(FightConfig fightConfig)
	{
		for (int i = 0; i < 19; i++)
		{
			ESkillType type = (ESkillType)(i + 2);
			SkillSetting skillByType = fightConfig.GetSkillByType(type);
			if (skillByType != null)
			{
				this.mSkills[i].Init(skillByType);
			}
		}
		// The root skill always starts with one point, so the first tier of every branch can open.
		this.mSkills[0].PointNum = 1;
	}

	/// <summary>
	/// Only eight skill types are mapped here; any other type logs a warning and returns null.
	/// </summary>
	public ICharacterSkill GetSkill(ESkillType skillType)
	{
		ICharacterSkill result = null;
		switch (skillType)
		{
		case ESkillType.Infect:
			result = this.mSkills[0];
			break;
		case ESkillType.CrazyRush:
			result = this.mSkills[9];
			break;
		case ESkillType.Fart:
			result = this.mSkills[15];
			break;
		case ESkillType.Venom:
			result = this.mSkills[11];
			break;
		case ESkillType.Spray:
			result = this.mSkills[3];
			break;
		case ESkillType.Reckless:
			result = this.mSkills[7];
			break;
		case ESkillType.BodyOdour:
			result = this.mSkills[10];
			break;
		case ESkillType.BloodThirsty:
			result = this.mSkills[16];
			break;
		default:
			Debug.LogWarning("Skill not found: " + skillType);
			break;
		}
		return result;
	}

	/// <summary>
	/// Needs an unspent point, an unlocked skill and room below that skill's cap.
	/// </summary>
	public bool CanAddPoint(SkillTree.ECharacterSkillType skillType)
	{
		int eCharacterSkillType = (int)skillType;
		return this.TotalPoint > 0 && this.IsAvariable(eCharacterSkillType) && !this.IsFullPoint(skillType);
	}

	/// <summary>
	/// Does not check CanAddPoint itself; point is truncated to a byte before it is added to the
	/// skill.
	/// </summary>
	public void AddPoint(SkillTree.ECharacterSkillType skillType, int point)
	{
		int num = (int)skillType;
		ICharacterSkill iCharacterSkill = this.mSkills[num];
		iCharacterSkill.PointNum += (byte)point;
		this.TotalPoint -= point;
	}

	public int GetCurrentPoint(int index)
	{
		ICharacterSkill iCharacterSkill = this.mSkills[index];
		return (int)iCharacterSkill.PointNum;
	}

	public int GetFullPoint(int index)
	{
		return (int)this.mSkillFullPoints[index];
	}

	/// <summary>
	/// Formats as spent over cap, for example "2/3".
	/// </summary>
	public string GetPointDesc(SkillTree.ECharacterSkillType skillType)
	{
		int num = (int)skillType;
		ICharacterSkill iCharacterSkill = this.mSkills[num];
		return string.Concat(new object[]
		{
			iCharacterSkill.PointNum,
			"/",
			(int)this.mSkillFullPoints[num]
		});
	}

	/// <summary>
	/// Copies the 19 point counts in enum order, which is the layout Write saves and Read restores.
	/// </summary>
	public byte[] GetCurrentSkillPoints()
	{
		byte[] array = new byte[19];
		for (int i = 0; i < 19; i++)
		{
			array[i] = this.mSkills[i].PointNum;
		}
		return array;
	}

	/// <summary>
	/// The destination array must already exist with room for 19 entries; Array.Copy does not
	/// allocate it.
	/// </summary>
	public void Write(ref SerializedPlayer serializedPlayer)
	{
		serializedPlayer.mTotalPointNum = this.TotalPoint;
		serializedPlayer.TakedSkill = (int)this.TakedSkill;
		byte[] currentSkillPoints = this.GetCurrentSkillPoints();
		Array.Copy(currentSkillPoints, serializedPlayer.mSkillPoints, currentSkillPoints.Length);
	}

	public void Read(SerializedPlayer serializedPlayer)
	{
		this.TotalPoint = serializedPlayer.mTotalPointNum;
		this.TakedSkill = (ESkillType)serializedPlayer.TakedSkill;
		// Restores points without checking them against the caps or the unlock rules.
		for (int i = 0; i < 19; i++)
		{
			this.mSkills[i].PointNum = serializedPlayer.mSkillPoints[i];
		}
		// Only a Player owner is told about the restored chain skill; other owners just keep the
		// value.
		if (this.mPlayer != null)
		{
			Player player = this.mPlayer as Player;
			if (player != null)
			{
				player.SetChainSkill(this.TakedSkill);
			}
		}
	}

	/// <summary>
	/// Adds to the pool only when spent points plus the new amount stay within 25; for example 20
	/// spent plus 5 is accepted, but 20 plus 6 adds nothing, not even part of it.
	/// </summary>
	public void IncreasePoint(int point)
	{
		int num = this.GetCurrentPoint();
		if (num + point <= 25)
		{
			this.TotalPoint += point;
		}
	}

	/// <summary>
	/// Sums spent points over all skills; the unspent pool is not included.
	/// </summary>
	public int GetCurrentPoint()
	{
		int num = 0;
		for (int i = 0; i < 19; i++)
		{
			num += (int)this.mSkills[i].PointNum;
		}
		return num;
	}

	/// <summary>
	/// Only skills with at least one point are applied to the owner.
	/// </summary>
	public void Start()
	{
		ICharacterSkill[] mSkills = this.mSkills;
		for (int i = 0; i < mSkills.Length; i++)
		{
			ICharacterSkill iCharacterSkill = mSkills[i];
			if (iCharacterSkill.PointNum > 0)
			{
				iCharacterSkill.Apply(this.mPlayer);
			}
		}
	}

	/// <summary>
	/// Slot 14 is the Carrion skill; with no points the rate is 0, otherwise the skill computes it
	/// from its point count. The three getters below follow the same pattern for slots 1 (Command),
	/// 8 (SharpTeeth) and 5 (Morale).
	/// </summary>
	public float GetHpSkillRateForPlayer()
	{
		int num = (int)this.mSkills[14].PointNum;
		if (num > 0)
		{
			return ((CharacterCarrionSkill)this.mSkills[14]).GetHpIncreasePercents(num);
		}
		return 0f;
	}

	public float GetHpSkillRateForAssistant()
	{
		int num = (int)this.mSkills[1].PointNum;
		if (num > 0)
		{
			return ((CharacterCommandSkill)this.mSkills[1]).GetHpIncreasePercents(num);
		}
		return 0f;
	}

	public float GetAttackSkillRateForPlayer()
	{
		int num = (int)this.mSkills[8].PointNum;
		if (num > 0)
		{
			return ((CharacterSharpTeethSkill)this.mSkills[8]).GetAttackIncreasePercents(num);
		}
		return 0f;
	}

	public float GetAttackSkillRateForAssistant()
	{
		int num = (int)this.mSkills[5].PointNum;
		if (num > 0)
		{
			return ((CharacterMoraleSkill)this.mSkills[5]).GetAttackIncreasePercents(num);
		}
		return 0f;
	}

	public string GetTitle(int index)
	{
		return LocalizationManager.GetInstance().GetString(this.mTitleIds[index]);
	}

	/// <summary>
	/// Fills the localized description's placeholders with the skill's current parameters, and only
	/// when both the text and the parameters are non-null.
	/// </summary>
	public string GetDecription(int index)
	{
		string @string = LocalizationManager.GetInstance().GetString(this.mDescriptionIds[index]);
		object[] descriptionParam = this.mSkills[index].GetDescriptionParam();
		if (descriptionParam != null && @string != null)
		{
			@string = string.Format(@string, descriptionParam);
		}
		return @string;
	}

	/// <summary>
	/// Gives the description for one point above the current level by raising PointNum, reading the
	/// parameters and lowering it again. At full points it uses the current parameters, so the cap
	/// is never passed.
	/// </summary>
	public string GetNextLevelDecription(int index)
	{
		string @string = LocalizationManager.GetInstance().GetString(this.mDescriptionIds[index]);
		object[] array = null;
		if (this.IsFullPoint((SkillTree.ECharacterSkillType)index))
		{
			array = this.mSkills[index].GetDescriptionParam();
		}
		else
		{
			ICharacterSkill skill = this.mSkills[index];
			skill.PointNum += 1;
			array = this.mSkills[index].GetDescriptionParam();
			skill = this.mSkills[index];
			skill.PointNum -= 1;
		}
		if (array != null && @string != null)
		{
			@string = string.Format(@string, array);
		}
		return @string;
	}

	/// <summary>
	/// Refunds every skill except Infect (index 0) into the pool, so Infect keeps its initial
	/// point. For example 3 points in Command and 1 in Spray add 4 to TotalPoint. The chain skill
	/// is reset on the LocalPlayer instance rather than on this tree's owner.
	/// </summary>
	public void ClearAllSkillPoints()
	{
		LocalPlayer.GetInstance().SetChainSkill(ESkillType.Infect);
		this.TakedSkill = ESkillType.Infect;
		int num = 0;
		for (int i = 1; i < 19; i++)
		{
			num += (int)this.mSkills[i].PointNum;
			this.mSkills[i].PointNum = 0;
		}
		this.mTotalPoint += num;
	}

	/// <summary>
	/// Lists the same four skills as the instance field of initiative skills, but needs no tree
	/// instance.
	/// </summary>
	public static bool IsInitiativeSkill(SkillTree.ECharacterSkillType type)
	{
		return type == SkillTree.ECharacterSkillType.Skill_Infect || type == SkillTree.ECharacterSkillType.Skill_Spray || type == SkillTree.ECharacterSkillType.Skill_CrazyRush || type == SkillTree.ECharacterSkillType.Skill_Fart;
	}

	/// <summary>
	/// The three branch-ending skills checked by GetFinalSkill.
	/// </summary>
	public static bool IsFinalSkill(SkillTree.ECharacterSkillType type)
	{
		return type == SkillTree.ECharacterSkillType.Skill_Inspire || type == SkillTree.ECharacterSkillType.Skill_AllAttack || type == SkillTree.ECharacterSkillType.Skill_Berserker;
	}
}
