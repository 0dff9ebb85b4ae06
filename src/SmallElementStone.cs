/*
 * A small element stone enemy with a fist melee attack and a three-state rush. Init links both
 * attacks to the fist collider, sets the rush effect and sound, and adds the later rush states.
 * Update moves from the second rush state to the third once the rush Duration has passed. Hits
 * from either attack play a blunt sound.
 */
using UnityEngine;

//小元素石
public class SmallElementStone : Enemy
{
	public Collider mSwordCollider;

	private RushSkill mRushSkill;

	private SmallEleStoneEnemyInfo mInfo;

    public SmallElementStone()
    {
        mCreatureType = ECreatureType.SMALL_ELEMENT_STONE;
		// Each array position is an animation slot, as the trailing comments name. Entries holding
		// a single space fill slots with no named state.
		mAnimNames = new string[]{
		    "Base.Idle",            //Idle
            "Base.Run",             //Run
		    "Base.Attack",          //Attack
		    "Base.BeHit",           //BeHit
		    "Base.Stun",            //Dizzy
		    "Base.Floating",        //Float
		    "Base.Dead",            //Dead
		    " ",                    //Reel
		    " ",                    //WeekReel
		    " ",                    //BeBlow
		    " ",                   //BeThrow
		    " ",                    //GetUp
		    "Base.Lying",           //Lying
		    "Base.GetUp",           //StandUp
		    "Base.GetDown",         //GetDown
		    " ",                    //Flash
		    " ",                    //Glue
		    " ",                    //HoldUp
		    " ",                    //Slow
		    " ",                    //EnclosedFire
		    " ",
		    "Base.Power1",          //CreatureSkill1
            "Base.Power2",          //CreatureSkill2
            "Base.Power3"           //CreatureSkill3

		};
    }
    
	public override void Init() {
		IsNewState = true;
		base.Init();
		mSwordCollider = InitWeaponCollider (BoneName.SmallElementFist, true);
		InitNormalSkill (ESkillType.CreatureMeleeAttack, MELEE_ATTACK_STATE);
		mRushSkill = (InitSkill(ESkillType.RushAttack, RUSH_ATTACK1_STATE) as RushSkill);
		mRushSkill.VFXName = "ZB_effect/vfx_smallele_rush";
		mRushSkill.Sound = ESoundName.sound_crazyrush;
		mRushSkill.SoundVolume = 0.7f;
		SetSkill (mRushSkill);
		AddSkillState (RUSH_ATTACK2_STATE);
		AddSkillState (RUSH_ATTACK3_STATE);
		ConditionStateManager.GetInstance ().InitConditionState (this);
		mInfo = CreatureParameter.GetInstance ().SmallEleStone;
	}
	
	public override void DoAttack(ESkillType skill)
	{
		// Other skill types do nothing here.
		if (skill == ESkillType.CreatureMeleeAttack || skill == ESkillType.RushAttack)
		{
			DoAttack (GetSkill (skill), mSwordCollider);
		}
	}
	
	public override void Update()
	{
		base.Update ();
		// Measured from StateStartTime: with a rush Duration of 0.8, the first Update after 0.8
		// seconds switches to the third state.
		if (mState == RUSH_ATTACK2_STATE && Time.time - StateStartTime > mRushSkill.Duration)
		{
			SetState(RUSH_ATTACK3_STATE, true, EActState.NONE);
		}
	}

	public override void OnHitTarget (GameUnit target, ESkillType skillType, HitTargetInfo info)
	{
		if (skillType == ESkillType.CreatureMeleeAttack || skillType == ESkillType.RushAttack) {
			target.PlaySound(ESoundName.sound_hit_blunt);
		}
	}
}
