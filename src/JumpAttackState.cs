/*
 * Runs the jump attack in two phases. For MarkDuration seconds the ground marker follows the
 * target and the creature turns to it. Afterward the marker hides and DoAutoTarget carries the
 * creature in, and only the local instance calls DoAttack.
 */
using UnityEngine;

public class JumpAttackState : CreatureState {
	public JumpAttackState()
	{
		IsAttackState = true;
	}
	
	override public void Start(Creature creature)
	{
		creature.PlayAnim(11);
		creature.ResetAttack(ESkillType.JumpAttack);
		VFXManager.GetInstance().CreateObject("ZB_effect/ZB_MagicReady_001", creature.GetPosition(), 3f, true, false, 1f);
		
		VFXManager.GetInstance().CreateObject("ZB_effect/vfx_knight_jumpattack", creature.GetTransform(), Vector3.zero, creature.GetTransform().forward, -1f, true, false, 1f, 1f);
		
		creature.PlaySound(ESoundName.sound_preskill);
		
		// Without a target, the marker is not shown here and Update's follow step is skipped.
		if (creature.Target != null)
		{
			creature.TargetPosition = creature.Target.GetPosition();
			creature.Mark.SetActive(true);
			creature.Mark.transform.position = creature.TargetPosition;
		}
	}
	
	override public void Update(Creature creature)
	{
		if (creature.IsLocal())
		{
			creature.DoAttack(ESkillType.JumpAttack);
		}
		
		
		JumpAttackSkill jumpSkill = creature.GetSkill(ESkillType.JumpAttack) as JumpAttackSkill;
		if (creature.Mark.activeSelf && creature.Target != null)
		{
			creature.TargetPosition = Vector3.MoveTowards(creature.TargetPosition,
				creature.Target.GetPosition(),
				jumpSkill.MarkMoveSpeed * Time.deltaTime);
			creature.Mark.transform.position = creature.TargetPosition;
			creature.TurnTo(creature.TargetPosition, 360, 1 );
		}
		
		
		if (Time.time - creature.StateStartTime > jumpSkill.MarkDuration)
		{
			// Mark.activeSelf works as a one-shot flag, so the jump speed is computed only on the
			// first frame after MarkDuration.
			if (creature.Mark.activeSelf)
			{
				creature.Mark.SetActive(false);
				if (creature.Target != null)
				{
					//set move speed
					jumpSkill.AutoTargetSpeed = (creature.GetPosition() - creature.Target.GetPosition()).magnitude/jumpSkill.JumpTime;
				}
			}
			creature.DoAutoTarget(creature.Target, ESkillType.JumpAttack, true);
		}
	}
}
