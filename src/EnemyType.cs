/*
 * Enemy kinds numbered 0–25, with NUM at 26; each ELITE_ value is its base kind plus 11, as with
 * HATI 2 and ELITE_HATI 13.
 */
using UnityEngine;

public enum EnemyType
{
	Monster01,
	ZombieWarrior,
	HATI,
	OBSIDIAN,
	MOB_REVOLVER,
	MOB_SMG,
	MERCENARY_ASSAULT_RIFLE,
	MERCENARY_SHOTGUN,
	GIANT,
	GHOST,
	SPIT,
	MONK,
	WORM,
	//精英
	ELITE_HATI,
	ELITE_OBSIDIAN,
	ELITE_MOB_REVOLVER,//步兵手枪精英兵
	ELITE_MOB_SMG,//步兵精英兵
	ELITE_MERCENARY_ASSAULT_RIFLE,
	ELITE_MERCENARY_SHOTGUN,
	ELITE_GIANT,
	ELITE_GHOST,
	ELITE_SPIT,
	ELITE_MONK,
	ELITE_WORM,
	//Boss 
	SHELL,
	MERCENARY_BOSS,
	NUM
}
