// Stand-in for the Unity engine (cameras, rendering, animation, particles, physics): plain records of state,
// nothing is drawn or simulated; CharacterController.Move moves the transform; raycasts and triggers test colliders' bounds. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
	[AttributeUsage(AttributeTargets.Method)] public sealed class ContextMenu : Attribute { public ContextMenu(string item) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		internal readonly Type[] mTypes;
		public RequireComponent(Type t) { mTypes = new[] { t }; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2 }
	public enum ForceMode { Force = 0, Impulse = 1 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotation = 112 }
	public enum CollisionFlags { None = 0 }
	public enum AudioRolloffMode { Logarithmic, Linear }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, farClipPlane = 1000f;
		public Rect rect = new Rect(0, 0, 1, 1);
		public bool isOrthoGraphic;
		// Half the view's height in world units when orthographic (1, as a 2D UI camera has).
		const float OrthographicSize = 1f;
		public static Camera main
		{
			get
			{
				Camera[] all = Engine.Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray();
				// Falls back to any enabled camera when none is tagged MainCamera, whereas Unity's
				// Camera.main then returns null.
				return all.FirstOrDefault(c => c.tag == "MainCamera") ?? all.FirstOrDefault();
			}
		}
		public static Camera mainCamera { get { return main; } }
		Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }

		Vector2 HalfSize(float depth)
		{
			Rect r = pixelRect;
			float h = isOrthoGraphic ? OrthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(r.height == 0 ? h : h * r.width / r.height, h);
		}
		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 c = transform.InverseTransformDirection(p - transform.position);
			Vector2 h = HalfSize(c.z);
			return new Vector3(h.x == 0 ? 0.5f : c.x / h.x * 0.5f + 0.5f, h.y == 0 ? 0.5f : c.y / h.y * 0.5f + 0.5f, c.z);
		}
		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			Vector2 h = HalfSize(v.z);
			return transform.position + transform.TransformDirection(new Vector3((v.x - 0.5f) * 2 * h.x, (v.y - 0.5f) * 2 * h.y, v.z));
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 v = WorldToViewportPoint(p);
			Rect r = pixelRect;
			return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z);
		}
	}
	public class GUILayer : Behaviour { }

	public class Shader : Object
	{
		public int renderQueue = 2000;
		/// <summary>
		/// Always gives a shader, even for a name that does not exist, where Unity's Shader.Find
		/// returns null.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object { }
	public class Texture2D : Texture { }

	public class Material : Object
	{
		readonly Dictionary<string, Color> mColors = new Dictionary<string, Color>();
		public Shader shader;
		public Texture mainTexture;
		int mRenderQueue = -1;
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source)
		{
			shader = source.shader; mainTexture = source.mainTexture; mRenderQueue = source.mRenderQueue; name = source.name;
			foreach (var p in source.mColors) mColors[p.Key] = p.Value;
		}
		public int renderQueue { get { return mRenderQueue >= 0 ? mRenderQueue : shader != null ? shader.renderQueue : 2000; } set { mRenderQueue = value; } }
		/// <summary>
		/// _Color and _MainTex count as present on every material, and other names only once
		/// SetColor has set them; in Unity the answer comes from the shader's properties.
		/// </summary>
		public bool HasProperty(string name) { return name == "_Color" || name == "_MainTex" || mColors.ContainsKey(name); }
		public Color GetColor(string name) { Color c; return mColors.TryGetValue(name, out c) ? c : Color.white; }
		public void SetColor(string name, Color c) { mColors[name] = c; }
		public bool SetPass(int pass) { return true; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0];
		public int[] triangles = new int[0];
	}
	public class MeshFilter : Component
	{
		Mesh mMesh;
		public Mesh mesh { get { return mMesh ?? (mMesh = new Mesh()); } set { mMesh = value; } }
	}

	public class Renderer : Component
	{
		bool mEnabled = true;
		Material mMaterial;
		public Material[] sharedMaterials = new Material[0];
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public bool isVisible { get { return mEnabled && gameObject.activeInHierarchy; } }
		// The renderer's own copy of its first material, made on first use.
		public Material material
		{
			get
			{
				if (mMaterial == null)
				{
					mMaterial = sharedMaterials.Length > 0 && sharedMaterials[0] != null ? new Material(sharedMaterials[0]) : new Material((Shader)null) { name = name };
					sharedMaterials = new[] { mMaterial };
				}
				return mMaterial;
			}
			set { mMaterial = value; sharedMaterials = new[] { value }; }
		}
	}
	public class SkinnedMeshRenderer : Renderer { }
	public class TrailRenderer : Renderer { public float time = 5f; }

	public static class GL
	{
		public const int LINES = 1;
		/// <summary>
		/// GL calls draw nothing in this stub.
		/// </summary>
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex(Vector3 v) { }
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void MultMatrix(Matrix4x4 m) { }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
	}

	public class AnimationState
	{
		float mTime, mSince;
		bool mEnabled;
		public AnimationClip clip;
		public float speed = 1f, weight;
		public float length { get { return clip.length; } }
		public bool enabled
		{
			get { return mEnabled; }
			set { if (value != mEnabled) { float t = time; mEnabled = value; time = t; } }
		}
		// Time runs while the state is enabled (played).
		public float time
		{
			get { return mEnabled ? mTime + (Time.time - mSince) * speed : mTime; }
			set { mTime = value; mSince = Time.time; }
		}
	}

	public class Animation : Behaviour
	{
		readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
		AnimationClip mClip;
		public WrapMode wrapMode;
		public AnimationClip clip { get { return mClip ?? (mClip = new AnimationClip { name = name }); } set { mClip = value; } }
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!mStates.TryGetValue(name, out s)) mStates[name] = s = new AnimationState { clip = new AnimationClip { name = name } };
				return s;
			}
		}
		public AnimationClip GetClip(string name) { return this[name].clip; }
		public bool Play() { return Play(clip.name); }
		public bool Play(string name)
		{
			foreach (AnimationState o in mStates.Values) o.enabled = false;
			AnimationState s = this[name];
			s.time = 0; s.weight = 1; s.enabled = true;
			return true;
		}
		public void Stop() { foreach (AnimationState s in mStates.Values) { s.enabled = false; s.time = 0; } }
		/// <summary>
		/// Does nothing here; Unity's Sample applies the animation's current state to the object.
		/// </summary>
		public void Sample() { }
	}

	public struct AnimatorStateInfo
	{
		internal bool mValid;
		internal int mHash;
		public float normalizedTime { get; internal set; }
		/// <summary>
		/// Always false here; in Unity it tells whether the state's clip loops.
		/// </summary>
		public bool loop { get { return false; } }
		public int nameHash { get { return mHash; } }
		// There is no controller here, so a state does not know its name: any state answers to any name.
		public bool IsName(string name) { return mValid; }
	}

	// Each state lasts one second of animation time per loop; setting an int parameter to a value of 0 or more starts a
	// short transition into a new state (the controller's states are not known here), -1 starts none.
	public class Animator : Behaviour
	{
		class State { public float Start; public int Hash; }
		const float TransitionTime = 0.1f;
		State mCurrent = new State(), mNext;
		float mTransitionEnd, mSpeed = 1f, mAnimTime, mAnimTimeAt;

		// Animation time: Time.time scaled by speed, continuous when the speed changes.
		float Now { get { return mAnimTime + (Time.time - mAnimTimeAt) * mSpeed; } }
		public float speed
		{
			get { return mSpeed; }
			set { mAnimTime = Now; mAnimTimeAt = Time.time; mSpeed = value; }
		}
		void Settle()
		{
			if (mNext != null && Now >= mTransitionEnd) { mCurrent = mNext; mNext = null; }
		}
		AnimatorStateInfo Info(State s)
		{
			return s == null ? new AnimatorStateInfo() : new AnimatorStateInfo { mValid = true, mHash = s.Hash, normalizedTime = Now - s.Start };
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { Settle(); return Info(mCurrent); }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { Settle(); return Info(mNext); }
		public bool IsInTransition(int layer) { Settle(); return mNext != null; }
		public void SetInteger(string name, int value)
		{
			if (value < 0) return;
			Settle();
			mNext = new State { Start = Now, Hash = value };
			mTransitionEnd = Now + TransitionTime;
		}
		// The controller's curves are not known here.
		public float GetFloat(string name) { return 0f; }
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f;
		public bool loop = true, enableEmission = true;
		public void Play() { }
		public void Stop() { }
		public void Clear() { }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic, useGravity = true;
		public RigidbodyConstraints constraints;
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		// Mass 1: an impulse changes the velocity by the force, a force by force times the frame's time.
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (!isKinematic) velocity += mode == ForceMode.Impulse ? force : force * Time.deltaTime;
		}
	}

	public class Collider : Component
	{
		bool mEnabled = true;
		public bool isTrigger;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		internal bool HasRigidbody { get { for (Transform t = transform; t != null; t = t.parent) if (t.gameObject.GetComponent<Rigidbody>() != null) return true; return false; } }
		internal virtual Vector3 LocalCenter { get { return Vector3.zero; } }
		internal virtual Vector3 LocalSize { get { return Vector3.one; } }
		public Bounds bounds
		{
			get
			{
				Vector3 s = Vector3.Scale(LocalSize, transform.lossyScale);
				return new Bounds(transform.TransformPoint(LocalCenter), new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)));
			}
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return size; } }
	}
	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return Vector3.one * radius * 2; } }
	}
	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }
	}

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f;
		/// <summary>
		/// Always true here, unlike Unity, where it tells whether the last Move touched the ground.
		/// </summary>
		public bool isGrounded { get { return true; } }
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }
		/// <summary>
		/// The transform takes the full motion, passing through any collider, and the result is
		/// always None; Unity's CharacterController stops or slides at colliders and reports the
		/// sides it hit.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			return CollisionFlags.None;
		}
	}
	public class ControllerColliderHit
	{
		/// <summary>
		/// Always null in this stub, unlike Unity, which gives the object that was hit.
		/// </summary>
		public GameObject gameObject { get { return null; } }
	}

	public struct RaycastHit
	{
		Collider mCollider;
		Vector3 mPoint;
		public RaycastHit(Collider collider, Vector3 point) { mCollider = collider; mPoint = point; }
		public Collider collider { get { return mCollider; } }
		public Vector3 point { get { return mPoint; } }
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<Collider, Collider>> sTouching = new HashSet<KeyValuePair<Collider, Collider>>();

		// Triggers by bounds overlap: a pair fires when one collider is a trigger and one of the two has a Rigidbody or is a
		// CharacterController; OnTriggerEnter/Stay/Exit(Collider other) go to both objects.
		internal static void UpdateTriggers()
		{
			Collider[] all = Engine.Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Collider>()).Where(c => c.enabled).ToArray();
			HashSet<KeyValuePair<Collider, Collider>> now = new HashSet<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < all.Length; i++)
				for (int j = i + 1; j < all.Length; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !(Moves(a) || Moves(b)) || !a.bounds.Intersects(b.bounds)) continue;
					KeyValuePair<Collider, Collider> p = new KeyValuePair<Collider, Collider>(a, b);
					now.Add(p);
					Send(p, sTouching.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
				}
			foreach (KeyValuePair<Collider, Collider> p in sTouching)
				if (!now.Contains(p) && p.Key && p.Value && p.Key.enabled && p.Value.enabled && p.Key.gameObject.activeInHierarchy && p.Value.gameObject.activeInHierarchy)
					Send(p, "OnTriggerExit");
			sTouching = now;
		}
		static bool Moves(Collider c) { return c is CharacterController || c.HasRigidbody; }
		static void Send(KeyValuePair<Collider, Collider> p, string message)
		{
			if (p.Key && p.Value) p.Key.gameObject.SendMessage(message, p.Value, SendMessageOptions.DontRequireReceiver);
			if (p.Key && p.Value) p.Value.gameObject.SendMessage(message, p.Key, SendMessageOptions.DontRequireReceiver);
		}
		internal static void Reset() { sTouching.Clear(); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit hit;
			return Raycast(origin, direction, out hit, distance, layerMask);
		}
		// The ray is tested against the bounds of the active colliders on the mask's layers; the nearest within distance is hit.
		// As in the engine, a collider that holds the ray's origin is not hit.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			Vector3 d = direction.normalized;
			float nearest = float.MaxValue;
			foreach (Collider c in Engine.Scene.Where(g => g.activeInHierarchy && (layerMask & (1 << g.layer)) != 0).SelectMany(g => g.GetComponents<Collider>()))
			{
				if (!c.enabled) continue;
				Bounds b = c.bounds;
				if (b.Contains(origin)) continue;
				float near = 0f, far = distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					if (Math.Abs(d[i]) < 1e-6f)
					{
						if (origin[i] < b.min[i] || origin[i] > b.max[i]) near = far + 1;
						continue;
					}
					float t1 = (b.min[i] - origin[i]) / d[i], t2 = (b.max[i] - origin[i]) / d[i];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < nearest)
				{
					nearest = near;
					hit = new RaycastHit(c, origin + d * near);
				}
			}
			return hit.collider != null;
		}
	}

	// No Java runs here: calls do nothing and return the type's default; a Java object asked for is an inert one like this.
	public class AndroidJavaObject
	{
		internal AndroidJavaObject() { }
		static T Nothing<T>()
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject();
			return default(T);
		}
		public void Call(string method, params object[] args) { }
		public T Call<T>(string method, params object[] args) { return Nothing<T>(); }
		public T GetStatic<T>(string field) { return Nothing<T>(); }
	}
	/// <summary>
	/// The class name is ignored and no Java class is looked up, unlike Unity.
	/// </summary>
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) { } }
}
