/*
 * Plain value struct that gathers a bullet's gun element, owner, skill, target, positions,
 * rotation and collision type; assigning it copies every field.
 */
using UnityEngine;

public struct BulletInfo
{
	public GunElement gunElement;
	public GameUnit owner;
	
	public ICharacterSkill skill;
	
	public bool usePosition;
	public Vector3 position;
	
	public bool  useTargetPosition;
	public Vector3 targetPosition;
	
	public GameUnit target;
	
	public float rotation;
	
	public EBulletCheckCollisionType CheckCollisionType;
	public float ParabolaGravity;
}
