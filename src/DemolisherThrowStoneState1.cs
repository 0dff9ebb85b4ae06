/*
 * This is the first phase of the stone throw. Start picks a target and places the ground marker at
 * a random offset around it, and Update slides that point toward the target, leaving it in
 * creature.TargetPosition for DemolisherThrowStoneState2.
 */
using UnityEngine;

public class DemolisherThrowStoneState1 : CreatureState {
    public DemolisherThrowStoneState1()
    { 
    }
    override public void Start(Creature creature)
    {
		DemolisherThrowStoneSkill demolisherThrowStoneSkill = creature.GetSkill(ESkillType.DemolisherThrowStone) as DemolisherThrowStoneSkill;
		creature.Target = creature.GetTarget(false);
		
		// A random direction is flattened to y = 0, re-normalized and scaled by a length between
		// MarkRadius.x and MarkRadius.y. With MarkRadius (2, 5), the marker starts 2 to 5 units
		// from the target.
		Vector3 randomDir = Random.onUnitSphere;
		randomDir.y = 0;
		randomDir = randomDir.normalized * Random.Range(demolisherThrowStoneSkill.MarkRadius.x,demolisherThrowStoneSkill.MarkRadius.y);
		creature.TargetPosition = creature.Target.GetPosition() + randomDir;
		
		creature.Mark.SetActive(true);
		creature.Mark.transform.position = creature.TargetPosition;
    }
	
	override public void Update(Creature creature)
	{
		DemolisherThrowStoneSkill demolisherThrowStoneSkill = creature.GetSkill(ESkillType.DemolisherThrowStone) as DemolisherThrowStoneSkill;
		if (creature.Target != null)
		{
			creature.TargetPosition = Vector3.MoveTowards(creature.TargetPosition,
				creature.Target.GetPosition(),
				demolisherThrowStoneSkill.MarkMoveSpeed * Time.deltaTime);
			
			creature.Mark.transform.position = creature.TargetPosition;
		}
	}
}
