// Stand-in for Unity's built-in components: rendering, animation, audio, cameras and 2D physics.
// Physics is not simulated: bodies keep their velocity, forces and flags as values; the host delivers
// collisions and triggers (Host.Collide, Host.Trigger).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public int sortingOrder;
		public string sortingLayerName = "Default";
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public struct AnimatorStateInfo
	{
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
		public float speed = 1;
		string state = "";
		public void SetTrigger(string name) { parameters[name] = true; played.Add(name); }
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void Play(string stateName) { state = stateName; played.Add(stateName); }
		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo { stateName = state, normalizedTime = 1, length = 1 }; }
	}

	/// <summary>Keeps what it was asked to play.</summary>
	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool loop, mute;
		public bool isPlaying { get; private set; }
		public int plays;
		public void Play() { isPlaying = true; plays++; }
		public void Stop() { isPlaying = false; }
	}
	public class AudioListener : Behaviour
	{
		public static float volume = 1;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public static Camera main { get { GameObject go = GameObject.FindGameObjectWithTag("MainCamera"); return go == null ? null : go.GetComponent<Camera>(); } }
		float UnitsPerPixel { get { return orthographicSize * 2 / Screen.height; } }
		public Vector3 ScreenToWorldPoint(Vector3 p) { Vector3 c = transform.position; return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, p.z); }
		public Vector3 WorldToScreenPoint(Vector3 p) { Vector3 c = transform.position; return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z); }
	}

	public enum ForceMode2D { Force, Impulse }

	/// <summary>Keeps velocity, forces and flags as values: an impulse changes the velocity at once, a force is added up.</summary>
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float angularVelocity, mass = 1, gravityScale = 1;
		public bool isKinematic, fixedAngle;
		/// <summary>The forces added since the host last cleared them.</summary>
		public Vector2 force;
		public float torque;
		public void AddForce(Vector2 f) { AddForce(f, ForceMode2D.Force); }
		public void AddForce(Vector2 f, ForceMode2D mode)
		{
			if (mode == ForceMode2D.Impulse) velocity += f / (mass == 0 ? 1 : mass);
			else force += f;
		}
		public void AddForceAtPosition(Vector2 f, Vector2 p) { AddForce(f); }
		public void AddTorque(float t) { torque += t; }
	}
	public class Rigidbody : Component { public Vector3 force; public void AddForce(Vector3 f) { force += f; } }

	public class Collider2D : Behaviour
	{
		public bool isTrigger;
		public PhysicsMaterial2D sharedMaterial;
		public Vector2 offset;
		public Bounds bounds { get { return new Bounds(transform.position + (Vector3)offset, transform.lossyScale); } }
		public virtual bool OverlapPoint(Vector2 p) { Bounds b = bounds; return b.Contains(p); }
	}
	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = Vector2.one;
		public override bool OverlapPoint(Vector2 p) { Vector3 s = Vector3.Scale(transform.lossyScale, size); return new Bounds(transform.position + (Vector3)offset, s).Contains(p); }
	}
	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;
		public override bool OverlapPoint(Vector2 p) { return Vector2.Distance(p, transform.position + (Vector3)offset) <= radius * Math.Abs(transform.lossyScale.x); }
	}
	public class PolygonCollider2D : Collider2D { }

	public class Collider : Component { public bool enabled = true; }
	public class BoxCollider : Collider { }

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

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		public static void IgnoreCollision(Collider2D a, Collider2D b) { }
		public static void IgnoreLayerCollision(int a, int b) { }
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
	}
}
