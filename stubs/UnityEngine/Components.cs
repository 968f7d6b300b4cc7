// Stand-in for Unity's engine API (not Unity's code): cameras, physics, rendering, animation and sound.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	// Perspective (fieldOfView, vertical, in degrees) or orthographic at one world unit a pixel.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public bool orthographic;
		public int cullingMask = -1;

		public static Camera mainCamera
		{
			get
			{
				foreach (GameObject go in Engine.objects)
				{
					Camera camera = go.GetComponent<Camera>();
					if (camera != null && go.activeSelf && go.tag == "MainCamera") return camera;
				}
				return null;
			}
		}

		float Focal
		{
			get { return (float)Math.Tan(fieldOfView * Math.PI / 360); }
		}

		public Ray ScreenPointToRay(Vector3 point)
		{
			float dx = point.x - Screen.width / 2f;
			float dy = point.y - Screen.height / 2f;
			if (orthographic)
			{
				return new Ray(transform.position + transform.rotation * new Vector3(dx, dy, 0), transform.rotation * Vector3.forward);
			}
			float scale = Focal / (Screen.height / 2f);
			return new Ray(transform.position, transform.rotation * new Vector3(dx * scale, dy * scale, 1));
		}

		// x and y in pixels, z the distance in front of the camera.
		public Vector3 WorldToScreenPoint(Vector3 point)
		{
			Vector3 p = Quaternion.Inverse(transform.rotation) * (point - transform.position);
			float scale = orthographic ? 1 : (Screen.height / 2f) / (p.z * Focal);
			return new Vector3(Screen.width / 2f + p.x * scale, Screen.height / 2f + p.y * scale, p.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin;
		public Vector3 direction;

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;

		public Transform transform { get { return collider.transform; } }
	}

	// A box of size times the lossy scale around its transform; rotation is ignored.
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public Vector3 size = Vector3.one;

		internal Vector3 Min
		{
			get { return transform.position - Extents; }
		}

		internal Vector3 Max
		{
			get { return transform.position + Extents; }
		}

		Vector3 Extents
		{
			get
			{
				Vector3 s = Vector3.Scale(size, transform.lossyScale) / 2;
				return new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			}
		}

		internal bool Overlaps(Collider other)
		{
			Vector3 a0 = Min, a1 = Max, b0 = other.Min, b1 = other.Max;
			return a0.x <= b1.x && b0.x <= a1.x && a0.y <= b1.y && b0.y <= a1.y && a0.z <= b1.z && b0.z <= a1.z;
		}

		// Distance along the ray to the box, or -1 when it misses or starts inside.
		internal float Intersect(Ray ray)
		{
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z };
			float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
			Vector3 min = Min, max = Max;
			float[] lo = { min.x, min.y, min.z };
			float[] hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) return -1;
					continue;
				}
				float t1 = (lo[i] - o[i]) / d[i], t2 = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(t1, t2));
				far = Math.Min(far, Math.Max(t1, t2));
			}
			return near <= far && near >= 0 ? near : -1;
		}
	}

	public static class Physics
	{
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
		{
			return Raycast(ray, out hit, maxDistance, -1);
		}

		// The nearest enabled collider of an active object on a layer in layerMask.
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = float.PositiveInfinity;
			foreach (Collider collider in Engine.Colliders())
			{
				if ((layerMask & (1 << collider.gameObject.layer)) == 0) continue;
				float t = collider.Intersect(ray);
				if (t < 0 || t > maxDistance || t >= best) continue;
				best = t;
				hit.collider = collider;
				hit.distance = t;
				hit.point = ray.origin + ray.direction * t;
			}
			return hit.collider != null;
		}
	}

	public enum ForceMode
	{
		Impulse = 1
	}

	// Mass and inertia of one; an impulse changes the velocities, which each frame applies.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;

		/// <summary>
		/// The mode is ignored and every call adds force straight to velocity. With mass one this
		/// matches Unity's Impulse, while Unity's other modes scale by time or mass.
		/// </summary>
		public void AddForce(Vector3 force, ForceMode mode)
		{
			velocity = velocity + force;
		}

		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			angularVelocity = angularVelocity + torque;
		}

		/// <summary>
		/// Moves only by the set velocities, with no gravity or drag, unlike Unity, where a
		/// Rigidbody falls under gravity by default.
		/// </summary>
		internal void Step(float dt)
		{
			transform.position = transform.position + velocity * dt;
			Vector3 turn = angularVelocity * (dt * 180 / (float)Math.PI);
			transform.rotation = Quaternion.Euler(turn.x, turn.y, turn.z) * transform.rotation;
		}
	}

	public class Texture : Object
	{
	}

	public class Material : Object
	{
		public Texture mainTexture;
		public Vector2 mainTextureOffset;
		public Vector2 mainTextureScale = new Vector2(1, 1);
		public Color color = Color.white;

		public Material()
		{
		}

		public Material(Material source)
		{
			name = source.name;
			mainTexture = source.mainTexture;
			mainTextureOffset = source.mainTextureOffset;
			mainTextureScale = source.mainTextureScale;
			color = source.color;
		}

		/// <summary>
		/// The property name is ignored: any name sets the main texture offset, unlike Unity, which
		/// sets only the named property.
		/// </summary>
		public void SetTextureOffset(string propertyName, Vector2 offset)
		{
			mainTextureOffset = offset;
		}

		/// <summary>
		/// Any property name sets the main colour here, whereas Unity sets the named colour
		/// property.
		/// </summary>
		public void SetColor(string propertyName, Color value)
		{
			color = value;
		}
	}

	// Reading material gives this renderer its own copy of a material it shares with others.
	public class Renderer : Component
	{
		public bool enabled = true;
		Material shared;
		bool own;

		public Material material
		{
			get
			{
				if (!own && shared != null) shared = new Material(shared);
				own = true;
				return shared;
			}
			set
			{
				shared = value;
				own = true;
			}
		}

		public Material sharedMaterial
		{
			get { return shared; }
		}

		internal override Component CloneFor(GameObject owner)
		{
			Renderer copy = (Renderer)MemberwiseClone();
			copy.own = false;
			return copy;
		}
	}

	public class MeshRenderer : Renderer
	{
	}

	public enum TextAnchor
	{
		UpperLeft
	}

	public enum TextAlignment
	{
		Left
	}

	public class TextMesh : Component
	{
		public string text = string.Empty;
		public TextAnchor anchor;
		public TextAlignment alignment;
	}

	public enum WrapMode
	{
		Once,
		Loop
	}

	public class AnimationClip : Object
	{
		public float length;
		public WrapMode wrapMode;
	}

	// Named clips; one plays at a time. A clip that doesn't loop stops at its length.
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
		string playing;
		float time;

		public void AddClip(AnimationClip newClip, string newName)
		{
			newClip.name = newName;
			clips[newName] = newClip;
			if (clip == null) clip = newClip;
		}

		public bool isPlaying { get { return playing != null; } }

		public bool IsPlaying(string name)
		{
			return playing == name;
		}

		public bool Play()
		{
			return Play(clip.name);
		}

		public bool Play(string name)
		{
			if (!clips.ContainsKey(name)) return false;
			playing = name;
			time = 0;
			return true;
		}

		// Leaves a clip that is already playing as it is.
		public void CrossFade(string name)
		{
			if (playing != name) Play(name);
		}

		public void Rewind(string name)
		{
			if (playing == name) time = 0;
		}

		internal void Advance(float dt)
		{
			if (playing == null) return;
			time += dt;
			AnimationClip current = clips[playing];
			if (current.wrapMode != WrapMode.Loop && time >= current.length) playing = null;
		}

		internal override Component CloneFor(GameObject owner)
		{
			Animation copy = (Animation)MemberwiseClone();
			copy.clips = new Dictionary<string, AnimationClip>(clips);
			return copy;
		}
	}

	// Keeps the state of a sound; no sound is made.
	public class AudioSource : Behaviour
	{
		public float volume = 1;
		public float pitch = 1;
		public bool loop;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}
}
