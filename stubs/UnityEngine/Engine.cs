// Stand-in for Unity's engine: the player loop (Awake, Start, Update, Invoke, coroutines, 2D triggers,
// the render pass, destruction at the end of the frame, scene loads) and Instantiate's cloning.
// Engine is the player's side of it: the start registers its scenes here and runs the frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Delayed { internal MonoBehaviour owner; internal string method; internal float due; internal int frame; internal IEnumerator routine; }

		/// <summary>The scene builders by build index, as the start registers them.</summary>
		public static readonly Dictionary<int, Action> Scenes = new Dictionary<int, Action>();
		/// <summary>Exceptions thrown by scripts; Unity logs them and goes on with the frame.</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool Quit;
		public static float time;
		static int frame;
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyObjects = new List<GameObject>();
		internal static readonly List<Component> destroyComponents = new List<Component>();
		internal static readonly List<Delayed> invokes = new List<Delayed>(), coroutines = new List<Delayed>();
		internal static bool loading;
		internal static int sceneToLoad = -1;
		static HashSet<(Collider2D, Collider2D)> touching = new HashSet<(Collider2D, Collider2D)>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Scene objects, in creation order.</summary>
		internal static List<GameObject> Live() { return objects.Where(o => o.inScene).ToList(); }
		public static GameObject[] Roots() { return Live().Where(o => o.transform.parent == null).ToArray(); }

		/// <summary>Marks an object the start built as an asset (a prefab): outside the scene, it gets no messages.</summary>
		public static GameObject Asset(GameObject go) { go.asset = true; return go; }

		/// <summary>Forgets every object, call and setting, as a fresh start of the player would.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null).ToList()) Remove(go);
			destroyObjects.Clear(); destroyComponents.Clear(); touching.Clear(); Errors.Clear();
			Quit = false; time = 0; frame = 0; sceneToLoad = -1;
			Input.Clear();
		}

		public static void LoadNow(int index)
		{
			foreach (GameObject go in objects.Where(o => o.transform.parent == null && !o.keep).ToList())
				Remove(go);
			loading = true;
			try { Scenes[index](); } finally { loading = false; }
			foreach (GameObject go in Live()) AwakeTree(go);
		}

		/// <summary>One frame of the player loop.</summary>
		public static void Frame()
		{
			// Every frame lasts exactly 1/60 s here, unlike Unity, where deltaTime is the measured
			// time of the last frame.
			Time.deltaTime = FrameTime;
			frame++;
			time += FrameTime;
			Physics();
			List<MonoBehaviour> pending;
			while ((pending = Behaviours().Where(b => b.enabled && !b.started).ToList()).Count > 0)
				foreach (MonoBehaviour b in pending)
					if (b.enabled && b.gameObject.activeInHierarchy)
					{
						b.started = true;
						Call(b, "Start");
					}
			foreach (MonoBehaviour b in Behaviours())
				if (b.enabled && b.started && !b.destroyed && b.gameObject.activeInHierarchy) Call(b, "Update");
			foreach (Delayed d in invokes.Where(d => d.due <= time + 1e-4f).ToList())
			{
				invokes.Remove(d);
				Call(d.owner, d.method);
			}
			foreach (Delayed d in coroutines.ToList())
				if (!d.owner.gameObject.activeInHierarchy || d.owner.destroyed) coroutines.Remove(d);
				else if (d.frame < frame && d.due <= time + 1e-4f && !Step(d)) coroutines.Remove(d);
			Render();
			foreach (Component c in destroyComponents.ToList()) { c.destroyed = true; c.gameObject.components.Remove(c); }
			foreach (GameObject go in destroyObjects.ToList()) Remove(go);
			destroyComponents.Clear();
			destroyObjects.Clear();
			Input.EndFrame();
			if (sceneToLoad >= 0) { int i = sceneToLoad; sceneToLoad = -1; LoadNow(i); }
		}

		static List<MonoBehaviour> Behaviours()
		{
			return Live().Where(o => o.activeInHierarchy).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
		}

		static void Remove(GameObject go)
		{
			foreach (Transform child in go.transform) Remove(child.gameObject);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			objects.Remove(go);
			invokes.RemoveAll(d => ReferenceEquals(d.owner.gameObject, go));
			coroutines.RemoveAll(d => ReferenceEquals(d.owner.gameObject, go));
		}

		internal static bool Step(Delayed d)
		{
			bool more = false;
			Guard(() => more = d.routine.MoveNext());
			d.frame = frame;
			d.due = more && d.routine.Current is WaitForSeconds w ? time + w.seconds : time;
			return more;
		}

		// ---- messages ----

		internal static void AwakeTree(GameObject go)
		{
			if (loading || !go.inScene || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToList()) Awake(c);
			foreach (Transform child in go.transform) AwakeTree(child.gameObject);
		}
		internal static void Awake(Component c)
		{
			if (c is MonoBehaviour b && !b.awoken) { b.awoken = true; Call(b, "Awake"); }
		}

		/// <summary>Calls a message method by name, the most derived declaration first, private ones too.</summary>
		internal static bool Call(MonoBehaviour target, string name, object arg = null)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return false;
			Guard(() => m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }));
			return true;
		}
		internal static MethodInfo Method(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; found == null && t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
			return methods[(type, name)] = found;
		}
		static void Log(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e);
		}
		internal static void Guard(Action action)
		{
			try { action(); }
			catch (TargetInvocationException e) { Log(e.InnerException); }
			catch (Exception e) { Log(e); }
		}

		// ---- physics and rendering ----

		static void Physics()
		{
			List<GameObject> active = Live().Where(o => o.activeInHierarchy).ToList();
			foreach (GameObject go in active)
				foreach (Rigidbody2D body in go.GetComponents<Rigidbody2D>())
					go.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			var colliders = active.SelectMany(o => o.GetComponents<Collider2D>()).Where(c => c.enabled).ToList();
			var bodies = colliders.Select(c => c.gameObject.GetComponentInParent<Rigidbody2D>()).ToList();
			var now = new HashSet<(Collider2D, Collider2D)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider2D a = colliders[i], b = colliders[j];
					if ((bodies[i] == null && bodies[j] == null) || bodies[i] == bodies[j] || !a.Overlaps(b)) continue;
					now.Add((a, b));
					// Every overlapping pair gets trigger messages whether or not it is a trigger,
					// and nothing is sent when a pair separates. Unity sends collision messages
					// for non-trigger pairs and OnTriggerExit2D on separation.
					string message = touching.Contains((a, b)) ? "OnTriggerStay2D" : "OnTriggerEnter2D";
					foreach (MonoBehaviour m in a.gameObject.GetComponents<MonoBehaviour>()) Call(m, message, b);
					foreach (MonoBehaviour m in b.gameObject.GetComponents<MonoBehaviour>()) Call(m, message, a);
				}
			touching = now;
		}

		static void Render()
		{
			Camera.current = Camera.main;
			if (Camera.current == null) return;
			Vector3 eye = Camera.current.transform.position;
			foreach (GameObject go in Live().Where(o => o.activeInHierarchy && o.GetComponent<SpriteRenderer>() != null))
			{
				Vector3 p = go.transform.position;
				// A sprite counts as seen within half the screen's pixel size of the camera's
				// position, unlike Unity, which tests renderer bounds against the camera's view.
				if (Mathf.Abs(p.x - eye.x) <= Screen.width / 2 && Mathf.Abs(p.y - eye.y) <= Screen.height / 2)
					foreach (MonoBehaviour m in go.GetComponents<MonoBehaviour>()) Call(m, "OnWillRenderObject");
			}
			Camera.current = null;
		}

		// ---- Instantiate ----

		internal static GameObject Source(Object o) { return o as GameObject ?? ((Component)o).gameObject; }

		internal static T Clone<T>(T original, Transform parent, Vector3 position, Quaternion rotation) where T : Object
		{
			GameObject source = Source(original);
			bool wasLoading = loading;
			loading = true;
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(source, map);
			copy.name = source.name + "(Clone)";
			if (parent == null) { copy.transform.localPosition = position; copy.transform.localRotation = rotation; }
			else copy.transform.SetParent(parent, false);
			foreach (var pair in map)
				if (pair.Key is Component c && !(c is Transform)) CopyFields(c, pair.Value, map, typeof(Component));
			loading = wasLoading;
			AwakeTree(copy);
			return (T)map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name) { tag = source.tag, active = source.active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localRotation = source.transform.localRotation;
			copy.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
				if (!(c is Transform)) map[c] = copy.Attach(c.GetType());
			foreach (Transform child in source.transform)
			{
				GameObject childCopy = CloneTree(child.gameObject, map);
				childCopy.transform.SetParent(copy.transform, false);
			}
			return copy;
		}

		/// <summary>Copies the serialized fields (public or [SerializeField]) as Unity's serializer does.</summary>
		static void CopyFields(object from, object to, Dictionary<Object, Object> map, Type stop)
		{
			for (Type t = from.GetType(); t != stop && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly && Serializable(f.FieldType))
						f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
		}

		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
			Type element = Element(t);
			if (element != null) return Element(element) == null && Serializable(element);
			return t.IsClass && !t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && t.Assembly != typeof(object).Assembly;
		}
		static Type Element(Type t)
		{
			if (t.IsArray) return t.GetElementType();
			return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
		}

		static object CopyValue(object value, Type type, Dictionary<Object, Object> map)
		{
			if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
			if (value == null || type.IsValueType || type == typeof(string) || typeof(Object).IsAssignableFrom(type)) return value;
			Type element = Element(type);
			if (element != null)
			{
				var items = ((IEnumerable)value).Cast<object>().Select(v => CopyValue(v, element, map)).ToList();
				if (type.IsArray)
				{
					Array array = Array.CreateInstance(element, items.Count);
					for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
					return array;
				}
				var list = (IList)Activator.CreateInstance(type);
				foreach (object item in items) list.Add(item);
				return list;
			}
			object copy = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
				? Activator.CreateInstance(type, true)
				: System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(value, copy, map, typeof(object));
			return copy;
		}
	}

	public static class Time
	{
		public static float deltaTime;
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static void InitState(int seed) { random = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	/// <summary>The mouse as Unity reports a touch, and the keys; the start sets them a frame at a time.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static int touchFrame;
		static string key;

		/// <summary>A touch at that screen point: down in the next frame, up in the frame after.</summary>
		public static void Touch(float x, float y) { mousePosition = new Vector3(x, y); touchFrame = 1; }
		public static void Key(string name) { key = name; }
		internal static void EndFrame()
		{
			if (touchFrame > 0) touchFrame = touchFrame == 1 ? 2 : 0;
			key = null;
		}
		internal static void Clear() { touchFrame = 0; key = null; }

		public static bool GetMouseButtonDown(int button) { return touchFrame == 1; }
		/// <summary>
		/// True only in the touch's first frame for any button argument, unlike Unity, where it
		/// stays true while that button is held.
		/// </summary>
		public static bool GetMouseButton(int button) { return touchFrame == 1; }
		public static bool GetMouseButtonUp(int button) { return touchFrame == 2; }
		public static bool GetKey(string name) { return key == name; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.Error.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1136 by 640, unlike Unity, which reports the actual display size.
		/// </summary>
		public static int width { get { return 1136; } }
		public static int height { get { return 640; } }
	}

	public enum SystemLanguage { English, Japanese }

	public static class Application
	{
		public static SystemLanguage systemLanguage
		{
			// Every language other than Japanese reads as English here, unlike Unity, which
			// reports the device's language among many values.
			get { return System.Globalization.CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? SystemLanguage.Japanese : SystemLanguage.English; }
		}
		/// <summary>
		/// Only sets a flag here, whereas Unity closes the player.
		/// </summary>
		public static void Quit() { Engine.Quit = true; }
		/// <summary>
		/// Prints the link instead of opening it as Unity does.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[url] " + url); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		/// <summary>At the end of the frame every scene object but those kept on load goes and the scene is built.</summary>
		public static void LoadScene(int sceneBuildIndex) { Engine.sceneToLoad = sceneBuildIndex; }
	}
}
