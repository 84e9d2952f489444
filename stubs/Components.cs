// Stand-in for Unity's built-in components and assets (UnityEngine, UnityEngine.UI): they hold the
// state that the scripts set and the host reads. Nothing is drawn, heard or simulated: a Rigidbody
// keeps its velocity, an Animation only knows which clip plays, an AudioSource only that it plays.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class HideInInspector : Attribute { }

	public class Transform : Component {
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Transform parent {
			get { return parentTransform; }
			set {
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
			}
		}

		public Transform GetChild(int index) { return children[index]; }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		/// <summary>Turns about the vertical axis to face the target.</summary>
		public void LookAt(Transform target) {
			Vector3 d = target.position - position;
			// Unity's LookAt also tilts to face a target above or below, but here only the turn
			// about the vertical axis is set.
			rotation = Quaternion.AngleAxis(MathF.Atan2(d.x, d.z) * 180f / MathF.PI, Vector3.up);
		}

		public Vector3 InverseTransformDirection(Vector3 direction) { return Quaternion.Inverse(rotation) * direction; }

		public Vector3 InverseTransformPoint(Vector3 point) {
			Vector3 p = Quaternion.Inverse(rotation) * (point - position);
			return new Vector3(p.x / localScale.x, p.y / localScale.y, p.z / localScale.z);
		}
	}

	public class Camera : Behaviour {
		public static Camera main { get { return GameObject.FindGameObjectsWithTag("MainCamera").Select(go => go.GetComponent<Camera>()).FirstOrDefault(c => c); } }
	}

	public class Sprite : Object { }
	public class Texture : Object { }
	public class Texture2D : Texture { }
	public class TextAsset : Object { public string text; }
	public class AudioClip : Object { }

	public class Shader : Object {
		/// <summary>
		/// Unity gives null for a shader name it does not know, while this stub always returns a
		/// new Shader.
		/// </summary>
		public static Shader Find(string name) { return new Shader { name = name }; }
	}

	public class Material : Object {
		public Shader shader;
		readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
		readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
		readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public Material(string name) { this.name = name; }

		public void SetColor(string property, Color color) { colors[property] = color; }
		public Color GetColor(string property) { return colors.GetValueOrDefault(property); }
		public void SetTexture(string property, Texture texture) { textures[property] = texture; }
		public Texture GetTexture(string property) { return textures.GetValueOrDefault(property); }
		public void SetFloat(string property, float value) { floats[property] = value; }
	}

	public class Renderer : Component {
		public Material[] materials = new Material[1];
		public Material material { get { return materials[0]; } set { materials[0] = value; } }
	}

	public class SkinnedMeshRenderer : Renderer { }
	public class MeshFilter : Component { }
	public class SpriteRenderer : Component { public Sprite sprite; }

	public class Collider : Component { public bool isTrigger; }

	public class BoxCollider : Collider {
		public Vector3 size = Vector3.one;
		/// <summary>
		/// Unity's bounds follow the collider's center, scale and rotation, but here they come only
		/// from position and size.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, size); } }
	}

	public class Collision {
		public GameObject gameObject;
		public Rigidbody rigidbody;
	}

	public enum ForceMode { Impulse }

	public class Rigidbody : Component {
		public Vector3 velocity, angularVelocity;
		public bool isKinematic;

		public void Sleep() { velocity = angularVelocity = Vector3.zero; }
		/// <summary>An impulse on a body of mass 1 adds to its velocity.</summary>
		public void AddForce(Vector3 force, ForceMode mode) { velocity += force; }
		public void AddTorque(Vector3 torque) { angularVelocity += torque; }
	}

	public class Animation : Behaviour {
		string clip;
		float startTime;

		public bool Play(string animation) {
			clip = animation;
			startTime = Time.time;
			return true;
		}

		/// <summary>Every clip lasts one second of scaled time.</summary>
		public bool IsPlaying(string animation) { return clip == animation && Time.time - startTime < 1f; }
	}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		public bool loop;
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}

	public static class AudioListener {
		public static float volume = 1f;
	}

	public class ParticleSystem : Component {
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
	}
}

namespace UnityEngine.UI {
	public class Text : Behaviour { public string text = ""; }
	public class Image : Behaviour { public Sprite sprite; }
	public class Button : Behaviour { public bool interactable = true; }

	public class InputField : Behaviour {
		public string text = "";
		public bool interactable = true;
	}
}
