//sound name
public enum ESoundName
{
	/// <summary>
	/// The five music_ entries take 0–4, and the sound_ entries continue from 5 without gaps.
	/// </summary>
	music_menu, //0
	music_battle,
	music_bossfight,
	music_win,
	music_lose,
	
	sound_attack_blunt,
	sound_attack_blade,
	sound_attack_bow,
	sound_hit_blunt,
	sound_hit_blade,
	sound_hit_sharp,
	sound_fall,
	sound_shake,
	
	sound_preskill,
	sound_infect,
	sound_fart,
	sound_spray,
	sound_crazyrush,
	sound_shield,
	sound_stun,

	sound_archer_finalattack,
	sound_archer_skill,
	sound_heavy_skill,
	
	sound_rifle_attack,
	sound_rifle_blow,
	
	sound_fireball,
	sound_firepillar,
	sound_firehell,
	sound_firehit,
	
	sound_heal, 
	sound_healpluse,
	
	sound_poison_attack,
	sound_poison_hit,
	
	sound_darkmagic,
	sound_darkmagic_heal,
	
	sound_knight_throwattack, 
	sound_knight_spinattack,
	
	sound_stoneman_attack,
	sound_stoneman_throw_fall,
	sound_stoneman_footstep,
	
	sound_thunder,
	sound_cyclone,
	
	sound_dragon_fly, 
	sound_dragon_rush,
	sound_dragon_shout, 
	
	sound_arcmage_move,
	
	sound_stonespike,
	
	sound_human_shout,
	sound_human_die,
	
	sound_zombie_shout,
	sound_zombie_die,
	
	sound_drop_coin,
	sound_drop_bottle, 
	
	sound_use_bottle,
	
	sound_pressbutton,
	sound_switchmenu,
	sound_cancel,
	
	sound_trade,
	sound_equipment,
	sound_class_change,
	sound_class_finish,
	sound_feed,
	
	sound_summon_start,
	sound_summon_finish,
	
	sound_levelup,
	sound_achievement,
	sound_lighting,
	sound_drop_item,
	sound_pickup,
	sound_weapon_upgrade,
	sound_chest,
	/// <summary>
	/// At 71, this is the highest implicitly numbered entry.
	/// </summary>
	sound_darkmagic2,

	/// <summary>
	/// Pinned at 255, which leaves 72–254 unused; every value fits in a byte, and inserting a sound
	/// above shifts all the implicit values after it but never sound_none.
	/// </summary>
	sound_none = 255
}
