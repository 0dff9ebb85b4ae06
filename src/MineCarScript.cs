/*
 * Damages player, assistant and enemy units that stay in its trigger and pushes them away from the
 * cart, with a per-name cooldown so each name is hit at most once per interval.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MineCarScript : MonoBehaviour {
    public float checkTimeInteral;
    public float force;
    public float damage;

    private Dictionary<string, float> checkTimerList;

	// Use this for initialization
	void Start () {
        checkTimerList = new Dictionary<string, float>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void OnTriggerStay(Collider c)
    {
        if (c.gameObject.layer == PhysicsLayer.PLAYER || c.gameObject.layer == PhysicsLayer.ASSISTANT || c.gameObject.layer == PhysicsLayer.ENEMY)
        {
            if (!check(c.gameObject.name))
                return;
            // The unit is found by object name; the cooldown is refreshed even when the unit
            // cannot be hit.
            GameUnit unit = GameScene.GetInstance().FindGameUnit(c.gameObject.name);
            DamageProperty property = MakeDamageToGameUnit(unit);
            if (unit.isCanBeHit)
            {
                unit.OnHit(null, property);
            }
        }
    }

    private DamageProperty MakeDamageToGameUnit(GameUnit target)
    {
        DamageProperty property = DamageProperty.ShareProperty();
        property.damage = damage;
        property.IsCritical = false;
        property.IsStaticDamage = true;
        Vector3 relativePos = target.GetPosition() - this.gameObject.transform.position;
        // The push points from cart to target: a target 3 units east with force 10 gets (10,0,0).
        property.hitForce = Vector3.Normalize(relativePos) * force;
        return property;
    }

    private bool check(string unit)
    {
        if (!checkTimerList.ContainsKey(unit))
        {
            checkTimerList.Add(unit, Time.time);
            return true;
        }
        // The check is strictly greater than the interval: with interval 1, a hit at 5.0 blocks
        // contact at 5.8 and allows it at 6.1, which restarts the timer. Units with the same name
        // share one timer.
        if (Time.time - checkTimerList[unit] > checkTimeInteral)
        {
            checkTimerList[unit] = Time.time;
            return true;
        }
        return false;
    }
}
