// Plain stand-in for the engine's (Unity's) physics, rendering, particle, audio, saved-settings, UI and scene
// types that the scripts call. Nothing is drawn or heard: each keeps the state that the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct LayerMask
	{
		public int value;
		public static implicit operator int(LayerMask mask) { return mask.value; }
		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public struct RaycastHit
	{
		public float distance;
		public Collider collider;
	}

	/// <summary>A box of `size` round its transform's position, kept axis-aligned.</summary>
	public class Collider : Component
	{
		public bool isTrigger;
		/// <summary>
		/// Overlaps and raycasts treat the box as axis-aligned at the transform's position,
		/// ignoring rotation; Unity's BoxCollider turns with its transform.
		/// </summary>
		public Vector3 size = new Vector3(1, 1, 1);
		internal Vector3 min { get { return transform.position - size * 0.5f; } }
		internal Vector3 max { get { return transform.position + size * 0.5f; } }
		internal bool overlaps(Collider other)
		{
			for (int a = 0; a < 3; a++)
				if (min[a] > other.max[a] || other.min[a] > max[a]) return false;
			return true;
		}
	}

	public class Collision
	{
		public readonly Collider collider;
		public GameObject gameObject { get { return collider.gameObject; } }
		internal Collision(Collider collider) { this.collider = collider; }
	}

	public static class Physics
	{
		/// <summary>The nearest box on the layers of layerMask that the ray meets within maxDistance.</summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit { distance = float.MaxValue };
			Vector3 dir = direction * (1 / direction.magnitude);
			foreach (Collider c in Object.FindObjectsOfType<Collider>())
			{
				if (((1 << c.gameObject.layer) & layerMask) == 0) continue;
				// A ray that starts inside a box hits it at distance 0 here; Unity's Raycast does
				// not detect colliders that contain its origin.
				float near = 0, far = maxDistance;
				for (int a = 0; a < 3 && near <= far; a++)
				{
					if (Math.Abs(dir[a]) < 1e-6f)
					{
						if (origin[a] < c.min[a] || origin[a] > c.max[a]) near = float.MaxValue;
						continue;
					}
					float t1 = (c.min[a] - origin[a]) / dir[a], t2 = (c.max[a] - origin[a]) / dir[a];
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near < hitInfo.distance)
					hitInfo = new RaycastHit { distance = near, collider = c };
			}
			return hitInfo.collider != null;
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();
		public Vector4 GetVector(string name) { vectors.TryGetValue(name, out Vector4 v); return v; }
		public void SetVector(string name, Vector4 value) { vectors[name] = value; }
		public float GetFloat(string name) { floats.TryGetValue(name, out float f); return f; }
		public void SetFloat(string name, float value) { floats[name] = value; }
	}

	/// <summary>Global shader keywords.</summary>
	public static class Shader
	{
		static readonly HashSet<string> keywords = new HashSet<string>();
		public static void EnableKeyword(string keyword) { keywords.Add(keyword); }
		public static void DisableKeyword(string keyword) { keywords.Remove(keyword); }
		public static bool IsKeywordEnabled(string keyword) { return keywords.Contains(keyword); }
	}

	public class Renderer : Behaviour
	{
		public Material sharedMaterial;
	}

	public class MeshRenderer : Renderer { }

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// isPlaying stays true once set; Unity clears it when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }
	}

	/// <summary>Saved settings, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void DeleteAll() { values.Clear(); }
	}

	public class HideInInspector : Attribute { }
	public class ExecuteInEditMode : Attribute { }
	public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
	/// <summary>
	/// The type is ignored here; Unity adds the required component when the script is added.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = "";
	}

	public class Button : MonoBehaviour
	{
		public bool interactable = true;
	}
}

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Empty here; Unity's SceneManager loads and queries scenes.
	/// </summary>
	public static class SceneManager { }
}
