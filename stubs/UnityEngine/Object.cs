// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform, RectTransform): the members the game's scripts use, behaving as Unity does.
// Host (Host.cs) plays the engine's loop around them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		string objectName = string.Empty;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		// A destroyed object tests false and compares equal to null, as in Unity.
		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public static bool operator ==(Object a, Object b) { return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object other) { return ReferenceEquals(this, other) || (other == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }

		public static Object Instantiate(Object original)
		{
			return Host.Copy(Check(original), null, null);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Host.Copy(Check(original), position, rotation);
		}

		static GameObject Check(Object original)
		{
			if (!original)
				throw new ArgumentException("The Object you want to instantiate is null.");
			// Only a GameObject can be copied here: a component gives an InvalidCastException.
			// Unity's Instantiate clones the component's whole object and returns the copy of the
			// component.
			return (GameObject)original;
		}

		public static void Destroy(Object obj)
		{
			if (obj)
				Host.destroys.Add(obj);
		}

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? ((Component)target).gameObject;
			while (go.transform.parent != null)
				go = go.transform.parent.gameObject;
			go.dontDestroy = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			// Only components are searched, so FindObjectsOfType<GameObject> returns an empty
			// array here, unlike Unity, which returns the active objects.
			foreach (GameObject go in Host.All())
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (c is T)
							found.Add((T)(Object)c);
			return found.ToArray();
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			T[] found = FindObjectsOfType<T>();
			return found.Length > 0 ? found[0] : null;
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool inScene, dontDestroy;
		internal bool active = true;
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, new Transform(), !Host.buildingAsset)
		{
			if (inScene)
				Host.roots.Add(this);
		}

		internal GameObject(string name, Transform transform, bool inScene)
		{
			this.name = name;
			this.inScene = inScene;
			Attach(transform);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		internal void Attach(Component c)
		{
			c.go = this;
			components.Add(c);
		}

		public void SetActive(bool value)
		{
			// No OnEnable or OnDisable is sent when the object is switched on or off, unlike
			// Unity, which sends both.
			active = value;
			if (value && inScene && !Host.loading)
				Host.AwakeTree(this);
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T)
					return (T)(object)c;
			return default(T);
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			if (c is Transform)
			{
				// A RectTransform takes the place of the plain Transform, pose and children kept.
				Transform old = transform, t = (Transform)(object)c;
				t.go = this;
				t.localPosition = old.localPosition;
				t.localRotation = old.localRotation;
				t.localScale = old.localScale;
				t.parent_ = old.parent_;
				if (old.parent_ != null)
					old.parent_.children[old.parent_.children.IndexOf(old)] = t;
				foreach (Transform child in old.children)
				{
					child.parent_ = t;
					t.children.Add(child);
				}
				components[0] = t;
				return c;
			}
			Attach(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && inScene && !Host.loading && activeInHierarchy)
				Host.Awake(mb);
			return c;
		}

		/// <summary>Calls the named method, public or private, on every script of this object.</summary>
		public void SendMessage(string methodName, object value = null)
		{
			foreach (Component c in components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null)
					continue;
				MethodInfo m = Host.Method(mb.GetType(), methodName, 1) ?? Host.Method(mb.GetType(), methodName, 0);
				// A message that no script on the object answers is skipped silently here; Unity's
				// SendMessage by default logs an error that it has no receiver.
				if (m == null)
					continue;
				object[] args = new object[0];
				if (m.GetParameters().Length == 1)
				{
					Type p = m.GetParameters()[0].ParameterType;
					args = new object[] { value == null || p.IsInstanceOfType(value) ? value : Convert.ChangeType(value, p, System.Globalization.CultureInfo.InvariantCulture) };
				}
				Host.Invoke(mb, m, args);
			}
		}

		public static GameObject Find(string name)
		{
			int slash = name.IndexOf('/');
			if (slash < 0)
			{
				foreach (GameObject go in Host.All())
					if (go.name == name && go.activeInHierarchy)
						return go;
				return null;
			}
			// "A/B/C": an active root object A, then the rest below it, inactive children included.
			foreach (GameObject root in Host.roots.ToArray())
			{
				if (root.name != name.Substring(0, slash) || !root.activeSelf)
					continue;
				Transform found = root.transform.Find(name.Substring(slash + 1));
				if (found != null)
					return found.gameObject;
			}
			return null;
		}

		public static GameObject FindWithTag(string tag)
		{
			// A tag that is not defined gives null in this stub, unlike Unity, which throws a
			// UnityException.
			GameObject[] all = FindGameObjectsWithTag(tag);
			return all.Length > 0 ? all[0] : null;
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return FindWithTag(tag);
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Host.All())
				if (go.tag == tag && go.activeInHierarchy)
					found.Add(go);
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		[NonSerialized] internal GameObject go;

		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }

		public T GetComponent<T>()
		{
			return go.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public sealed class Coroutine
	{
	}

	public class MonoBehaviour : Behaviour
	{
		[NonSerialized] internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Host.Method(GetType(), methodName, 0).Invoke(this, null));
		}

		public void StopAllCoroutines()
		{
			Host.StopCoroutines(this);
		}
	}

	public class Transform : Component, IEnumerable
	{
		[NonSerialized] internal Transform parent_;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		Quaternion local = Quaternion.identity;

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = Vector3.one;
		public Quaternion localRotation
		{
			get { return local; }
			// The all-zero default quaternion is taken as no rotation.
			set { local = value.x == 0 && value.y == 0 && value.z == 0 && value.w == 0 ? Quaternion.identity : value; }
		}

		public Transform parent { get { return parent_; } set { SetParent(value); } }
		public int childCount { get { return children.Count; } }
		public Vector3 lossyScale { get { return parent_ == null ? localScale : Vector3.Scale(parent_.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parent_ == null ? localPosition : parent_.TransformPoint(localPosition); }
			set { localPosition = parent_ == null ? value : parent_.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parent_ == null ? localRotation : parent_.rotation * localRotation; }
			set { localRotation = parent_ == null ? value : Quaternion.Inverse(parent_.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value); }
		}

		internal Vector3 TransformPoint(Vector3 p)
		{
			Vector3 inParent = localPosition + localRotation * Vector3.Scale(localScale, p);
			return parent_ == null ? inParent : parent_.TransformPoint(inParent);
		}

		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 inParent = parent_ == null ? p : parent_.InverseTransformPoint(p);
			Vector3 v = Quaternion.Inverse(localRotation) * (inParent - localPosition);
			return new Vector3(v.x / localScale.x, v.y / localScale.y, v.z / localScale.z);
		}

		public void SetParent(Transform newParent)
		{
			Vector3 pos = position;
			Quaternion rot = rotation;
			if (parent_ != null)
				parent_.children.Remove(this);
			else
				Host.roots.Remove(gameObject);
			parent_ = newParent;
			if (newParent != null)
				newParent.children.Add(this);
			else if (gameObject.inScene)
				Host.roots.Add(gameObject);
			// World position and rotation are kept, but localScale is left as it is, so the world
			// scale changes under a scaled parent. Unity's SetParent also adjusts localScale to
			// keep the world scale.
			position = pos;
			rotation = rot;
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				t = t.children.Find(c => c.name == part);
				if (t == null)
					return null;
			}
			return t;
		}

		public Transform FindChild(string path)
		{
			return Find(path);
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}

		public void Translate(Vector3 translation)
		{
			position = position + rotation * translation;
		}

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 forward = worldPosition - position;
			if (forward.sqrMagnitude > 0)
				rotation = Quaternion.LookRotation(forward);
		}

		public IEnumerator GetEnumerator()
		{
			return children.ToArray().GetEnumerator();
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta = new Vector2(100, 100);

		public Rect rect { get { return new Rect(-sizeDelta.x / 2, -sizeDelta.y / 2, sizeDelta.x, sizeDelta.y); } }
	}
}
