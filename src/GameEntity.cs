/*
 * Wraps a scene GameObject for game entities, caching its transform and the object that carries
 * animation, and forwarding position, visibility and sound calls to it. SetObject must be called
 * before any member that reads the object or transform. Destory returns the objects to ObjectPool
 * and clears the references, so IsValid turns false afterwards.
 */
using UnityEngine;

/// <summary>
/// 场景中可显示的具有具体功能的实体
/// 比如GameUnit，Chest，Gun，Pickupable等
/// 拥有GameObject entityObject，便于显示、动画的播放、隐藏
/// </summary>
public class GameEntity
{
    protected GameObject entityObject;
    protected Transform entityTransform;
    protected GameObject animationObject;   // 动画载体对象，一般都为entityObject 
    protected Animation animation;
    private string mName;
    protected GameScene gameScene;
    protected GameWorld gameWorld;

    public GameEntity()
    {
    }

    /// <summary>
    /// Reads the attached object's name when there is one; the setter also keeps mName, so the last
    /// name set survives after Destory clears the object.
    /// </summary>
    public string Name
    {
        get
        {
            if (entityObject != null)
                return entityObject.name;
            else
                return mName;
        }
        set
        {
            if (entityObject != null)
            {
                entityObject.name = value;
                mName = value;
            }
            else
                mName = value;
        }
    }

    public GameObject GetObject()
    {
        return entityObject;
    }

    public Transform GetTransform()
    {
        return entityTransform;
    }

    public virtual Vector3 GetPosition()
    {
        return entityTransform.position;
    }

    public void SetPosition(Vector3 pos)
    {
        entityTransform.position = pos;
    }

    public GameObject GetAnimationObject()
    {
        return animationObject;
    }

    /// <summary>
    /// Makes the same object the animation carrier by default and unparents it, so the entity sits
    /// at world level.
    /// </summary>
    public virtual void SetObject(GameObject obj)
    {
        entityObject = obj;
        entityTransform = obj.transform;
        animationObject = obj;
        //去除层级关系
        entityTransform.parent = null;
    }

    public void Show()
    {
        entityObject.SetActive(true);
    }

    public void Hide()
    {
        entityObject.SetActive(false);
    }

    public virtual void Destory()
    {
        if (entityObject != null)
        {
            ObjectPool.sGetInstance().Deallocate(entityObject);
            // The animation carrier is returned separately only when it is a different object, so
            // one object is never handed back to the pool twice.
            if (animationObject != entityObject)
                ObjectPool.sGetInstance().Deallocate(animationObject);
            entityObject = null;
            entityTransform = null;
            animationObject = null;
            animation = null;
        }
    }

    public bool IsValid()
    {
        return (entityObject != null);
    }

    public virtual void PlaySound(ESoundName name)
    {
        // Plays at the entity's current position with linear rolloff and a 200 distance, passing
        // the entity's object along.
        AudioManager.GetInstance().PlaySoundAt(name, entityObject, entityTransform.position, AudioRolloffMode.Linear, 200f);
    }

    public void PlaySoundLoop(ESoundName name, float lifeTime = -1, float volume = 1f)
    {
        AudioManager.GetInstance().PlaySound(name, 
            entityObject,
            entityTransform.position, 
            AudioRolloffMode.Linear, 
            200f,
            true,
            lifeTime,
            volume);            
    }

    public virtual void PlaySoundSingle(ESoundName name)
    {
        AudioManager.GetInstance().PlaySoundSingleAt(name, entityObject, entityTransform.position, AudioRolloffMode.Linear, 200f);
    }

    public virtual void PlaySoundSingleLoop(ESoundName name)
    {
        AudioManager.GetInstance().PlaySoundSingleLoopAt(name, entityObject, entityTransform.position, AudioRolloffMode.Linear, 200f);
    }

    public void StopSound(ESoundName name)
    {
        AudioManager.GetInstance().StopSound(name, entityObject);
    }
}
