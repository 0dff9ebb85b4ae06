/*
 * Pushes nearby units away from the object this component sits on, in up to three ways chosen by
 * the public flags: on character-controller hits against assistant or enemy colliders, and while
 * the player overlaps its trigger. Each pushed object gets its own 0.3-second Timer in a shared
 * dictionary, created on first contact, so a push happens only on a later contact once that timer
 * reports Ready. Update drops entries whose key object has been destroyed.
 */
using System.Collections.Generic;
using UnityEngine;

public class PushBehaviour : MonoBehaviour
{
    public bool PushEnemy;
    public bool PushAssistant;
    public bool PushPlayer;
    public float PushSpeed = 8.0f;
    /// <summary>
    /// Keyed by the hit collider's parent object for controller hits, and by this object itself for
    /// player pushes, so all player pushes share one timer.
    /// </summary>
    Dictionary<GameObject, Timer> mTimerDictionary = new Dictionary<GameObject, Timer>();
    GameUnit mOwner;

    public void SetOwner(GameUnit owner)
    {
        mOwner = owner;
    }

    void OnControllerColliderHit(ControllerColliderHit hit)
    {
        GameUnit colliderUnit = null;
        if (PushAssistant && hit.gameObject.layer == PhysicsLayer.ASSISTANT_COLLIDER)
        {
            // The unit is later looked up by this parent's name, so the hit collider must sit on a
            // direct child of the unit's object.
            GameObject colliderParent = hit.gameObject.transform.parent.gameObject;
            if (mTimerDictionary.ContainsKey(colliderParent))
            {
                if (mTimerDictionary[colliderParent].Ready())
                {
                    mTimerDictionary[colliderParent].Do();
                    string playerName = colliderParent.name;
                    colliderUnit = GameWorld.GetInstance().FindAssistant(playerName);
                }
            }
            else
            {
                // A first contact only registers the timer; no push is applied on this call.
                Timer timer = new Timer();
                timer.SetTimer(0.3f, true);
                mTimerDictionary.Add(colliderParent, timer);
            }
        }
        else if (PushEnemy && hit.gameObject.layer == PhysicsLayer.ENEMY_COLLIDER)
        {
            GameObject colliderParent = hit.gameObject.transform.parent.gameObject;
            if (mTimerDictionary.ContainsKey(colliderParent))
            {
                if (mTimerDictionary[colliderParent].Ready())
                {
                    mTimerDictionary[colliderParent].Do();
                    string playerName = colliderParent.name;
                    colliderUnit = GameScene.GetInstance().FindEnemy(playerName);
                }
            }
            else
            {
                Timer timer = new Timer();
                timer.SetTimer(0.3f, true);
                mTimerDictionary.Add(colliderParent, timer);
            }
        }

        // The push runs along the unit's normalized offset from this object, so it points away
        // from this object.
        if (colliderUnit != null && colliderUnit.InPlayingState())
        {
            Vector3 pushDir = colliderUnit.GetPosition() - gameObject.transform.position;
            colliderUnit.StartPushState(pushDir.normalized, 8.0f);
        }
    }

    void OnTriggerStay(Collider collision)
    {
        if (PushPlayer && collision.gameObject.layer == PhysicsLayer.PLAYER)  //collision with player
        {
            if (mTimerDictionary.ContainsKey(gameObject))
            {
                if (mTimerDictionary[gameObject].Ready())
                {
                    mTimerDictionary[gameObject].Do();
                    // Negating this offset gives the player's position minus this object's,
                    // pointing away from it; its length is the distance between them.
                    Vector3 pushDir = gameObject.transform.position - LocalPlayer.GetInstance().GetPosition();
                    LocalPlayer.GetInstance().StartPushState(-pushDir, PushSpeed);
                }
            }
            else
            {
                Timer timer = new Timer();
                timer.SetTimer(0.3f, true);
                mTimerDictionary.Add(gameObject, timer);
            }
        }
    }

    void Update()
    {
        foreach (KeyValuePair<GameObject, Timer> k in mTimerDictionary)
        {
            // Unity's equality reports a destroyed object as null, and the loop breaks after
            // removing because changing the dictionary while enumerating would break the iterator,
            // so at most one stale entry is dropped per frame.
            if (k.Key == null)
            {
                mTimerDictionary.Remove(k.Key);
                break;
            }
        }
    }
}
