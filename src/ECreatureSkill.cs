/// <summary>
/// SKILL_COLORTEAM_FIRE is the colour-team value of an assistant without a colour skill, the 200
/// that RoleBase.IsElite and ESkillType.TeamSkillNone also use.
/// </summary>
public enum ECreatureSkill
{
	SKILL_COLORTEAM_FIRE = 200,
};
