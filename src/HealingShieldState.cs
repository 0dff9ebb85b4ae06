/*
 * Casts a group heal that also passes the skill's BuffInfo to each healed unit. Each time the
 * skill trigger fires, the whole friendly side is gathered into mFriendsList: every player for a
 * local assistant, or every scene enemy for any other creature. Each unit is healed by attack
 * power times HealReinforce, raised by any passive bonus, and the state finishes past 90 percent
 * of the animation.
 */
using System.Collections.Generic;

public class HealingShieldState : CreatureSkillAttackState
{
    /// <summary>
    /// The list is reused across triggers and cleared before each fill, so units gathered by an
    /// earlier cast are not healed again by a later one.
    /// </summary>
    private readonly List<GameUnit> mFriendsList = new List<GameUnit>();

    public HealingShieldState()
    {
    }

    public override void Start(Creature creature)
    {
        base.Start(creature);
        creature.PlayAnim(ClipIndex.A11_skill2);
        creature.ResetAttack(ESkillType.HealingShield);
    }

    public override void Update(Creature creature)
    {
        GameUnit target = null;

        if (creature.GetActState() == EActState.CHAIN)
        {
            target = LocalPlayer.GetInstance();
        }
        else
        {
            target = creature.Target;
        }

        // A target is required for the heal to run, though the list of healed units does not
        // depend on which unit it is.
        if (target != null)
        {
            LookAtTarget(creature, -1);

            var skill = creature.GetSkill(ESkillType.HealingShield) as HealingShieldSkill;

            if (creature.IsSkillTriggered(ESkillType.HealingShield))
            {
                mFriendsList.Clear();

                if (creature.GameUnitType == EGameUnitType.ASSISTANT)
                {
                    // A non-local assistant adds nothing to the list, so it heals no one.
                    if (creature.IsLocal())
                    {
                        List<GameUnit> players = GameWorld.GetInstance().GetPlayerList();

                        foreach (var player in players)
                        {
                            mFriendsList.Add(player);
                        }
                    }
                }
                else
                {
                    Dictionary<string, Enemy> enemies = GameScene.GetInstance().GetEnemies();

                    foreach (var enemy in enemies)
                    {
                        mFriendsList.Add(enemy.Value);
                    }
                }

                foreach (var unit in mFriendsList)
                {
                    creature.mHealedGameUnitList.Add(unit);

                    float healValue = creature.AttackPower*skill.HealReinforce;

                    if (creature.mPassiveSkillManager != null)
                    {
                        healValue *=
                            1 + creature.mPassiveSkillManager.GetDamageIncreaseRate(ESkillType.HealingShield);
                    }

                    unit.OnHeal(creature, healValue, skill.BuffInfo);
                }
            }
        }

        if (creature.CurrentAnimTime > 0.9) //    正常完成连击的情况，0.9S是随意选的，因为最后一个攻击上面没有添加最大攻击范围
        {
            creature.OnSkillStateFinish(this);
            return;
        }
    }
}
