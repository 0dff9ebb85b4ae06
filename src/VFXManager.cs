/*
 * Spawns and retires pooled visual effects, keeping one ParticleElement record per live or idle
 * instance. Init must run first: it creates a persistent folder object and 50 helper transforms.
 * CreateObject reuses an idle record with the same prefab key or builds a new one, takes an
 * instance from ObjectPool, optionally binds it to a helper whose pose Update keeps copying from
 * the target, starts its content and derives a lifetime. Update calls AutoDestruct, which kills
 * expired or orphaned instances; DeleteObject ends one early and End returns everything to the
 * pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


public class VFXManager
{
    /// <summary>
    /// Pool slot for an empty helper transform; isUsing marks it as lent to an attached effect.
    /// </summary>
    public class NullGameObject
    {
        public GameObject go;
        public bool isUsing;
    }

    /// <summary>
    /// Bookkeeping for one effect instance; the record outlives its GameObject and is reused by
    /// later requests for the same prefab key.
    /// </summary>
    public class ParticleElement
    {
        /// <summary>
        /// How DeleteObject ends the effect: ALL kills it at once, EMIT only stops emission and
        /// lets it live mLifeAfterStop more seconds.
        /// </summary>
        public enum EStopType
        {
            ALL = 0,
            EMIT = 1
        }

        public GameObject mObj;
        public string mKeyString;
        public float mTime;
        public float mLife;
        public bool mLoop;
        public bool mIsActive;
        public GameObject mParent;
        public Transform mRefParent;
        public EStopType mStopType;
        public float mLifeAfterStop;
        public List<TrailRenderer> trailRenders = new List<TrailRenderer>();
        /// <summary>
        /// Trail lengths captured when the record is first built; Kill sets trail time to -1, so
        /// CreateObject restores them from here by index.
        /// </summary>
        public List<float> trailTimes = new List<float>();
        /// <summary>
        /// When above zero, the number of seconds after mTime that the effect follows its target
        /// before Update leaves it in place.
        /// </summary>
        public float mAttachLife;

        public ParticleElement(GameObject obj, string keyString, float time, float life)
        {
            mObj = obj;
            mKeyString = keyString;
            mTime = time;
            mLife = life;
            mLoop = false;
            mIsActive = false;
            mParent = null;
            mRefParent = null;
        }
    }

    protected bool hasAnimation;
    protected bool hasParticleEmitter;

    private GameObject mFolderObject;
    /// <summary>
    /// Points at the record from the latest CreateObject call, so a caller can set its stop type,
    /// after-stop life or attach life right after creating it.
    /// </summary>
    public static ParticleElement CurrentElement;

    protected List<ParticleElement> objects;
    private List<ParticleElement> mToDelete;
    private List<NullGameObject> mNullGameObjectList;

    private static VFXManager ME = new VFXManager();
    public static VFXManager GetInstance()
    {
        return ME;
    }

    protected static float life = 3.0f;

    public void Init()
    {
        mFolderObject = new GameObject("VFX_Folder");
        objects = new List<ParticleElement>();
        mToDelete = new List<ParticleElement>();
        mFolderObject.transform.position = new Vector3(0, 9999, 0);
        UnityEngine.Object.DontDestroyOnLoad(mFolderObject);

        mNullGameObjectList = new List<NullGameObject>();
        // Starts with 50 helpers; GetAvariableGo adds more once all are lent out.
        for (int i = 0; i < 50; i++)
        {
            NullGameObject nullGO = new NullGameObject();
            GameObject go = new GameObject("transform");
            go.transform.parent = mFolderObject.transform;
            UnityEngine.Object.DontDestroyOnLoad(go);
            
            nullGO.go = go;
            nullGO.isUsing = false;
            mNullGameObjectList.Add(nullGO);
        }
    }

    //创建一个预设地效果   animationSpeed only for animation     
    public GameObject CreateObject(string prefab, Transform target, Vector3 offset, Vector3 lookRotation, float life = 3.0f, bool isAttach = true, bool isLoop = false, float animationSpeed = 1.0f, float scale = 1.0f)
    {
        //check re-usable objects firstly
        ParticleElement pe = null;
        foreach (var p in objects)
        {
            // Only an idle record with the same key is reused; its old instance went back to
            // ObjectPool in Kill, so a fresh one is allocated.
            if (p.mKeyString.Equals(prefab) && !p.mIsActive)
            {
                pe = p;
                pe.mObj  = ObjectPool.sGetInstance().Allocate(prefab, false);
                pe.trailRenders.Clear();
                // The trail list is rebuilt from the new instance while trailTimes is kept, so the
                // pairing by index below relies on the prefab yielding the same trails each time.
                pe.trailRenders.AddRange(pe.mObj.GetComponentsInChildren<TrailRenderer>());
                break;
            }
        }

        if (null == pe)
        {
            GameObject obj = ObjectPool.sGetInstance().Allocate(prefab, false);            
            obj.transform.parent = mFolderObject.transform;
            pe = new ParticleElement(obj, prefab, Time.time, life);

            TrailRenderer[] trails = obj.GetComponentsInChildren<TrailRenderer>();
            if (trails != null && trails.Length > 0)
            {
                pe.trailRenders.AddRange(trails);
                foreach (TrailRenderer t in trails)
                {                    
                    pe.trailTimes.Add(t.time);
                }
            }

            objects.Add(pe);
        }

        if (null != pe)
        {
            // Every per-use field is reset because a reused record still holds values from its
            // previous run.
            pe.mIsActive = true;
            pe.mTime = Time.time;
            pe.mLife = life;
            pe.mLoop = isLoop;
            pe.mRefParent = null;
            pe.mParent = null;
            pe.mAttachLife = 0f;

            // Set position
            if (null != target)
            {
                pe.mObj.transform.localPosition = Vector3.zero;
                pe.mObj.transform.position = target.position + offset;
                if (isAttach)
                {
                    // Attached effects hang under a pooled helper that mirrors the target's pose
                    // rather than under the target itself; Update copies the target's position,
                    // rotation and lossy scale onto it each frame.
                    pe.mRefParent = target;
                    pe.mParent = GetAvariableGo();
                    pe.mParent.transform.position = pe.mRefParent.transform.position;
                    pe.mParent.transform.localScale  = pe.mRefParent.transform.lossyScale;
                    pe.mParent.transform.rotation = pe.mRefParent.transform.rotation;
                    pe.mObj.transform.parent = pe.mParent.transform;
                }
                else
                {
                    // Reparenting keeps the world position, so the effect stays at target position
                    // plus offset without following the target.
                    pe.mObj.transform.parent = mFolderObject.transform;
                }
            }
            else
            {
                // With no target, offset is the world position and isAttach has no effect.
                pe.mObj.transform.position = offset;
            }

            // Set rotation
            if (lookRotation == Vector3.zero)
            {
            }
            else
            {
                // Only a non-zero direction sets rotation; a zero vector leaves the instance's
                // current rotation.
                pe.mObj.transform.rotation = Quaternion.LookRotation(lookRotation);
            }

            // When attached this scale is relative to the helper, so world scale is the target's
            // lossy scale times scale.
            pe.mObj.transform.localScale = Vector3.one * scale;

            // Enable and search animation.
            pe.mObj.SetActive(true);
            // Renderers are re-enabled because Kill disabled every non-trail renderer.
            Renderer[] renders = pe.mObj.GetComponentsInChildren<Renderer>();
            foreach (Renderer rend in renders)
            {
                rend.enabled = true;
            }

            // animLength becomes the longest of clip lengths, particle durations and trail times,
            // and is used only when life is negative.
            float animLength = 0;
            Animation[] animations = pe.mObj.GetComponentsInChildren<Animation>();
            foreach (Animation anim in animations)
            {
                anim.wrapMode = isLoop ? WrapMode.Loop : WrapMode.Once;

                if (null != anim.clip)
                {
                    anim[anim.clip.name].speed = animationSpeed;
                    animLength = Mathf.Max(animLength, anim[anim.clip.name].length);
                }

                anim.Play();
            }

            ParticleSystem[] particles = pe.mObj.GetComponentsInChildren<ParticleSystem>();
            foreach (ParticleSystem particle in particles)
            {
                animLength = Mathf.Max(animLength, particle.duration);

                particle.enableEmission = true;
                particle.loop = isLoop;
                particle.Play();
            }

            // Current particle element is handling.
            CurrentElement = pe;
            CurrentElement.mStopType = ParticleElement.EStopType.ALL;
            CurrentElement.mLifeAfterStop = 0;

            if (pe.trailRenders.Count > 0)
            {
                for (int i = 0; i < pe.trailRenders.Count; ++i)
                {
                    TrailRenderer t = pe.trailRenders[i];
                    t.time = pe.trailTimes[i];
                    animLength = Mathf.Max(animLength, t.time);
                }
            }

            // A negative life means run as long as the content: a one-shot with a 1.2 s clip and a
            // 2.0 s particle duration gets mLife 2.0. Otherwise mLife stays negative, and the next
            // AutoDestruct, where elapsed time exceeds it, kills the effect.
            if (!pe.mLoop && animLength > 0 && life < 0)
            {
                pe.mLife = animLength;
            }
            else if (pe.mLoop && life < 0)
            {
                Debug.LogWarning("please set the life ---"+prefab);
            }

            return pe.mObj;
        }

        return null;
    }

    public GameObject CreateTimeScaledObject(string prefab, GameUnit target, Vector3 offset, float life, bool isAttach, bool isLoop = false)
    {
        if (target.IsInTeamCombo)
        {
            // During a team combo the effect plays at the combo animation speed and its scale is
            // multiplied by the combo VFX scale; both branches aim it along the target's forward
            // axis.
            GameObject obj = CreateObject(prefab, target.GetTransform(), offset, target.GetTransform().forward, life, isAttach, isLoop, CreatureParameter.GetInstance().TeamComboAnimationScale);
            obj.transform.localScale *= CreatureParameter.GetInstance().TeamComboVFXScale;
            return obj;
        }
        else
        {
            return CreateObject(prefab, target.GetTransform(), offset, target.GetTransform().forward, life, isAttach, isLoop);
        }
    }

    public GameObject CreateObject(string prefab, Vector3 position, Vector3 lookRotation, float life, bool isAttach, bool isloop)
    {
        return CreateObject(prefab, null, position, lookRotation, life, isAttach, isloop, 1.0f);
    }

    public GameObject CreateObject(string prefab, Vector3 position, float life, bool isAttach = false, bool isloop = false,float scale = 1.0f)
    {
        return CreateObject(prefab, null, position, Vector3.zero, life, isAttach, isloop, 1.0f,scale);
    }

    //该函数用于实例化产生的对象的自动销毁
    public void AutoDestruct()
    {
        for (int i = 0; i < objects.Count; ++i)
        {
            // A record whose instance was destroyed elsewhere is queued and removed after the
            // loop, since removing inside this index loop would shift the remaining entries.
            if (null == objects[i].mObj)
            {
                mToDelete.Add(objects[i]);
                continue;
            }

            // Example: created at mTime 10 with mLife 3, the instance is killed by the first call
            // after time 13 and its record stays as idle for reuse.
            if (objects[i].mIsActive && Time.time - objects[i].mTime > objects[i].mLife)
            {
                if (null != objects[i].mParent)
                {
                    ReleaseGo(objects[i].mParent);
                    objects[i].mParent = null;
                }
                                
                Kill(objects[i].mObj);
                objects[i].mIsActive = false;
                objects[i].mRefParent = null;
            }
            else if ((null != objects[i].mRefParent) && (!objects[i].mRefParent.gameObject.activeSelf))                
            {
                // Reached when the target's own active flag is off, even with lifetime left; only
                // activeSelf is checked, so a target hidden by an inactive ancestor keeps its
                // effect.
                if (null != objects[i].mParent)
                {
                    ReleaseGo(objects[i].mParent);
                    objects[i].mParent = null;
                }

                Kill(objects[i].mObj);
                objects[i].mIsActive = false;
                objects[i].mRefParent = null;
            }
        }

        if (mToDelete.Count > 0)
        {
            foreach (var i in mToDelete)
            {
                objects.Remove(i);
            }
            mToDelete.Clear();
        }
    }

    public void DeleteObject(GameObject obj)
    {
        if (null == obj)
        {
            return;
        }

        foreach (var i in objects)
        {
            if (i.mObj == obj)
            {
                // Every record whose instance matches is handled; the loop does not stop at the
                // first.
                if (ParticleElement.EStopType.ALL == i.mStopType)
                {
                    if (null != i.mParent)
                    {
                        ReleaseGo(i.mParent);
                        i.mParent = null;
                    }

                    Kill(i.mObj);
                    i.mIsActive = false;
                    i.mRefParent = null;
                }
                else if (ParticleElement.EStopType.EMIT == i.mStopType)
                {
                    // EMIT keeps the instance alive: emission stops and the lifetime restarts at
                    // mLifeAfterStop, so with 1.5 AutoDestruct kills it about 1.5 s later.
                    ParticleSystem[] particles = obj.GetComponentsInChildren<ParticleSystem>();
                    for (int j = 0; j < particles.Length; ++j)
                    {
                        particles[j].enableEmission = false;
                    }
                    i.mLife = i.mLifeAfterStop;
                    i.mTime = Time.time;
                }
            }
        }
    }

    /// <summary>
    /// Stops an instance and returns it to ObjectPool: animations stop, particles are cleared,
    /// trails get time -1 and other renderers are disabled.
    /// </summary>
    void Kill(GameObject go)
    {
        Animation[] animations = go.GetComponentsInChildren<Animation>();
        foreach (Animation anim in animations)
        {
            anim.wrapMode = WrapMode.Once;
            anim.Stop();
        }

        ParticleSystem[] particles = go.GetComponentsInChildren<ParticleSystem>();
        for (int i=0; i<particles.Length; ++i)
        {
            if (null != particles[i])
            {
                particles[i].loop = false;
                particles[i].Clear();
            }
        }

        bool trailCalled = true;
        Renderer[] renders = go.GetComponentsInChildren<Renderer>();
        foreach (Renderer rend in renders)
        {
            if (rend is TrailRenderer)
            {
                TrailRenderer t = rend as TrailRenderer;
                t.time = -1;
                trailCalled = true;
            }
            else
            {
                rend.enabled = false;
            }
        }

        ObjectPool.sGetInstance().VFXDeallocate(go);
        
        // Objects with Animation components are left active with their renderers off; others are
        // deactivated.
        if (animations.Length == 0 && trailCalled)
        {
            go.SetActive(false);
        }
    }

    //在Update函数里调用AutoDestruct();
    public void Update()
    {
        // AutoDestruct runs first, so records it kills are already idle and detached before the
        // follow pass below.
        AutoDestruct();

        foreach (ParticleElement p in objects)
        {
            // Only active, attached effects whose instance is still a child of its helper follow
            // the target.
            if (p.mIsActive && null != p.mObj && null != p.mRefParent && null != p.mParent
                && p.mObj.transform.parent == p.mParent.transform)
            {
                p.mParent.transform.position = p.mRefParent.position;
                p.mParent.transform.rotation = p.mRefParent.rotation;
                p.mParent.transform.localScale = p.mRefParent.lossyScale;

                // Example: with mAttachLife 0.5 the effect follows the target for half a second
                // after creation, then moves under the folder at its current world pose and stays
                // there until its life ends.
                if (p.mAttachLife > float.Epsilon && Time.time - p.mTime > p.mAttachLife)
                {
                    ReleaseGo(p.mParent);
                    p.mParent = null;
                    p.mRefParent = null;
                    p.mObj.transform.parent = mFolderObject.transform;
                    p.mAttachLife = 0.0f;
                }
            }
        }
    }

    /// <summary>
    /// Retargets the first record for this prefab that still has an instance, in list order and
    /// whether active or not; its helper, if any, follows the new transform from the next Update.
    /// </summary>
    public void ReAttach(string prefab, Transform newTransform)
    {
        for (int i = 0; i < objects.Count; ++i)
        {
            if (null != objects[i].mObj && objects[i].mKeyString.Equals(prefab))
            {
                objects[i].mRefParent = newTransform;
                break;
            }
        }
    }

    /// <summary>
    /// Lends the first free helper; when all are in use, a new one is made at the scene root and
    /// added, so the pool only grows.
    /// </summary>
    private GameObject GetAvariableGo()
    {
        for (int i = 0; i < mNullGameObjectList.Count; ++i)
        {
            if (!mNullGameObjectList[i].isUsing)
            {
                mNullGameObjectList[i].isUsing = true;
                return mNullGameObjectList[i].go;
            }
        }

        NullGameObject nullGO = new NullGameObject();
        GameObject go = new GameObject("transform");
        go.transform.parent = null;
        UnityEngine.Object.DontDestroyOnLoad(go);

        nullGO.go = go;
        nullGO.isUsing = true;
        mNullGameObjectList.Add(nullGO);

        return go;
    }

    /// <summary>
    /// Marks a lent helper free and moves it back under the folder; an object not found among lent
    /// helpers is ignored.
    /// </summary>
    private void ReleaseGo(GameObject go)
    {
        for (int i = 0; i < mNullGameObjectList.Count; ++i)
        {
            if (mNullGameObjectList[i].isUsing && mNullGameObjectList[i].go == go)
            {
                mNullGameObjectList[i].go.transform.parent = mFolderObject.transform;
                mNullGameObjectList[i].isUsing = false;
                break;
            }
        }
    }

    /// <summary>
    /// Returns every live instance to ObjectPool and empties the record list, so later CreateObject
    /// calls build fresh records. DetachChildren moves everything under the folder to the scene
    /// root, helpers included, so the loop below detaches each helper's children and puts the
    /// helper back under the folder.
    /// </summary>
    public void End()
    {
        for (int i = 0; i < objects.Count; ++i)
        {
            if (null != objects[i].mObj)
            {
                objects[i].mObj.transform.parent = null;
                ObjectPool.sGetInstance().VFXDeallocate(objects[i].mObj);
                objects[i].mObj.SetActive(false);
            }
            objects[i].mParent = null;
            objects[i].mRefParent = null;
            objects[i].mIsActive = false;
        }
        objects.Clear();
        mFolderObject.transform.DetachChildren();
    
        for (int i = 0; i < mNullGameObjectList.Count; ++i)
        {
            mNullGameObjectList[i].isUsing = false;
            mNullGameObjectList[i].go.transform.DetachChildren();
            mNullGameObjectList[i].go.transform.parent = mFolderObject.transform;
        }
    }
}
