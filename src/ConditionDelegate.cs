/*
 * Delegate type for a predicate that takes a Creature and returns true or false.
 */
using UnityEngine;

public delegate bool ConditionDelegate(Creature creature);
