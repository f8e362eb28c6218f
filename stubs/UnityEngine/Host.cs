// Stand-in only, no Unity type: the engine's loop that a phone's player would run. The example and the
// tests drive it: scene builders and resources by name, Frame(dt) and Reset().
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Scene builders by name, run by Application.LoadLevel.</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>Resources by path, built once on first Resources.Load and never in the scene.</summary>
		public static readonly Dictionary<string, Func<Object>> Assets = new Dictionary<string, Func<Object>>();
		public static readonly Dictionary<string, int> Layers = new Dictionary<string, int> { { "Default", 0 } };
		/// <summary>What the scripts threw; the engine logs it and goes on.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static bool QuitRequested { get; internal set; }
		/// <summary>The scene's root objects, active or not.</summary>
		public static IEnumerable<GameObject> Roots { get { return roots.ToArray(); } }
		/// <summary>An object's components, in order.</summary>
		public static IEnumerable<Component> Components(GameObject go) { return go.components.ToArray(); }
		/// <summary>The saved PlayerPrefs, by key.</summary>
		public static IEnumerable<KeyValuePair<string, object>> Prefs { get { return PlayerPrefs.values.ToArray(); } }

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<Object> destroys = new List<Object>();
		internal static bool loading, buildingAsset;
		static bool inFrame;
		static int frameCount;
		static string pendingLevel;
		static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<KeyValuePair<AsyncOperation, string>> asyncLoads = new List<KeyValuePair<AsyncOperation, string>>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		class Routine
		{
			public MonoBehaviour owner;
			public IEnumerator body;
			public float wait;
			public AsyncOperation operation;
			public int frame;
		}

		/// <summary>One frame of dt seconds, in Unity's order; physics, if given, sends the frame's contacts
		/// after FixedUpdate, as the physics step does.</summary>
		public static void Frame(float dt, Action physics = null)
		{
			frameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			inFrame = true;
			try
			{
				// OnGUI is never called in this loop, unlike Unity, which calls it on enabled
				// scripts.
				List<MonoBehaviour> scripts = All().Where(go => go.activeInHierarchy).SelectMany(go => go.components.OfType<MonoBehaviour>()).ToList();
				foreach (MonoBehaviour s in scripts)
					if (Live(s) && !s.started)
					{
						s.started = true;
						Call(s, "Start");
					}
				// FixedUpdate runs exactly once per Frame call here, whatever dt is. Unity runs it
				// zero or more times per frame, at its fixed timestep.
				foreach (string step in new[] { "FixedUpdate", "Update" })
				{
					foreach (MonoBehaviour s in scripts)
						if (Live(s) && s.started)
							Call(s, step);
					if (step == "FixedUpdate" && physics != null)
						physics();
				}
				StepRoutines();
				foreach (MonoBehaviour s in scripts)
					if (Live(s) && s.started)
						Call(s, "LateUpdate");
				foreach (Camera cam in Object.FindObjectsOfType<Camera>())
					if (cam.enabled)
						foreach (string step in new[] { "OnPreRender", "OnPostRender" })
							foreach (MonoBehaviour s in cam.gameObject.components.OfType<MonoBehaviour>().ToArray())
								if (Live(s))
									Call(s, step);
			}
			finally
			{
				inFrame = false;
			}
			// Destroyed objects go only after the whole frame, LateUpdate and the render callbacks
			// included. Unity removes them after the Update loop but before rendering.
			FlushDestroys();
			foreach (KeyValuePair<AsyncOperation, string> load in asyncLoads.ToArray())
			{
				// An async load takes two Frame calls here: progress jumps to 0.9, then to 1 when
				// the scene is built. Unity's progress grows over as many frames as the load
				// needs.
				if (load.Key.progress < 0.9f)
				{
					load.Key.progress = 0.9f;
					continue;
				}
				asyncLoads.Remove(load);
				LoadNow(load.Value);
				load.Key.progress = 1;
				load.Key.isDone = true;
			}
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				LoadNow(level);
			}
		}

		/// <summary>Empties the scene, prefs, time and input; builders and resources stay registered.</summary>
		public static void Reset()
		{
			foreach (GameObject root in roots.ToArray())
				Mark(root);
			roots.Clear();
			destroys.Clear();
			routines.Clear();
			asyncLoads.Clear();
			loaded.Clear();
			Errors.Clear();
			pendingLevel = null;
			QuitRequested = false;
			frameCount = 0;
			PlayerPrefs.values.Clear();
			Time.timeScale = 1;
			Time.deltaTime = 0;
			Time.time = 0;
			Input.touches = new Touch[0];
			Input.acceleration = Vector3.zero;
			Input.keys.Clear();
			Input.mouse = Vector2.zero;
			Input.mouseHeld = false;
			Application.loadedLevelName = string.Empty;
			AudioListener.volume = 1;
		}

		internal static void LoadLevel(string name)
		{
			if (inFrame)
				pendingLevel = name;
			else
				LoadNow(name);
		}

		internal static AsyncOperation LoadLevelAsync(string name)
		{
			AsyncOperation op = new AsyncOperation();
			asyncLoads.Add(new KeyValuePair<AsyncOperation, string>(op, name));
			return op;
		}

		static void LoadNow(string name)
		{
			List<GameObject> gone = roots.Where(r => !r.dontDestroy).ToList();
			foreach (GameObject root in gone)
				CallOnDestroy(root);
			foreach (GameObject root in gone)
			{
				Mark(root);
				roots.Remove(root);
			}
			Application.loadedLevelName = name;
			Action build;
			loading = true;
			try
			{
				if (Scenes.TryGetValue(name, out build))
					build();
			}
			finally
			{
				loading = false;
			}
			foreach (GameObject root in roots.ToArray())
				AwakeTree(root);
			FlushDestroys();
		}

		internal static Object Load(string path)
		{
			Object asset;
			Func<Object> build;
			if (loaded.TryGetValue(path, out asset) || !Assets.TryGetValue(path, out build))
				return asset;
			bool was = buildingAsset;
			buildingAsset = true;
			try
			{
				asset = build();
			}
			finally
			{
				buildingAsset = was;
			}
			loaded[path] = asset;
			return asset;
		}

		/// <summary>Every object of the scene, depth first, active or not.</summary>
		internal static IEnumerable<GameObject> All()
		{
			Stack<Transform> stack = new Stack<Transform>(roots.ToArray().Reverse().Select(r => r.transform));
			while (stack.Count > 0)
			{
				Transform t = stack.Pop();
				yield return t.gameObject;
				for (int i = t.children.Count - 1; i >= 0; i--)
					stack.Push(t.children[i]);
			}
		}

		internal static GameObject Copy(GameObject original, Vector3? position, Quaternion? rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject clone = Clone(original, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			clone.name = original.name + "(Clone)";
			clone.transform.localPosition = position ?? original.transform.position;
			clone.transform.localRotation = rotation ?? original.transform.rotation;
			roots.Add(clone);
			if (!loading)
				AwakeTree(clone);
			return clone;
		}

		static GameObject Clone(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, (Transform)Activator.CreateInstance(source.transform.GetType()), true);
			go.tag = source.tag;
			go.layer = source.layer;
			go.active = source.active;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components.Skip(1))
			{
				Component copy = (Component)Activator.CreateInstance(c.GetType());
				go.Attach(copy);
				map[c] = copy;
			}
			foreach (Transform child in source.transform.children)
			{
				Transform t = Clone(child.gameObject, map).transform;
				t.parent_ = go.transform;
				go.transform.children.Add(t);
			}
			return go;
		}

		// Serialized fields are copied; references into the copied tree point at the copies.
		static void CopyFields(Object source, Object target, Dictionary<Object, Object> map)
		{
			// Every instance field is copied here, private ones included, unless it is marked
			// NonSerialized, and lists and arrays stay shared by reference. Unity copies only
			// serialized fields (public or SerializeField) and gives the clone its own
			// collections.
			for (Type t = source.GetType(); t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsDefined(typeof(NonSerializedAttribute), false))
						continue;
					object value = f.GetValue(source);
					Object copy;
					if (value is Object && map.TryGetValue((Object)value, out copy))
						value = copy;
					f.SetValue(target, value);
				}
		}

		internal static void AwakeTree(GameObject go)
		{
			if (!go.activeInHierarchy)
				return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				Awake(mb);
			foreach (Transform child in go.transform.children.ToArray())
				AwakeTree(child.gameObject);
		}

		internal static void Awake(MonoBehaviour mb)
		{
			if (mb.awoken)
				return;
			mb.awoken = true;
			Call(mb, "Awake");
		}

		static bool Live(MonoBehaviour s)
		{
			return s && s.enabled && s.awoken && s.gameObject.activeInHierarchy;
		}

		internal static void FlushDestroys()
		{
			while (destroys.Count > 0)
			{
				Object[] batch = destroys.ToArray();
				destroys.Clear();
				foreach (Object o in batch)
				{
					if (o.destroyed)
						continue;
					GameObject go = o as GameObject;
					Component c = o as Component;
					if (go != null)
					{
						CallOnDestroy(go);
						Mark(go);
						if (go.transform.parent_ != null)
							go.transform.parent_.children.Remove(go.transform);
						roots.Remove(go);
					}
					else if (c != null)
					{
						if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
							Call((MonoBehaviour)c, "OnDestroy");
						c.destroyed = true;
						c.go.components.Remove(c);
					}
					else
						o.destroyed = true;
				}
			}
		}

		static void CallOnDestroy(GameObject go)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour>().ToArray())
				if (mb.awoken)
					Call(mb, "OnDestroy");
			foreach (Transform child in go.transform.children.ToArray())
				CallOnDestroy(child.gameObject);
		}

		static void Mark(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				c.destroyed = true;
			foreach (Transform child in go.transform.children)
				Mark(child.gameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			Routine r = new Routine { owner = owner, body = body, frame = frameCount };
			if (Advance(r))
				routines.Add(r);
			// The returned Coroutine is not tied to the routine, so a routine that yields it waits
			// one frame only. Unity waits until the started coroutine ends.
			return new Coroutine();
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			routines.RemoveAll(r => r.owner == owner);
		}

		static bool Advance(Routine r)
		{
			try
			{
				if (!r.body.MoveNext())
					return false;
			}
			catch (Exception e)
			{
				Report(e);
				return false;
			}
			WaitForSeconds wait = r.body.Current as WaitForSeconds;
			r.wait = wait != null ? wait.seconds : -1;
			r.operation = r.body.Current as AsyncOperation;
			return true;
		}

		// WaitForSeconds counts scaled time; an AsyncOperation waits until done; anything else one frame.
		static void StepRoutines()
		{
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.activeInHierarchy)
				{
					routines.Remove(r);
					continue;
				}
				if (r.frame == frameCount)
					continue;
				if (r.operation != null && !r.operation.isDone)
					continue;
				if (r.wait >= 0)
				{
					r.wait -= Time.deltaTime;
					if (r.wait > 0.0001f)
						continue;
				}
				r.frame = frameCount;
				if (!Advance(r))
					routines.Remove(r);
			}
		}

		internal static MethodInfo Method(Type type, string name, int parameters)
		{
			string key = type.FullName + "." + name + "/" + parameters;
			MethodInfo m;
			if (methods.TryGetValue(key, out m))
				return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length == parameters);
			methods[key] = m;
			return m;
		}

		static void Call(MonoBehaviour mb, string name)
		{
			MethodInfo m = Method(mb.GetType(), name, 0);
			if (m != null)
				Invoke(mb, m, null);
		}

		internal static void Invoke(MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try
			{
				object result = m.Invoke(mb, args);
				// A Start that is a coroutine runs as one.
				if (result is IEnumerator)
					StartCoroutine(mb, (IEnumerator)result);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		static void Report(Exception e)
		{
			string at = (e.StackTrace ?? string.Empty).Split('\n').FirstOrDefault(l => !l.Contains(" UnityEngine.")) ?? string.Empty;
			Errors.Add(e.GetType().Name + ": " + e.Message + " " + at.Trim());
		}
	}
}
