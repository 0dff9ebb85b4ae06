/*
 * An Assistant whose constructor and Init override both do nothing.
 */
using UnityEngine;

public class WarriorZombie : Assistant
{
    public WarriorZombie()
    {
    }

    public override void Init()
	{
	}
}
