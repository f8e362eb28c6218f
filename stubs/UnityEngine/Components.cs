// Stand-in for the Unity engine's physics, rendering and audio components and assets. Physics is not
// simulated (the host sends the contacts); rendering and audio keep the values the scripts set.
using System.Collections.Generic;
using UnityEngine.Rendering;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public bool isKinematic;
		public bool freezeRotation;
	}

	public class CharacterJoint : Component
	{
		public Rigidbody connectedBody;
		public Vector3 anchor;
		public Vector3 connectedAnchor;
		public bool autoConfigureConnectedAnchor = true;
	}

	/// <summary>A box collider: center and size in local space.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 center;
		public Vector3 size = Vector3.one;

		public Bounds bounds { get { return WorldBounds(transform, center, size); } }

		// The world-space box that holds the rotated, scaled local box.
		internal static Bounds WorldBounds(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 half = Vector3.Scale(size, t.lossyScale) / 2;
			Quaternion r = t.rotation;
			Vector3 ax = r * new Vector3(half.x, 0, 0), ay = r * new Vector3(0, half.y, 0), az = r * new Vector3(0, 0, half.z);
			Vector3 extents = new Vector3(Mathf.Abs(ax.x) + Mathf.Abs(ay.x) + Mathf.Abs(az.x), Mathf.Abs(ax.y) + Mathf.Abs(ay.y) + Mathf.Abs(az.y), Mathf.Abs(ax.z) + Mathf.Abs(ay.z) + Mathf.Abs(az.z));
			return new Bounds(t.TransformPoint(center), extents * 2);
		}
	}

	public class Collision
	{
		public Collision(GameObject gameObject, Vector3 relativeVelocity)
		{
			this.gameObject = gameObject;
			this.relativeVelocity = relativeVelocity;
		}

		public GameObject gameObject { get; private set; }
		public Vector3 relativeVelocity { get; private set; }
	}

	public static class Physics
	{
		/// <summary>The active colliders on the mask's layers whose bounds reach the sphere.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask = -1)
		{
			List<Collider> hits = new List<Collider>();
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if ((layerMask & (1 << c.gameObject.layer)) == 0)
					continue;
				Bounds b = c.bounds;
				// Hits are found against the collider's axis-aligned bounds, so a sphere near the
				// corner of a rotated box can count as a hit that Unity, which tests the
				// collider's own shape, would miss.
				Vector3 nearest = new Vector3(Mathf.Clamp(position.x, b.min.x, b.max.x), Mathf.Clamp(position.y, b.min.y, b.max.y), Mathf.Clamp(position.z, b.min.z, b.max.z));
				if (Vector3.Distance(nearest, position) <= radius)
					hits.Add(c);
			}
			return hits.ToArray();
		}
	}

	public class Camera : Behaviour
	{
		public float nearClipPlane = 0.3f;
		public float orthographicSize = 5;
		internal Shader replacementShader;

		/// <summary>
		/// The replacementTag is ignored here, while Unity uses it to choose which subshaders are
		/// replaced.
		/// </summary>
		public void SetReplacementShader(Shader shader, string replacementTag) { replacementShader = shader; }
	}

	public enum LightShadows { None, Hard, Soft }

	public class Light : Behaviour
	{
		public LightShadows shadows;
		public float range = 10;
		public float spotAngle = 30;
		public float intensity = 1;
	}

	public static class RenderSettings
	{
		public static bool fog;
		public static Color ambientLight;
		public static Color ambientSkyColor;
	}

	public class Shader : Object
	{
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> properties = new Dictionary<string, object>();

		public void SetFloat(string name, float value) { properties[name] = value; }
		public void SetColor(string name, Color value) { properties[name] = value; }
		public float GetFloat(string name) { object v; return properties.TryGetValue(name, out v) ? (float)v : 0; }
		public Color GetColor(string name) { object v; return properties.TryGetValue(name, out v) ? (Color)v : new Color(0, 0, 0, 0); }
	}

	/// <summary>size stands for the mesh: the local box that bounds is taken from.</summary>
	public class MeshRenderer : Component
	{
		public Vector3 size = Vector3.one;
		public ShadowCastingMode shadowCastingMode = ShadowCastingMode.On;
		public bool receiveShadows = true;

		public Bounds bounds { get { return Collider.WorldBounds(transform, Vector3.zero, size); } }
	}

	public class Sprite : Object
	{
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public float pitch = 1;
		public int priority = 128;
		public bool mute;
		public bool isPlaying { get; private set; }

		/// <summary>
		/// isPlaying stays true until Stop in this stub, while in Unity it turns false once a
		/// non-looping clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }

		/// <summary>Plays the clip from a new "One shot audio" object at the point, as Unity does.</summary>
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume)
		{
			// The object is never destroyed here, while Unity removes it once the clip has played.
			AudioSource source = new GameObject("One shot audio").AddComponent<AudioSource>();
			source.transform.position = position;
			source.clip = clip;
			source.volume = volume;
			source.Play();
		}
	}

	public static class AudioListener
	{
		public static float volume = 1;
	}
}

namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
}
