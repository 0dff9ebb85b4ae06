using UnityEngine;

/// <summary>
/// Sits on a bullet and records whether the bullet has run into a wall.
/// </summary>
public class CollisionBehavior : MonoBehaviour
{
    public bool IsCollideWithWall = false;

    void OnEnable()
    {
        IsCollideWithWall = false;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.layer == PhysicsLayer.WALL)
        {
            IsCollideWithWall = true;
        }
    }
}
