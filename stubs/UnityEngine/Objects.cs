// Stand-in for Unity's objects and components: GameObject, Component, MonoBehaviour and the
// components that the scripts use. Objects have no parents, so local is world.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {

	/// <summary>
	/// Imitates Unity's objects over one list, Engine.objects, which every new GameObject joins and
	/// which Find and FindWithTag search; GetComponent returns the first component of the type, in
	/// the order they were added.
	/// </summary>
	public class Object {
		public virtual string name { get; set; }

		/// <summary>
		/// Only a null reference converts to false here, while Unity also gives false for a
		/// destroyed object.
		/// </summary>
		public static implicit operator bool (Object o) { return o != null; }
	}

	public sealed class GameObject : Object {
		public string tag = "Untagged";
		public bool activeSelf = true;
		public Transform transform;
		internal List<Component> components = new List<Component>();

		/// <summary>Like Unity, a new object belongs to the scene that is loaded.</summary>
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public void SetActive (bool value) { activeSelf = value; }

		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T> () where T : Component {
			foreach (Component c in components)
				if (c is T) return (T)c;
			return null;
		}

		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public void SendMessage (string methodName) {
			if (!Engine.Send(this, methodName, null))
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>
		/// Sends only to this object, unlike Unity, which also sends to each parent.
		/// </summary>
		public void SendMessageUpwards (string methodName) { SendMessage(methodName); }

		public static GameObject Find (string name) {
			return Engine.objects.Find(o => o.activeSelf && o.name == name);
		}

		public static GameObject FindWithTag (string tag) {
			return Engine.objects.Find(o => o.activeSelf && o.tag == tag);
		}
	}

	public class Component : Object {
		public GameObject gameObject;
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } }
		public Transform transform { get { return gameObject.transform; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T> () where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage (string methodName) { gameObject.SendMessage(methodName); }
	}

	public class Behaviour : Component {
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour {
		internal bool awoken, started;

		public void StartCoroutine (IEnumerator routine) { Engine.StartCoroutine(this, routine); }

		public void StartCoroutine (string methodName) { StartCoroutine(methodName, null); }

		public void StartCoroutine (string methodName, object value) {
			StartCoroutine((IEnumerator)Engine.Method(GetType(), methodName, value == null ? 0 : 1)
				.Invoke(this, value == null ? null : new[] { value }));
		}

		public static void print (object message) { Debug.Log(message); }
	}

	public class WaitForSeconds {
		internal float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation;

		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public void Rotate (float x, float y, float z) { eulerAngles += new Vector3(x, y, z); }

		public void LookAt (Transform target) {
			Vector3 d = target.position - position;
			float flat = (float)System.Math.Sqrt(d.x * d.x + d.z * d.z);
			rotation = Quaternion.Euler(-Mathf.Atan2(d.y, flat), Mathf.Atan2(d.x, d.z), 0);
		}
	}

	public class Camera : Behaviour {
		public static Camera main {
			get { GameObject o = GameObject.FindWithTag("MainCamera"); return o ? o.GetComponent<Camera>() : null; }
		}

		/// <summary>A ray straight along +z through the screen point.</summary>
		public Ray ScreenPointToRay (Vector3 position) {
			return new Ray(new Vector3(position.x, position.y, 0), Vector3.forward);
		}
	}

	public class Collider : Behaviour {
		public bool isTrigger;
	}

	/// <summary>An axis-aligned box: position + center, size times localScale; rotation ignored.</summary>
	public class BoxCollider : Collider {
		public Vector3 center;
		public Vector3 size = Vector3.one;

		internal Vector3 Min { get { return transform.position + center - Scale(0.5f); } }
		internal Vector3 Max { get { return transform.position + center + Scale(0.5f); } }

		Vector3 Scale (float f) {
			Vector3 s = transform.localScale;
			return new Vector3(size.x * s.x * f, size.y * s.y * f, size.z * s.z * f);
		}
	}

	public enum RigidbodyConstraints { None }

	public class Rigidbody : Component {
		public bool isKinematic;
		public RigidbodyConstraints constraints;
	}

	public class Collision {
		public Collider collider;
	}

	public class Renderer : Behaviour { }
	public class MeshRenderer : Renderer { }

	public class SpriteRenderer : Renderer {
		public Color color = Color.white;
		public Sprite sprite;
	}

	public class Material : Object {
		public Texture mainTexture;
	}

	public class Texture : Object { }
	public class Sprite : Object { }
	public class AudioClip : Object { }
	public class AudioListener : Behaviour { }

	public class TextMesh : Component {
		public string text = "";
	}

	/// <summary>No sound device here: nothing plays.</summary>
	public class AudioSource : Behaviour {
		public void PlayOneShot (AudioClip clip) { }
	}

	public class AnimationState {
		public float length;
	}

	/// <summary>Play marks the clip playing; each clip's length is the one the scene gave it.</summary>
	public class Animation : Behaviour {
		public bool isPlaying;
		Dictionary<string, AnimationState> clips = new Dictionary<string, AnimationState>();

		/// <summary>
		/// The clip name is ignored, and isPlaying stays true once set, unlike Unity, where Play
		/// starts the named clip and isPlaying turns false when it ends.
		/// </summary>
		public void Play (string animation) { isPlaying = true; }

		public AnimationState this[string name] {
			get {
				if (!clips.ContainsKey(name)) clips[name] = new AnimationState();
				return clips[name];
			}
		}
	}

	public class RangeAttribute : System.Attribute {
		/// <summary>
		/// The bounds are dropped here, while Unity keeps them in min and max.
		/// </summary>
		public RangeAttribute (float min, float max) { }
	}
}
