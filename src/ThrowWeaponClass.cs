/*
 * Tracks a throwable weapon under an entity so it can leave its mount and come back. Init finds it
 * by the NO_COLLIDE layer and records the chain mount point, container and weapon; Detach frees
 * the container into world space for Move and GetPosition, and Reattach restores the container
 * under its mount and the weapon's original local pose.
 */
using UnityEngine;

public class ThrowWeaponClass
{
    public GameObject Weapon;
    public GameObject WeaponContainer;
    public Quaternion WeaponOriginalRotation;
    public GameObject WeaponPoint;

    public void Init(GameObject entityObject)
    {
        // Inactive children are searched too; if several colliders match, the last one found wins.
        Collider[] colliders = entityObject.GetComponentsInChildren<Collider>(true);
        foreach (Collider collider in colliders)
        {
            if (collider.gameObject.layer == PhysicsLayer.NO_COLLIDE)
            {
                Weapon = collider.gameObject;
                WeaponContainer = Weapon.transform.parent.gameObject;
                WeaponPoint = WeaponContainer.transform.parent.gameObject;
                WeaponOriginalRotation = Weapon.transform.localRotation;
            }
        }
    }

    public void Detach()
    {
        // Clearing the parent keeps the container's world position, while its world rotation is
        // reset to identity.
        WeaponContainer.transform.parent = null;        
        WeaponContainer.transform.rotation = Quaternion.identity;
    }

    public void Reattach()
    {
        Weapon.animation.Stop();
        WeaponContainer.transform.parent = WeaponPoint.transform;
        Weapon.transform.localPosition = Vector3.zero;
        Weapon.transform.localRotation = WeaponOriginalRotation;
        WeaponContainer.transform.localPosition = Vector3.zero;
        WeaponContainer.transform.localRotation = Quaternion.identity;
    }

    public void PlayAnim()
    {
        Weapon.animation.Play();
    }

    public Vector3 GetPosition()
    {
        return WeaponContainer.transform.position;
    }

    public void Move(Vector3 delta)
    {
        WeaponContainer.transform.Translate(delta, Space.World);
    }

    public Collider GetCollider()
    {
        return Weapon.collider;
    }
}
