// Stand-in for the Unity engine (UnityEngine): the members the game's scripts call, with the rules of
// Unity that they rely on (lifecycle, coroutines, time, scene loads, prefabs), driven frame by frame
// through Engine by the player and the tests. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		string m_name;
		internal bool m_destroyed;

		public virtual string name { get { return m_name; } set { m_name = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.m_destroyed;
			bool bNull = b is null || b.m_destroyed;
			if (aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Engine.Clone(original, null); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Engine.Clone(original, position); }
		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null); }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static void DontDestroyOnLoad(Object obj)
		{
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.m_keep = true;
		}

		public static Object FindObjectOfType(Type type) { return Engine.Find(type); }
		public static T FindObjectOfType<T>() where T : Object { return (T)Engine.Find(typeof(T)); }
	}

	public sealed class GameObject : Object
	{
		internal List<Component> m_components = new List<Component>();
		internal bool m_active = true;
		internal bool m_keep;
		internal bool m_prefab;
		public string tag = "Untagged";
		readonly Transform m_transform;

		public GameObject(string name = "GameObject")
		{
			this.name = name;
			m_transform = new Transform();
			m_transform.m_go = this;
			m_components.Add(m_transform);
			Engine.Register(this);
		}

		public Transform transform { get { return m_transform; } }
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return m_active && (m_transform.m_parent == null || m_transform.m_parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value) { Engine.SetActive(this, value); }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			Component component = (Component)Activator.CreateInstance(type);
			component.m_go = this;
			m_components.Add(component);
			Engine.OnComponentAdded(component);
			return component;
		}

		public Component GetComponent(Type type)
		{
			return m_components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.m_destroyed);
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>()
		{
			object found = GetComponent(typeof(T));
			if (found != null) return (T)found;
			foreach (Transform child in m_transform.m_children)
			{
				if (!child.gameObject.activeInHierarchy) continue;
				T inChild = child.gameObject.GetComponentInChildren<T>();
				if (inChild != null) return inChild;
			}
			return default(T);
		}
	}

	public class Component : Object
	{
		internal GameObject m_go;

		public override string name { get { return m_go.name; } set { m_go.name = value; } }
		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go.transform; } }
		public string tag { get { return m_go.tag; } set { m_go.tag = value; } }
		public T GetComponent<T>() { return m_go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() { return m_go.GetComponentInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;

		public bool enabled
		{
			get { return m_enabled; }
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				Engine.OnEnabledChanged(this);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool m_awoken;
		internal bool m_started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine); }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform m_parent;
		internal List<Transform> m_children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		public Vector3 position
		{
			get { return m_parent == null ? localPosition : m_parent.position + localPosition; }
			set { localPosition = m_parent == null ? value : value - m_parent.position; }
		}

		public Transform parent { get { return m_parent; } set { SetParent(value); } }
		public int childCount { get { return m_children.Count; } }
		public Transform GetChild(int index) { return m_children[index]; }

		public void SetParent(Transform newParent)
		{
			Vector3 world = position;
			if (m_parent != null) m_parent.m_children.Remove(this);
			m_parent = newParent;
			if (newParent != null) newParent.m_children.Add(this);
			position = world;
		}

		public void Translate(Vector3 translation) { position = position + translation; }

		public IEnumerator GetEnumerator() { return m_children.ToList().GetEnumerator(); }
	}

	public class RectTransform : Transform { }

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_seconds;
		public WaitForSeconds(float seconds) { m_seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal IEnumerator m_routine;
		internal MonoBehaviour m_owner;
		internal bool m_done;
		internal object m_wait;
		internal double m_waitUntil;
		internal int m_lastFrame;
	}

	/// <summary>
	/// The frame loop and the object registry. The player hands it the scene building (SceneBuilder)
	/// and drives it with Frame.
	/// </summary>
	public static class Engine
	{
		public const float FrameTime = 1f / 30f;
		public static TextWriter Out = Console.Out;
		public static Action<string> SceneBuilder;
		public static bool QuitRequested;
		public static string CurrentScene;

		internal static List<GameObject> s_objects = new List<GameObject>();
		static List<Coroutine> s_coroutines = new List<Coroutine>();
		internal static List<WWW> s_downloads = new List<WWW>();
		static int s_building;
		static string s_pendingScene;
		internal static double s_time;
		internal static int s_frame;
		static Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();

		public static void Print(string line) { Out.WriteLine(line); }

		public static IEnumerable<GameObject> Objects { get { return s_objects.Where(o => !o.m_destroyed); } }

		/// <summary>Objects made between BeginBuild and EndBuild get their Awake at EndBuild.</summary>
		public static void BeginBuild() { s_building++; }

		public static void EndBuild()
		{
			s_building--;
			if (s_building == 0) AwakeAll(s_objects.ToList());
		}

		/// <summary>Takes a built object out of the scene: it becomes a prefab, never awake or updated.</summary>
		public static GameObject MakePrefab(GameObject go)
		{
			go.m_prefab = true;
			s_objects.Remove(go);
			foreach (Transform child in go.transform.m_children) MakePrefab(child.gameObject);
			return go;
		}

		/// <summary>Destroys everything and starts afresh with the clock at zero.</summary>
		public static void Reset()
		{
			foreach (GameObject go in s_objects.ToList()) Destroy(go);
			s_objects.Clear();
			s_coroutines.Clear();
			s_downloads.Clear();
			s_building = 0;
			s_pendingScene = null;
			s_time = 0;
			s_frame = 0;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			QuitRequested = false;
			CurrentScene = null;
			Input.Clear();
		}

		public static void LoadSceneNow(string sceneName)
		{
			foreach (GameObject go in s_objects.ToList())
			{
				if (go.transform.m_parent == null && !go.m_keep) Destroy(go);
			}
			CurrentScene = sceneName;
			Print("scene: " + sceneName);
			BeginBuild();
			try { SceneBuilder(sceneName); }
			finally { EndBuild(); }
		}

		internal static void RequestScene(string sceneName) { s_pendingScene = sceneName; }

		public static void Frame()
		{
			foreach (WWW www in s_downloads.ToList())
			{
				www.Pump();
				if (www.isDone) s_downloads.Remove(www);
			}

			s_frame++;
			Time.deltaTime = FrameTime * Time.timeScale;
			s_time += Time.deltaTime;

			List<MonoBehaviour> behaviours = LiveBehaviours().ToList();
			foreach (MonoBehaviour mb in behaviours)
			{
				if (!IsRunning(mb) || mb.m_started) continue;
				mb.m_started = true;
				object result = Call(mb, "Start");
				if (result is IEnumerator routine) StartCoroutine(mb, routine);
			}
			foreach (MonoBehaviour mb in behaviours)
			{
				if (IsRunning(mb) && mb.m_started) Call(mb, "Update");
			}
			foreach (Coroutine co in s_coroutines.ToList())
			{
				if (co.m_done) continue;
				if (co.m_owner.m_destroyed || !co.m_owner.gameObject.activeInHierarchy) { co.m_done = true; continue; }
				if (IsReady(co)) Step(co);
			}
			s_coroutines.RemoveAll(c => c.m_done);

			Input.Clear();
			if (s_pendingScene != null)
			{
				string sceneName = s_pendingScene;
				s_pendingScene = null;
				LoadSceneNow(sceneName);
			}
		}

		public static void Quit()
		{
			foreach (MonoBehaviour mb in LiveBehaviours().ToList()) Call(mb, "OnApplicationQuit");
		}

		static IEnumerable<MonoBehaviour> LiveBehaviours()
		{
			foreach (GameObject go in s_objects.ToList())
			{
				foreach (Component c in go.m_components.ToList())
				{
					if (c is MonoBehaviour mb && !mb.m_destroyed) yield return mb;
				}
			}
		}

		static bool IsRunning(MonoBehaviour mb)
		{
			return !mb.m_destroyed && mb.m_awoken && mb.m_enabled && mb.gameObject.activeInHierarchy;
		}

		/// <summary>Finds a lifecycle method by name, private or not, the most derived first.</summary>
		internal static object Call(MonoBehaviour mb, string methodName)
		{
			string key = mb.GetType().FullName + "." + methodName;
			if (!s_methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type type = mb.GetType(); type != null && method == null && type != typeof(MonoBehaviour); type = type.BaseType)
				{
					method = type.GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				s_methods[key] = method;
			}
			if (method == null) return null;
			try { return method.Invoke(mb, null); }
			catch (TargetInvocationException e) { Print("error: " + e.InnerException); return null; }
		}

		static void AwakeAll(IEnumerable<GameObject> objects)
		{
			foreach (GameObject go in objects)
			{
				if (go.m_destroyed || go.m_prefab || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_components.ToList()) Wake(c);
			}
		}

		static void Wake(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.m_awoken || mb.m_destroyed) return;
			mb.m_awoken = true;
			Call(mb, "Awake");
			if (mb.m_enabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy) Call(mb, "OnEnable");
		}

		internal static void Register(GameObject go) { s_objects.Add(go); }

		internal static void OnComponentAdded(Component c)
		{
			if (s_building == 0 && !c.m_go.m_prefab && c.m_go.activeInHierarchy) Wake(c);
		}

		internal static void OnEnabledChanged(Behaviour b)
		{
			if (!(b is MonoBehaviour mb) || !mb.m_awoken || !mb.gameObject.activeInHierarchy) return;
			Call(mb, mb.m_enabled ? "OnEnable" : "OnDisable");
		}

		static IEnumerable<GameObject> Subtree(GameObject go)
		{
			yield return go;
			foreach (Transform child in go.transform.m_children.ToList())
			{
				foreach (GameObject inner in Subtree(child.gameObject)) yield return inner;
			}
		}

		internal static void SetActive(GameObject go, bool value)
		{
			if (go.m_active == value) return;
			List<GameObject> tree = Subtree(go).ToList();
			List<bool> before = tree.Select(o => o.activeInHierarchy).ToList();
			go.m_active = value;
			if (s_building > 0 || go.m_prefab) return;
			for (int i = 0; i < tree.Count; i++)
			{
				GameObject o = tree[i];
				bool now = o.activeInHierarchy;
				if (now == before[i]) continue;
				foreach (Component c in o.m_components.ToList())
				{
					if (!(c is MonoBehaviour mb)) continue;
					if (now)
					{
						if (!mb.m_awoken) Wake(mb);
						else if (mb.m_enabled) Call(mb, "OnEnable");
					}
					else
					{
						if (mb.m_awoken && mb.m_enabled) Call(mb, "OnDisable");
						StopCoroutines(mb);
					}
				}
			}
		}

		/// <summary>OnDisable for all of the object first, then OnDestroy, as Unity does.</summary>
		internal static void Destroy(Object obj)
		{
			if (obj == null) return;
			GameObject go = obj as GameObject;
			List<Component> components = go == null ? new List<Component> { (Component)obj } : Subtree(go).SelectMany(o => o.m_components).ToList();
			foreach (Component c in components)
			{
				if (c is MonoBehaviour mb && mb.m_awoken && mb.m_enabled && mb.gameObject.activeInHierarchy) Call(mb, "OnDisable");
			}
			foreach (Component c in components)
			{
				if (c is MonoBehaviour mb && mb.m_awoken) { Call(mb, "OnDestroy"); StopCoroutines(mb); }
				c.m_destroyed = true;
			}
			if (go == null) return;
			foreach (GameObject o in Subtree(go).ToList())
			{
				o.m_destroyed = true;
				s_objects.Remove(o);
			}
			if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
		}

		internal static Object Find(Type type)
		{
			foreach (GameObject go in s_objects)
			{
				if (go.m_destroyed || !go.activeInHierarchy) continue;
				foreach (Component c in go.m_components)
				{
					if (!c.m_destroyed && type.IsInstanceOfType(c)) return c;
				}
			}
			return null;
		}

		#region Coroutines

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { m_routine = routine, m_owner = owner };
			if (!owner.gameObject.activeInHierarchy) { co.m_done = true; return co; }
			s_coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine co in s_coroutines) if (co.m_owner == (object)owner) co.m_done = true;
		}

		static bool IsReady(Coroutine co)
		{
			if (co.m_lastFrame >= s_frame) return false;
			switch (co.m_wait)
			{
				case WaitForSeconds _: return s_time >= co.m_waitUntil - 1e-6;
				case Coroutine inner: return inner.m_done;
				case WWW www: return www.isDone;
				default: return true;
			}
		}

		static void Step(Coroutine co)
		{
			co.m_lastFrame = s_frame;
			try
			{
				if (!co.m_routine.MoveNext()) { co.m_done = true; return; }
			}
			catch (Exception e)
			{
				Print("error: " + e);
				co.m_done = true;
				return;
			}
			co.m_wait = co.m_routine.Current;
			if (co.m_wait is WaitForSeconds wait) co.m_waitUntil = s_time + wait.m_seconds;
		}

		#endregion

		#region Instantiate

		internal static Object Clone(Object original, Vector3? position)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			BeginBuild();
			GameObject copy = CloneTree(source, null, map);
			foreach (KeyValuePair<Object, Object> pair in map.ToList())
			{
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			}
			if (position.HasValue) copy.transform.position = position.Value;
			EndBuild();
			return map[original];
		}

		static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject copy = new GameObject(source.name) { tag = source.tag, m_active = source.m_active };
			map[source] = copy;
			map[source.transform] = copy.transform;
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			copy.transform.rotation = source.transform.rotation;
			if (parent != null) { copy.transform.m_parent = parent; parent.m_children.Add(copy.transform); }
			foreach (Component c in source.m_components)
			{
				if (c is Transform) continue;
				Component cc = (Component)Activator.CreateInstance(c.GetType());
				cc.m_go = copy;
				copy.m_components.Add(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.m_children) CloneTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			Assembly stubs = typeof(Object).Assembly;
			for (Type type = from.GetType(); type != typeof(Behaviour) && type != typeof(Component) && type != typeof(MonoBehaviour); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (field.IsNotSerialized) continue;
					bool serialized = type.Assembly == stubs || field.IsPublic || field.IsDefined(typeof(SerializeField));
					if (serialized) field.SetValue(to, Remap(field.GetValue(from), map));
				}
			}
			if (from is Behaviour b) ((Behaviour)to).m_enabled = b.m_enabled;
		}

		internal static object Remap(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object obj:
					return map.TryGetValue(obj, out Object copy) ? copy : obj;
				case Array array:
					Array newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++) newArray.SetValue(Remap(array.GetValue(i), map), i);
					return newArray;
				case Delegate del:
					return Delegate.Combine(del.GetInvocationList().Select(d =>
						d.Target is Object target && map.TryGetValue(target, out Object newTarget) ? Delegate.CreateDelegate(d.GetType(), newTarget, d.Method) : d).ToArray());
				case Events.UnityEventBase unityEvent:
					return unityEvent.Copy(map);
				case IList list when value.GetType().IsGenericType:
					IList newList = (IList)Activator.CreateInstance(value.GetType());
					foreach (object item in list) newList.Add(Remap(item, map));
					return newList;
				default:
					return value;
			}
		}

		#endregion
	}
}
