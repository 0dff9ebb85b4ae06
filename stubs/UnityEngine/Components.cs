// Stand-in for the Unity engine (cameras, rendering, animation, audio, particles, physics): plain records of state,
// nothing is drawn, heard or simulated; CharacterController.Move moves the transform; raycasts hit nothing. Not the engine.
using System;
using System.Collections;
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
		public RequireComponent(Type t, Type t2) { mTypes = new[] { t, t2 }; }
	}
	[AttributeUsage(AttributeTargets.Field)] public sealed class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : Attribute { public TooltipAttribute(string t) { } }

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126 }
	[Flags] public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }
	public enum AudioRolloffMode { Logarithmic, Linear, Custom }
	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum FilterMode { Point, Bilinear, Trilinear }
	public enum TextureWrapMode { Repeat, Clamp }

	public class Camera : Behaviour
	{
		public float fieldOfView = 60f, nearClipPlane = 0.3f, farClipPlane = 1000f, orthographicSize = 5f, depth;
		public bool orthographic;
		public Rect rect = new Rect(0, 0, 1, 1);
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = Color.black;
		public static Camera main
		{
			get
			{
				Camera[] all = allCameras;
				return all.FirstOrDefault(c => c.tag == "MainCamera") ?? all.FirstOrDefault();
			}
		}
		public static Camera mainCamera { get { return main; } }
		public static Camera[] allCameras { get { return Engine.Scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<Camera>()).Where(c => c.enabled).ToArray(); } }
		public bool isOrthoGraphic { get { return orthographic; } set { orthographic = value; } }
		public Rect pixelRect { get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); } }
		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }
		public float aspect { get { Rect r = pixelRect; return r.height == 0 ? 1 : r.width / r.height; } }

		Vector2 HalfSize(float depth)
		{
			float h = orthographic ? orthographicSize : depth * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(h * aspect, h);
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
		public Vector3 ViewportToScreenPoint(Vector3 v) { Rect r = pixelRect; return new Vector3(r.x + v.x * r.width, r.y + v.y * r.height, v.z); }
		public Vector3 ScreenToViewportPoint(Vector3 s) { Rect r = pixelRect; return new Vector3((s.x - r.x) / r.width, (s.y - r.y) / r.height, s.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { return ViewportToScreenPoint(WorldToViewportPoint(p)); }
		public Vector3 ScreenToWorldPoint(Vector3 s) { return ViewportToWorldPoint(ScreenToViewportPoint(s)); }
		public Ray ScreenPointToRay(Vector3 s) { return ViewportPointToRay(ScreenToViewportPoint(s)); }
		public Ray ViewportPointToRay(Vector3 v)
		{
			Vector3 a = ViewportToWorldPoint(new Vector3(v.x, v.y, nearClipPlane)), b = ViewportToWorldPoint(new Vector3(v.x, v.y, farClipPlane));
			return new Ray(a, b - a);
		}
		public void Render() { }
	}
	public class GUILayer : Behaviour { }
	public class AudioListener : Behaviour { public static float volume = 1f; public static bool pause; }
	public class Light : Behaviour { public Color color = Color.white; public float intensity = 1f, range = 10f; }

	public struct Ray
	{
		Vector3 mDirection;
		public Vector3 origin;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; mDirection = direction.normalized; }
		public Vector3 direction { get { return mDirection; } set { mDirection = value.normalized; } }
		public Vector3 GetPoint(float d) { return origin + mDirection * d; }
	}

	public class Shader : Object
	{
		public int renderQueue = 2000;
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
		public FilterMode filterMode = FilterMode.Bilinear;
		public TextureWrapMode wrapMode;
		public int anisoLevel = 1;
	}
	public class Texture2D : Texture
	{
		Color[] mPixels;
		public Texture2D() : this(2, 2) { }
		public Texture2D(int w, int h) { width = w; height = h; mPixels = new Color[w * h]; }
		public Color GetPixel(int x, int y) { return mPixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }
		public void SetPixel(int x, int y, Color c) { if (x >= 0 && y >= 0 && x < width && y < height) mPixels[y * width + x] = c; }
		public void Apply() { }
		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }
	}
	public class RenderTexture : Texture { public RenderTexture(int w, int h, int depth) { width = w; height = h; } }

	public class Material : Object
	{
		readonly Dictionary<string, object> mValues = new Dictionary<string, object>();
		public Shader shader;
		public Texture mainTexture;
		public Vector2 mainTextureOffset, mainTextureScale = Vector2.one;
		int mRenderQueue = -1;
		public Material(Shader shader) { this.shader = shader; name = shader == null ? "" : shader.name; }
		public Material(Material source)
		{
			shader = source.shader; mainTexture = source.mainTexture; mRenderQueue = source.mRenderQueue; name = source.name;
			foreach (var p in source.mValues) mValues[p.Key] = p.Value;
		}
		public Material(string contents) { name = contents; }
		public int renderQueue { get { return mRenderQueue >= 0 ? mRenderQueue : shader != null ? shader.renderQueue : 2000; } set { mRenderQueue = value; } }
		public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
		public bool HasProperty(string name) { return name == "_Color" || name == "_MainTex" || mValues.ContainsKey(name); }
		public Color GetColor(string name) { object v; return mValues.TryGetValue(name, out v) ? (Color)v : Color.white; }
		public void SetColor(string name, Color c) { mValues[name] = c; }
		public float GetFloat(string name) { object v; return mValues.TryGetValue(name, out v) ? (float)v : 0f; }
		public void SetFloat(string name, float f) { mValues[name] = f; }
		public Texture GetTexture(string name) { return name == "_MainTex" ? mainTexture : null; }
		public void SetTexture(string name, Texture t) { if (name == "_MainTex") mainTexture = t; }
		public bool SetPass(int pass) { return true; }
		public void CopyPropertiesFromMaterial(Material m) { foreach (var p in m.mValues) mValues[p.Key] = p.Value; mainTexture = m.mainTexture; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices = new Vector3[0], normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];
		public Bounds bounds;
		public int vertexCount { get { return vertices.Length; } }
		public void Clear() { vertices = new Vector3[0]; normals = new Vector3[0]; uv = new Vector2[0]; colors = new Color[0]; triangles = new int[0]; }
		public void RecalculateBounds()
		{
			if (vertices.Length == 0) { bounds = new Bounds(); return; }
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices) b.Encapsulate(v);
			bounds = b;
		}
		public void RecalculateNormals() { }
	}
	public class MeshFilter : Component
	{
		Mesh mMesh;
		public Mesh sharedMesh;
		public Mesh mesh { get { return mMesh ?? (mMesh = sharedMesh ?? new Mesh()); } set { mMesh = value; } }
	}

	public class Renderer : Component
	{
		bool mEnabled = true;
		Material mMaterial;
		public Material[] sharedMaterials = new Material[0];
		public bool castShadows, receiveShadows;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public bool isVisible { get { return mEnabled && gameObject.activeInHierarchy; } }
		public Material sharedMaterial
		{
			get { return sharedMaterials.Length > 0 ? sharedMaterials[0] : null; }
			set { sharedMaterials = new[] { value }; mMaterial = null; }
		}
		// The renderer's own copy of its first material, made on first use.
		public Material material
		{
			get
			{
				if (mMaterial == null) { mMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material((Shader)null) { name = name }; sharedMaterials = new[] { mMaterial }; }
				return mMaterial;
			}
			set { mMaterial = value; sharedMaterials = new[] { value }; }
		}
		public Material[] materials { get { return sharedMaterials.Length == 0 ? new[] { material } : sharedMaterials; } set { sharedMaterials = value; mMaterial = value.FirstOrDefault(); } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class MeshRenderer : Renderer { }
	public class SkinnedMeshRenderer : Renderer { public Mesh sharedMesh; public Transform[] bones = new Transform[0]; }
	public class TrailRenderer : Renderer { public float time = 5f, startWidth = 1f, endWidth = 1f; }
	public class LineRenderer : Renderer
	{
		public void SetVertexCount(int n) { }
		public void SetPosition(int i, Vector3 p) { }
		public void SetWidth(float a, float b) { }
		public void SetColors(Color a, Color b) { }
	}

	public static class GL
	{
		public const int LINES = 1, TRIANGLES = 4, QUADS = 7;
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Vertex(Vector3 v) { }
		public static void Vertex3(float x, float y, float z) { }
		public static void Color(Color c) { }
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void MultMatrix(Matrix4x4 m) { }
		public static void LoadOrtho() { }
	}

	public class AnimationClip : Object
	{
		public float length = 1f;
		public float frameRate = 30f;
		public WrapMode wrapMode;
	}

	public class AnimationState
	{
		float mTime, mSince;
		bool mEnabled;
		public string name;
		public AnimationClip clip;
		public float speed = 1f, weight;
		public WrapMode wrapMode;
		public int layer;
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
		public float normalizedTime { get { return time / length; } set { time = value * length; } }
		internal bool Running { get { return mEnabled && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || time < length); } }
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> mStates = new Dictionary<string, AnimationState>();
		AnimationClip mClip;
		public WrapMode wrapMode;
		public bool playAutomatically = true, animatePhysics;
		public AnimationClip clip { get { return mClip ?? (mClip = new AnimationClip { name = name }); } set { mClip = value; } }
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				if (!mStates.TryGetValue(name, out s)) mStates[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name }, wrapMode = wrapMode };
				return s;
			}
		}
		public AnimationClip GetClip(string name) { return this[name].clip; }
		public void AddClip(AnimationClip c, string name) { this[name].clip = c; }
		public int GetClipCount() { return mStates.Count; }
		public bool isPlaying { get { return mStates.Values.Any(s => s.Running); } }
		public bool IsPlaying(string name) { AnimationState s; return mStates.TryGetValue(name, out s) && s.Running; }
		public bool Play() { return Play(clip.name); }
		public bool Play(string name)
		{
			foreach (AnimationState o in mStates.Values) o.enabled = false;
			AnimationState s = this[name];
			s.time = 0; s.weight = 1; s.enabled = true;
			return true;
		}
		public bool Play(PlayMode mode) { return Play(); }
		public bool Play(string name, PlayMode mode) { return Play(name); }
		public void CrossFade(string name) { Play(name); }
		public void CrossFade(string name, float fadeLength) { Play(name); }
		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }
		public AnimationState PlayQueued(string name) { if (!isPlaying) Play(name); return this[name]; }
		public void Blend(string name, float targetWeight = 1f, float fadeLength = 0.3f) { AnimationState s = this[name]; s.weight = targetWeight; s.enabled = true; }
		public void Stop() { foreach (AnimationState s in mStates.Values) { s.enabled = false; s.time = 0; } }
		public void Stop(string name) { AnimationState s = this[name]; s.enabled = false; s.time = 0; }
		public void Rewind() { foreach (AnimationState s in mStates.Values) s.time = 0; }
		public void Rewind(string name) { this[name].time = 0; }
		public void Sample() { }
		public IEnumerator GetEnumerator() { return mStates.Values.ToList().GetEnumerator(); }
	}
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public struct AnimatorStateInfo
	{
		internal string mName;
		internal bool mValid;
		public float normalizedTime { get; internal set; }
		public float length { get { return 1f; } }
		public bool loop { get; internal set; }
		public int nameHash { get { return mValid ? Animator.StringToHash(mName ?? "") : 0; } }
		public int tagHash { get { return 0; } }
		// A state entered through a parameter has no name known here (there is no controller), so it answers to any name.
		public bool IsName(string name) { return mValid && (mName == null || mName == name || mName.EndsWith("." + name)); }
		public bool IsTag(string tag) { return false; }
	}

	// Each state lasts one second of animation time per loop; setting an int parameter to a value of 0 or more starts a
	// short transition into a new state (the controller's states are not known here), -1 starts none.
	public class Animator : Behaviour
	{
		class State { public string Name; public float Start; }
		const float TransitionTime = 0.1f;
		readonly Dictionary<string, object> mParams = new Dictionary<string, object>();
		State mCurrent = new State(), mNext;
		float mTransitionEnd, mSpeed = 1f, mAnimTime, mAnimTimeAt;
		public bool applyRootMotion;
		public AnimatorCullingMode cullingMode;

		public static int StringToHash(string name) { unchecked { int h = 17; foreach (char c in name) h = h * 31 + c; return h; } }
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
		void Enter(string name, float fade)
		{
			Settle();
			mNext = new State { Name = name, Start = Now };
			mTransitionEnd = Now + fade;
			Settle();
		}
		AnimatorStateInfo Info(State s)
		{
			if (s == null) return new AnimatorStateInfo();
			return new AnimatorStateInfo { mName = s.Name, mValid = true, normalizedTime = Now - s.Start };
		}
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { Settle(); return Info(mCurrent); }
		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { Settle(); return Info(mNext); }
		public bool IsInTransition(int layer) { Settle(); return mNext != null; }
		public void Play(string name) { Play(name, 0, 0f); }
		public void Play(string name, int layer) { Play(name, layer, 0f); }
		public void Play(string name, int layer, float normalizedTime) { Enter(name, 0f); mCurrent.Start = Now - normalizedTime; }
		public void CrossFade(string name, float fade) { Enter(name, fade); }
		public void CrossFade(string name, float fade, int layer) { Enter(name, fade); }

		T Get<T>(string name) { object v; return mParams.TryGetValue(name, out v) && v is T ? (T)v : default(T); }
		public int GetInteger(string name) { return Get<int>(name); }
		public void SetInteger(string name, int value)
		{
			mParams[name] = value;
			if (value >= 0) Enter(null, TransitionTime);
		}
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetFloat(string name, float value) { mParams[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }
		public void SetBool(string name, bool value) { mParams[name] = value; }
		public void SetTrigger(string name) { mParams[name] = true; Enter(null, TransitionTime); }
		public void ResetTrigger(string name) { mParams.Remove(name); }
	}
	public enum AnimatorCullingMode { AlwaysAnimate, BasedOnRenderers }

	public class AudioClip : Object
	{
		public float length { get { return 0f; } }
		public int samples, channels = 1, frequency = 44100;
	}
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, minDistance = 1f, maxDistance = 500f, time, panLevel = 1f, spatialBlend;
		public bool loop, mute, playOnAwake = true, ignoreListenerVolume, ignoreListenerPause, bypassEffects;
		public int priority = 128;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; time = 0; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip c) { }
		public void PlayOneShot(AudioClip c, float volumeScale) { }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position) { }
		public static void PlayClipAtPoint(AudioClip c, Vector3 position, float volume) { }
	}

	public class ParticleSystem : Component
	{
		public float duration = 5f, playbackSpeed = 1f, startDelay, startLifetime = 5f, startSpeed = 5f, startSize = 1f, startRotation, emissionRate = 10f, time, gravityModifier;
		public Color startColor = Color.white;
		public bool loop = true, enableEmission = true, playOnAwake = true;
		public int particleCount { get { return 0; } }
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }
		public bool isStopped { get { return !isPlaying && !isPaused; } }
		ParticleSystem[] Family(bool withChildren) { return withChildren ? GetComponentsInChildren<ParticleSystem>(true) : new[] { this }; }
		public void Play() { Play(true); }
		public void Play(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { p.isPlaying = true; p.isPaused = false; } }
		public void Stop() { Stop(true); }
		public void Stop(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) { p.isPlaying = false; p.isPaused = false; } }
		public void Pause() { Pause(true); }
		public void Pause(bool withChildren) { foreach (ParticleSystem p in Family(withChildren)) if (p.isPlaying) { p.isPlaying = false; p.isPaused = true; } }
		public void Clear() { Clear(true); }
		public void Clear(bool withChildren) { }
		public void Simulate(float t) { }
		public void Emit(int count) { }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { return Family(withChildren).Any(p => p.isPlaying); }
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity, centerOfMass;
		public float mass = 1f, drag, angularDrag = 0.05f;
		public bool isKinematic, useGravity = true, detectCollisions = true, freezeRotation;
		public RigidbodyConstraints constraints;
		public Vector3 position { get { return transform.position; } set { transform.position = value; } }
		public Quaternion rotation { get { return transform.rotation; } set { transform.rotation = value; } }
		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			if (isKinematic) return;
			float m = mass <= 0 ? 1 : mass;
			switch (mode)
			{
				case ForceMode.Impulse: velocity += force / m; break;
				case ForceMode.VelocityChange: velocity += force; break;
				case ForceMode.Acceleration: velocity += force * Time.fixedDeltaTime; break;
				default: velocity += force / m * Time.fixedDeltaTime; break;
			}
		}
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z)); }
		public void AddTorque(Vector3 torque) { }
		public void AddExplosionForce(float force, Vector3 position, float radius) { }
		public void MovePosition(Vector3 p) { transform.position = p; }
		public void MoveRotation(Quaternion q) { transform.rotation = q; }
		public void Sleep() { }
		public void WakeUp() { }
	}

	public class Collider : Component
	{
		bool mEnabled = true;
		public bool isTrigger;
		public PhysicMaterial material, sharedMaterial;
		public bool enabled { get { return mEnabled; } set { mEnabled = value; } }
		public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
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
		public Vector3 ClosestPointOnBounds(Vector3 p) { Bounds b = bounds; return Vector3.Max(b.min, Vector3.Min(b.max, p)); }
		public bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
	}
	public class PhysicMaterial : Object { public float bounciness, dynamicFriction, staticFriction; }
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
		public int direction = 1;
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { Vector3 s = Vector3.one * radius * 2; s[direction] = Math.Max(height, radius * 2); return s; } }
	}
	public class MeshCollider : Collider { public Mesh sharedMesh; public bool convex; }

	public class CharacterController : Collider
	{
		public Vector3 center;
		public float radius = 0.5f, height = 2f, slopeLimit = 45f, stepOffset = 0.3f;
		public bool detectCollisions = true;
		public Vector3 velocity { get; private set; }
		public bool isGrounded { get { return true; } }
		public CollisionFlags collisionFlags { get { return CollisionFlags.None; } }
		internal override Vector3 LocalCenter { get { return center; } }
		internal override Vector3 LocalSize { get { return new Vector3(radius * 2, Math.Max(height, radius * 2), radius * 2); } }
		public CollisionFlags Move(Vector3 motion)
		{
			transform.position += motion;
			velocity = Time.deltaTime > 0 ? motion / Time.deltaTime : Vector3.zero;
			return CollisionFlags.None;
		}
		public bool SimpleMove(Vector3 speed) { Move(new Vector3(speed.x, 0, speed.z) * Time.deltaTime); return true; }
	}
	public class ControllerColliderHit
	{
		public CharacterController controller { get; internal set; }
		public Collider collider { get; internal set; }
		public GameObject gameObject { get { return collider == null ? null : collider.gameObject; } }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public Vector3 moveDirection { get; internal set; }
		public float moveLength { get; internal set; }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct RaycastHit
	{
		public Collider collider { get; internal set; }
		public Vector3 point { get; internal set; }
		public Vector3 normal { get; internal set; }
		public float distance { get; internal set; }
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public Rigidbody rigidbody { get { return collider == null ? null : collider.attachedRigidbody; } }
	}

	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		static readonly string[] sNames = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
		public static int NameToLayer(string name) { return Array.IndexOf(sNames, name); }
		public static string LayerToName(int layer) { return layer >= 0 && layer < sNames.Length ? sNames[layer] : ""; }
		public static int GetMask(params string[] names) { int m = 0; foreach (string n in names) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; } return m; }
	}

	public static class Physics
	{
		static HashSet<KeyValuePair<Collider, Collider>> sTouching = new HashSet<KeyValuePair<Collider, Collider>>();
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);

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
		static bool Moves(Collider c) { return c is CharacterController || c.attachedRigidbody != null; }
		static void Send(KeyValuePair<Collider, Collider> p, string message)
		{
			if (p.Key && p.Value) p.Key.gameObject.SendMessage(message, p.Value, SendMessageOptions.DontRequireReceiver);
			if (p.Key && p.Value) p.Value.gameObject.SendMessage(message, p.Key, SendMessageOptions.DontRequireReceiver);
		}
		internal static void Reset() { sTouching.Clear(); }
		public const int DefaultRaycastLayers = -5, AllLayers = -1, IgnoreRaycastLayer = 4;
		public static bool Raycast(Vector3 origin, Vector3 direction) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { hit = new RaycastHit(); return false; }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask) { hit = new RaycastHit(); return false; }
		public static RaycastHit[] RaycastAll(Ray ray, float distance = float.PositiveInfinity, int layerMask = -5) { return new RaycastHit[0]; }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance = float.PositiveInfinity, int layerMask = -5) { return new RaycastHit[0]; }
		public static bool Linecast(Vector3 start, Vector3 end) { return false; }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask) { return false; }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit) { hit = new RaycastHit(); return false; }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hit, int layerMask) { hit = new RaycastHit(); return false; }
		public static void IgnoreCollision(Collider a, Collider b) { }
		public static void IgnoreCollision(Collider a, Collider b, bool ignore) { }
		public static void IgnoreLayerCollision(int a, int b, bool ignore = true) { }
	}

	// No Java runs here: calls do nothing and return the type's default.
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className, params object[] args) { }
		public void Call(string method, params object[] args) { }
		public T Call<T>(string method, params object[] args) { return default(T); }
		public void CallStatic(string method, params object[] args) { }
		public T CallStatic<T>(string method, params object[] args) { return default(T); }
		public T Get<T>(string field) { return default(T); }
		public void Set<T>(string field, T value) { }
		public T GetStatic<T>(string field) { return default(T); }
		public void SetStatic<T>(string field, T value) { }
		public void Dispose() { }
	}
	public class AndroidJavaClass : AndroidJavaObject { public AndroidJavaClass(string className) : base(className) { } }
}
