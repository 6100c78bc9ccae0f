// Stand-in for Unity's built-in components: rendering, animation, audio, cameras and 2D physics.
// Physics is not simulated: bodies keep their velocity, forces and flags as values; the host delivers
// collisions and triggers (Host.Collide, Host.Trigger).
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
		public Material sharedMaterial;
		public Material[] materials = new Material[0];
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
		public bool flipX, flipY;
	}
	public class MeshRenderer : Renderer { }
	public class LineRenderer : Renderer { public void SetPosition(int i, Vector3 p) { } public void SetVertexCount(int n) { } }
	public class TrailRenderer : Renderer { public float time; }
	public class ParticleSystemRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public bool loop;
		public float duration = 1;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void Clear() { }
		public void Emit(int count) { }
	}

	public enum AnimatorCullingMode { AlwaysAnimate, CullUpdateTransforms, CullCompletely }
	public struct AnimatorStateInfo
	{
		public int nameHash, fullPathHash, shortNameHash;
		public float normalizedTime, length;
		internal string stateName;
		public bool IsName(string name) { return stateName == name; }
	}

	/// <summary>Keeps the parameters and the state the scripts set; no clips are played.</summary>
	public class Animator : Behaviour
	{
		public readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
		/// <summary>Every trigger set and state played, in order, for the host to read.</summary>
		public readonly List<string> played = new List<string>();
		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1;
		public bool applyRootMotion;
		public AnimatorCullingMode cullingMode;
		string state = "";
		public void SetTrigger(string name) { parameters[name] = true; played.Add(name); }
		public void ResetTrigger(string name) { parameters[name] = false; }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public int GetInteger(string name) { object v; return parameters.TryGetValue(name, out v) && v is int ? (int)v : 0; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0; }
		public void Play(string stateName) { state = stateName; played.Add(stateName); }
		public void Play(string stateName, int layer) { Play(stateName); }
		public void Play(string stateName, int layer, float normalizedTime) { Play(stateName); }
		public void CrossFade(string stateName, float t) { Play(stateName); }
		public void Rebind() { }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { stateName = state, normalizedTime = 1, length = 1 }; }
		public static int StringToHash(string name) { return name.GetHashCode(); }
	}

	public class Animation : Behaviour
	{
		public AnimationClip clip;
		public bool isPlaying;
		public readonly List<string> played = new List<string>();
		public bool Play() { isPlaying = true; played.Add(clip == null ? "" : clip.name); return true; }
		public bool Play(string name) { isPlaying = true; played.Add(name); return true; }
		public void Stop() { isPlaying = false; }
		public void Stop(string name) { isPlaying = false; }
		public bool IsPlaying(string name) { return isPlaying && played.LastOrDefault() == name; }
	}

	/// <summary>Keeps what it was asked to play.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1, pitch = 1;
		public bool loop, mute, playOnAwake = true;
		public bool isPlaying { get; private set; }
		public int plays;
		public readonly List<AudioClip> oneShots = new List<AudioClip>();
		public void Play() { isPlaying = true; plays++; }
		public void Play(ulong delay) { Play(); }
		public void PlayDelayed(float delay) { Play(); }
		public void PlayOneShot(AudioClip c) { oneShots.Add(c); plays++; }
		public void PlayOneShot(AudioClip c, float volume) { PlayOneShot(c); }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void UnPause() { isPlaying = true; }
		public static void PlayClipAtPoint(AudioClip c, Vector3 p) { }
	}
	public class AudioListener : Behaviour
	{
		public static float volume = 1;
		public static bool pause;
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
	public class Camera : Behaviour
	{
		public float orthographicSize = 5, fieldOfView = 60, aspect = 16f / 9f, depth;
		public bool orthographic = true;
		public Color backgroundColor;
		public CameraClearFlags clearFlags;
		public int cullingMask = -1;
		public Rect rect = new Rect(0, 0, 1, 1);
		public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }
		public int pixelWidth { get { return Screen.width; } }
		public int pixelHeight { get { return Screen.height; } }
		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p) { Vector3 c = transform.position; return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 c = transform.position; return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z); }
		public Vector3 ViewportToWorldPoint(Vector3 p) { return ScreenToWorldPoint(new Vector3(p.x * Screen.width, p.y * Screen.height, p.z)); }
		public Vector3 WorldToViewportPoint(Vector3 p) { Vector3 s = WorldToScreenPoint(p); return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z); }
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward); }
	}
	public struct Ray { public Vector3 origin, direction; public Ray(Vector3 o, Vector3 d) { origin = o; direction = d; } }

	public enum ForceMode2D { Force, Impulse }
	public enum RigidbodyType2D { Dynamic, Kinematic, Static }
	public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezePosition = 3, FreezeRotation = 4, FreezeAll = 7 }
	public enum RigidbodyInterpolation2D { None, Interpolate, Extrapolate }
	public enum CollisionDetectionMode2D { None, Discrete = 0, Continuous = 1 }
	public enum RigidbodySleepMode2D { NeverSleep, StartAwake, StartAsleep }

	/// <summary>Keeps velocity, forces and flags as values: an impulse changes the velocity at once, a force is added up.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, mass = 1, gravityScale = 1, drag, angularDrag = 0.05f, rotation, inertia;
		public bool isKinematic, fixedAngle, freezeRotation, simulated = true, useAutoMass;
		public RigidbodyType2D bodyType;
		public RigidbodyConstraints2D constraints;
		public RigidbodyInterpolation2D interpolation;
		public CollisionDetectionMode2D collisionDetectionMode;
		public RigidbodySleepMode2D sleepMode;
		public Vector2 centerOfMass;
		/// <summary>The forces added since the host last cleared them.</summary>
		public Vector2 force;
		public float torque;
		bool sleeping;
		public Vector2 position { get { return transform.position; } set { transform.position = new Vector3(value.x, value.y, transform.position.z); } }
		public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }
		public void AddForce(Vector2 f, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Impulse) velocity += f / (mass == 0 ? 1 : mass);
			else force += f;
		}
		public void AddRelativeForce(Vector2 f) { AddForce(f); }
		public void AddRelativeForce(Vector2 f, ForceMode2D mode) { AddForce(f, mode); }
		public void AddForceAtPosition(Vector2 f, Vector2 p) { AddForce(f); }
		public void AddForceAtPosition(Vector2 f, Vector2 p, ForceMode2D mode) { AddForce(f, mode); }
		public void AddTorque(float t) { torque += t; }
		public void AddTorque(float t, ForceMode2D mode) { torque += t; }
		public void MovePosition(Vector2 p) { position = p; }
		public void MoveRotation(float angle) { rotation = angle; transform.eulerAngles = new Vector3(0, 0, angle); }
		public void Sleep() { sleeping = true; }
		public void WakeUp() { sleeping = false; }
		public bool IsSleeping() { return sleeping; }
		public bool IsAwake() { return !sleeping; }
	}
	public class Rigidbody : Component { public Vector3 velocity, force; public bool isKinematic, useGravity = true; public void AddForce(Vector3 f) { force += f; } }

	public class Collider2D : Behaviour
	{
		public bool isTrigger, usedByEffector;
		public PhysicsMaterial2D sharedMaterial;
		public Vector2 offset;
		public Rigidbody2D attachedRigidbody { get { return GetComponentInParent<Rigidbody2D>(); } }
		public Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, transform.lossyScale); } }
		public virtual bool OverlapPoint(Vector2 p) { Bounds b = bounds; return b.Contains(p); }
		public bool IsTouching(Collider2D other) { return false; }
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public Vector2 center { get { return offset; } set { offset = value; } }
		public override bool OverlapPoint(Vector2 p) { Vector3 s = Vector3.Scale(transform.lossyScale, size); return new Bounds(transform.position + (Vector3)offset, s).Contains(p); }
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public override bool OverlapPoint(Vector2 p) { return Vector2.Distance(p, transform.position + (Vector3)offset) <= radius * Math.Abs(transform.lossyScale.x); }
	}
	public class PolygonCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; public int pathCount; }
	public class EdgeCollider2D : Collider2D { public Vector2[] points = new Vector2[0]; }
	public class CapsuleCollider2D : Collider2D { public Vector2 size = Vector2.one; }

	public class Collider : Component { public bool enabled = true, isTrigger; public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } } }
	public class BoxCollider : Collider { public Vector3 size = Vector3.one, center; }
	public class SphereCollider : Collider { public float radius = 0.5f; }

	public struct ContactPoint2D
	{
		public Vector2 point, normal;
		public Collider2D collider, otherCollider;
		public Rigidbody2D rigidbody;
	}

	/// <summary>A collision as the physics engine reports it to one side: the other object, its collider and body, the contact.</summary>
	public class Collision2D
	{
		public readonly GameObject gameObject;
		public readonly Collider2D collider, otherCollider;
		public readonly Rigidbody2D rigidbody, otherRigidbody;
		public readonly ContactPoint2D[] contacts;
		public Vector2 relativeVelocity;
		public bool enabled = true;
		public Collision2D(GameObject other, GameObject self)
		{
			gameObject = other;
			collider = Host.Collider2(other);
			otherCollider = Host.Collider2(self);
			rigidbody = other.GetComponent<Rigidbody2D>();
			otherRigidbody = self.GetComponent<Rigidbody2D>();
			Vector2 d = (Vector2)(self.transform.position - other.transform.position);
			contacts = new[] { new ContactPoint2D { point = (self.transform.position + other.transform.position) / 2, normal = d.normalized, collider = collider, otherCollider = otherCollider, rigidbody = rigidbody } };
			Vector2 va = rigidbody == null ? Vector2.zero : rigidbody.velocity, vb = otherRigidbody == null ? Vector2.zero : otherRigidbody.velocity;
			relativeVelocity = va - vb;
		}
		public Transform transform { get { return gameObject.transform; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point, normal;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D h) { return h.collider != null; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static readonly HashSet<(Collider2D, Collider2D)> ignored = new HashSet<(Collider2D, Collider2D)>();
		static readonly HashSet<(int, int)> ignoredLayers = new HashSet<(int, int)>();
		public static void IgnoreCollision(Collider2D a, Collider2D b) { IgnoreCollision(a, b, true); }
		public static void IgnoreCollision(Collider2D a, Collider2D b, bool ignore) { if (ignore) { ignored.Add((a, b)); ignored.Add((b, a)); } else { ignored.Remove((a, b)); ignored.Remove((b, a)); } }
		public static bool GetIgnoreCollision(Collider2D a, Collider2D b) { return ignored.Contains((a, b)); }
		public static void IgnoreLayerCollision(int a, int b) { IgnoreLayerCollision(a, b, true); }
		public static void IgnoreLayerCollision(int a, int b, bool ignore) { if (ignore) { ignoredLayers.Add((a, b)); ignoredLayers.Add((b, a)); } else { ignoredLayers.Remove((a, b)); ignoredLayers.Remove((b, a)); } }
		public static bool GetIgnoreLayerCollision(int a, int b) { return ignoredLayers.Contains((a, b)); }
		/// <summary>The first active 2D collider whose bounds hold the point.</summary>
		public static Collider2D OverlapPoint(Vector2 p)
		{
			foreach (GameObject go in Host.Objects())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Collider2D c in go.GetComponents<Collider2D>()) if (c.enabled && c.OverlapPoint(p)) return c;
			}
			return null;
		}
		public static Collider2D OverlapPoint(Vector2 p, int layerMask) { return OverlapPoint(p); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) { return new RaycastHit2D(); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance) { return new RaycastHit2D(); }
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask) { return new RaycastHit2D(); }
		public static Collider2D OverlapCircle(Vector2 p, float r) { return null; }
		public static Collider2D OverlapCircle(Vector2 p, float r, int layerMask) { return null; }
	}
}
