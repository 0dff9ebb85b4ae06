/*
 * Holds a Knight's spawn pose by playing the parts' LYING animation; it does nothing per frame.
 */
using UnityEngine;

public class KnightBornIdleState : CreatureState {
	public KnightBornIdleState()
	{
	}
	
	override public void Start(Creature creature)
	{
		Knight knight = (Knight)creature;
		knight.PlayPartsAnim(ECreatureAnim.LYING);
		
	}
	
	override public void Update(Creature creature)
	{
		
	}
}
