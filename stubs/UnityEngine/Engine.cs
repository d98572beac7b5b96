// The host side of the Unity engine stand-in, which Unity has no name for: scene builders by name
// (registration order is the build index), the frame loop with the scripts' lifecycle calls and
// coroutines, the event system's clicks, the pointer and touches that a player would give, and
// what the bike meets and how it turns, in place of the physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Every frame is a sixtieth of a second before timeScale.</summary>
		public const float frameTime = 1f / 60f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<string> scenes = new List<string>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<GameObject> doomed = new List<GameObject>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static int frame;
		static float time;
		static int pendingLoad = -1;
		static GameObject pressed;

		/// <summary>Adds a scene: the builder makes its objects under inactive roots, sets their fields, then activates them.</summary>
		public static void Register(string scene, Action build)
		{
			scenes.Add(scene);
			builders[scene] = build;
		}

		/// <summary>One frame: a queued load, clicks, Start, Update, coroutines, LateUpdate, then the destroys.</summary>
		public static void Step()
		{
			frame++;
			time += Time.deltaTime;
			if (pendingLoad >= 0)
				Load();
			PointerEvents();
			foreach (MonoBehaviour b in Live())
				if (!b.started && b.isActiveAndEnabled && !b.dead)
				{
					b.started = true;
					Send(b, "Start");
				}
			foreach (MonoBehaviour b in Live())
				if (b.started && b.isActiveAndEnabled && !b.dead)
					Send(b, "Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && frame >= c.resumeFrame && time >= c.resumeTime)
					Advance(c);
			coroutines.RemoveAll(c => c.done);
			foreach (MonoBehaviour b in Live())
				if (b.started && b.isActiveAndEnabled && !b.dead)
					Send(b, "LateUpdate");
			FlushDestroyed();
			Input.down = Input.up = false;
		}

		/// <summary>Steps frames for that many seconds of frame time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0; t < seconds - 0.0001f; t += frameTime)
				Step();
		}

		public static void Press(Vector3 position)
		{
			Input.mousePosition = position;
			Input.down = true;
			Step();
		}

		public static void Press(string objectName)
		{
			GameObject go = GameObject.Find(objectName);
			if (go == null)
				throw new ArgumentException("no active object named " + objectName);
			Press(go.transform.position);
		}

		/// <summary>Moves the pointer, still pressed, and steps a frame.</summary>
		public static void Hold(Vector3 position)
		{
			Input.mousePosition = position;
			Step();
		}

		public static void Release()
		{
			Input.up = true;
			Step();
		}

		public static void Click(string objectName)
		{
			Press(objectName);
			Release();
		}

		/// <summary>Plays the physics' part: the body meets the named active object, and the body's scripts get OnTriggerEnter2D with its collider.</summary>
		public static void Touch(GameObject body, string objectName)
		{
			GameObject go = GameObject.Find(objectName);
			Collider2D collider = go == null ? null : go.GetComponent<Collider2D>();
			if (collider == null)
				throw new ArgumentException("no active object named " + objectName + " with a collider");
			body.SendMessage("OnTriggerEnter2D", collider);
		}

		/// <summary>Plays the physics' part in a stunt: turns the body by that many degrees (negative: clockwise), 10 a frame.</summary>
		public static void Spin(GameObject body, float degrees)
		{
			for (float left = degrees; Math.Abs(left) > 0; )
			{
				float turn = Math.Clamp(left, -10f, 10f);
				body.transform.rotation = Quaternion.Euler(0, 0, body.transform.eulerAngles.z + turn);
				left -= turn;
				Step();
			}
		}

		/// <summary>The touches stay as set until set again.</summary>
		public static void SetTouches(params Touch[] touches)
		{
			Input.touches = touches;
		}

		/// <summary>Drops every object but those kept by DontDestroyOnLoad, any queued load and the input.</summary>
		public static void Reset()
		{
			pendingLoad = -1;
			pressed = null;
			DropScene();
			Input.touches = new Touch[0];
			Input.acceleration = Vector3.zero;
			Input.down = Input.up = false;
			Time.timeScale = 1f;
		}

		/// <summary>Destroys at once every object that DontDestroyOnLoad does not keep.</summary>
		static void DropScene()
		{
			foreach (GameObject go in roots.ToArray())
				if (!go.kept)
					doomed.Add(go);
			FlushDestroyed();
		}

		internal static void QueueLoad(int index, string name)
		{
			if (index < 0 || index >= scenes.Count)
				Console.WriteLine("Error: scene '" + name + "' couldn't be loaded because it is not in the build");
			else
				pendingLoad = index;
		}

		static void Load()
		{
			string scene = scenes[pendingLoad];
			Application.loadedLevel = pendingLoad;
			Application.loadedLevelName = scene;
			pendingLoad = -1;
			DropScene();
			builders[scene]();
			FlushDestroyed();
		}

		internal static List<GameObject> ActiveObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject root in roots.ToArray())
				Collect(root, list);
			return list;
		}

		static void Collect(GameObject go, List<GameObject> list)
		{
			if (!go.active || go.destroyed)
				return;
			list.Add(go);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, list);
		}

		static List<MonoBehaviour> Live()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in ActiveObjects())
				foreach (Component c in go.components)
					if (c is MonoBehaviour && ((MonoBehaviour)c).awoken)
						list.Add((MonoBehaviour)c);
			return list;
		}

		/// <summary>Awake for every script not yet awake on the object and its active children.</summary>
		internal static void Awaken(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m == null || m.awoken || !go.activeInHierarchy)
					continue;
				m.awoken = true;
				Send(m, "Awake");
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeInHierarchy)
					Awaken(child.gameObject);
		}

		/// <summary>Called once the object is no longer active: stops its scripts' coroutines and calls OnDisable.</summary>
		internal static void Disable(GameObject go)
		{
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour m = c as MonoBehaviour;
				if (m == null || !m.awoken || m.dead)
					continue;
				StopCoroutines(m);
				if (m.enabled)
					Send(m, "OnDisable");
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.active)
					Disable(child.gameObject);
		}

		/// <summary>GameObjects only: the scripts destroy no single component.</summary>
		internal static void Destroy(Object obj)
		{
			GameObject go = (GameObject)obj;
			if (!doomed.Contains(go))
				doomed.Add(go);
		}

		static void FlushDestroyed()
		{
			foreach (GameObject go in doomed.ToArray())
			{
				if (go.destroyed)
					continue;
				if (go.activeInHierarchy)
					Disable(go);
				Kill(go);
				if (go.transform.parent != null)
					go.transform.parent.children.Remove(go.transform);
				roots.Remove(go);
			}
			doomed.Clear();
		}

		static void Kill(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components)
				if (c is MonoBehaviour)
				{
					((MonoBehaviour)c).dead = true;
					StopCoroutines((MonoBehaviour)c);
				}
			foreach (Transform child in go.transform.children)
				Kill(child.gameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Console.WriteLine("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		/// <summary>Runs to the next yield: WaitForSeconds waits that much scaled time, anything else one frame.</summary>
		static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.routine.MoveNext();
			}
			catch (Exception e)
			{
				Report(e);
				more = false;
			}
			if (!more)
			{
				c.done = true;
				return;
			}
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeFrame = frame + 1;
			c.resumeTime = wait == null ? 0 : time + wait.seconds;
		}

		static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == owner)
					c.done = true;
		}

		/// <summary>The topmost active object under the pointer that a Button or EventTrigger listens on; a disabled graphic takes no hits.</summary>
		static GameObject Hit()
		{
			GameObject top = null;
			foreach (GameObject go in ActiveObjects())
			{
				RectTransform rt = go.transform as RectTransform;
				bool listens = go.GetComponent<Button>() != null || go.GetComponent<EventTrigger>() != null;
				Graphic graphic = go.GetComponent<Graphic>();
				if (rt == null || !listens || graphic != null && !graphic.enabled)
					continue;
				float w = rt.sizeDelta.x * rt.localScale.x, h = rt.sizeDelta.y * rt.localScale.y;
				if (new Rect(rt.position.x - w / 2, rt.position.y - h / 2, w, h).Contains(Input.mousePosition))
					top = go;
			}
			return top;
		}

		/// <summary>Pointer down goes to what is under the pointer; up goes to the same object, and a click only if it is still under the pointer.</summary>
		static void PointerEvents()
		{
			try
			{
				if (Input.down)
				{
					pressed = Hit();
					if (pressed != null && pressed.GetComponent<EventTrigger>() != null)
						pressed.GetComponent<EventTrigger>().Fire(EventTriggerType.PointerDown);
				}
				if (Input.up && pressed != null)
				{
					GameObject target = pressed;
					pressed = null;
					if (!target.activeInHierarchy)
						return;
					if (target.GetComponent<EventTrigger>() != null)
						target.GetComponent<EventTrigger>().Fire(EventTriggerType.PointerUp);
					Button button = target.GetComponent<Button>();
					if (button != null && button.enabled && Hit() == target)
						button.onClick.Invoke();
				}
			}
			catch (Exception e)
			{
				Report(e);
			}
		}

		/// <summary>A method of the script's class or its bases, public or not, with no parameter (or one, when asked).</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool oneParameter)
		{
			string key = type.FullName + "." + name + oneParameter;
			MethodInfo found;
			if (methods.TryGetValue(key, out found))
				return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					if (m.Name == name && m.GetParameters().Length <= (oneParameter ? 1 : 0))
					{
						found = m;
						break;
					}
			methods[key] = found;
			return found;
		}

		static void Send(MonoBehaviour b, string message)
		{
			MethodInfo m = FindMethod(b.GetType(), message, false);
			if (m != null)
				Call(b, m, null);
		}

		/// <summary>An exception in a script is printed and the frame goes on, as in Unity.</summary>
		internal static void Call(object target, MethodInfo m, object[] args)
		{
			try
			{
				m.Invoke(target, args);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
			}
		}

		static void Report(Exception e)
		{
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static GameObject Clone(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			Transform s = source.transform;
			GameObject go = new GameObject(source.name, s is RectTransform ? new[] { typeof(RectTransform) } : new Type[0]);
			go.active = false;
			if (parent != null)
			{
				go.transform.SetParent(parent);
				go.active = source.active;
			}
			go.transform.localPosition = s.localPosition;
			go.transform.localScale = s.localScale;
			go.transform.rotation = s.rotation;
			if (s is RectTransform)
				((RectTransform)go.transform).sizeDelta = ((RectTransform)s).sizeDelta;
			map[source] = go;
			map[s] = go.transform;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = go.AddComponent(c.GetType());
			foreach (Transform child in s.children)
				Clone(child.gameObject, go.transform, map);
			if (parent == null)
				foreach (KeyValuePair<Object, Object> pair in map)
					if (pair.Key is Component && !(pair.Key is Transform))
						CopyFields((Component)pair.Key, (Component)pair.Value, map);
			return go;
		}

		/// <summary>Copies the component's own fields; references into the original point to the clone's parts.</summary>
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(to, Remap(f.GetValue(from), map));
			if (from is Behaviour)
				((Behaviour)to).enabled = ((Behaviour)from).enabled;
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (o != null)
				return map.TryGetValue(o, out mapped) ? mapped : o;
			Array a = value as Array;
			if (a == null || !typeof(Object).IsAssignableFrom(a.GetType().GetElementType()))
				return value;
			Array copy = (Array)a.Clone();
			for (int i = 0; i < a.Length; i++)
				copy.SetValue(Remap(a.GetValue(i), map), i);
			return copy;
		}
	}
}
