// Stand-in for the Unity engine's object model (UnityEngine.Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform) and its player loop: lifecycle messages, SendMessage,
// coroutines, deferred Destroy and level loading. Only what the game and its host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		private string objName;
		public virtual string name { get { return objName; } set { objName = value; } }

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }

		public static void Destroy(Object obj) { EngineHost.DestroyLater(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject;
			if ((object)go == null && target is Component) go = ((Component)target).gameObject;
			if (go) go.keep = true;
		}
		public static Object FindObjectOfType(Type type)
		{
			foreach (Component c in EngineHost.components)
			{
				if (!c.destroyed && type.IsInstanceOfType(c) && c.gameObject.activeInHierarchy && EngineHost.IsEnabled(c)) return c;
			}
			return null;
		}
		public static Object Instantiate(Object original)
		{
			if (IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
			return EngineHost.Clone(original);
		}
	}

	[AttributeUsage(AttributeTargets.All, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
	[AttributeUsage(AttributeTargets.All)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.All)] public sealed class ExecuteInEditMode : Attribute { }

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool active = true, asset, keep;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject(string name)
		{
			this.name = name;
			asset = EngineHost.assetDepth > 0;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (!asset) EngineHost.gameObjects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy
		{
			get { return active && !destroyed && ((object)transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public void SetActive(bool value)
		{
			if (active == value) return;
			active = value;
			if (value) EngineHost.AwakeTree(this);
			else EngineHost.coroutines.RemoveAll(co => !co.owner.gameObject.activeInHierarchy);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true))
			{
				if (GetComponent(req.m_Type0) == null) AddComponent(req.m_Type0);
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.gameObject = this;
			components.Add(c);
			EngineHost.SerializeDefaults(c, c.GetType(), 0);
			EngineHost.Added(c);
			return c;
		}
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }
		public Component GetComponent(Type type)
		{
			foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> list = new List<T>();
			Collect(this, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, List<T> list) where T : Component
		{
			if (!go.activeInHierarchy) return;
			foreach (Component c in go.components) if (!c.destroyed && c is T) list.Add((T)c);
			foreach (Transform child in go.transform.children) Collect(child.gameObject, list);
		}
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public void SendMessage(string methodName) { EngineHost.Send(this, methodName, false, null, true); }
		public void SendMessage(string methodName, object value) { EngineHost.Send(this, methodName, true, value, true); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			foreach (GameObject go in EngineHost.gameObjects) if (!go.destroyed && go.tag == tag && go.activeInHierarchy) return go;
			return null;
		}
		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }
	}

	public class Component : Object
	{
		internal bool awoken, started;
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return gameObject.GetComponentsInChildren<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine) { return EngineHost.StartRoutine(this, routine, null); }
		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }
		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = EngineHost.FindMethod(GetType(), methodName, value != null);
			object[] args = m.GetParameters().Length == 0 ? null : new object[] { EngineHost.ConvertArg(value, m.GetParameters()[0].ParameterType) };
			return EngineHost.StartRoutine(this, (IEnumerator)m.Invoke(this, args), methodName);
		}
		public void StopCoroutine(string methodName) { EngineHost.coroutines.RemoveAll(co => co.owner == this && co.methodName == methodName); }
		public void StopCoroutine(IEnumerator routine) { EngineHost.coroutines.RemoveAll(co => co.owner == this && co.routine == routine); }
	}

	public sealed class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal int readyFrame;
		internal float resumeAt;
	}

	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		private Transform parentTf;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion localRotation;
		/// <summary>The parent's rotation and the local one; adding Euler angles holds for turns about one axis.</summary>
		public Quaternion rotation
		{
			get { return (object)parentTf == null ? localRotation : Turn(parentTf.rotation, localRotation, 1); }
			set { localRotation = (object)parentTf == null ? value : Turn(value, parentTf.rotation, -1); }
		}
		static Quaternion Turn(Quaternion a, Quaternion b, float sign)
		{
			Vector3 p = a.eulerAngles, q = b.eulerAngles;
			return Quaternion.Euler(new Vector3(p.x + sign * q.x, p.y + sign * q.y, p.z + sign * q.z));
		}

		public Transform parent
		{
			get { return parentTf; }
			set
			{
				if ((object)parentTf != null) parentTf.children.Remove(this);
				parentTf = value;
				if ((object)value != null) value.children.Add(this);
				if (gameObject.activeInHierarchy) EngineHost.AwakeTree(gameObject);
			}
		}
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }
		public Transform FindChild(string name)
		{
			foreach (Transform t in children) if (t.gameObject.name == name) return t;
			return null;
		}
	}

	/// <summary>The host's side of the engine: frames, scene and resource loading, quitting, clearing.</summary>
	public static class EngineHost
	{
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> toDestroy = new List<Object>();
		static readonly List<Component> toAwake = new List<Component>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		internal static int assetDepth, loadDepth, frameCount;
		internal static string pendingLevel;

		/// <summary>Builds the named scene's objects; called at the end of the frame that loads it.</summary>
		public static Action<string> SceneBuilder;
		/// <summary>Gives the asset for a Resources path, or null.</summary>
		public static Func<string, Object> ResourceLoader;
		/// <summary>Errors logged since the last Clear.</summary>
		public static readonly List<string> Errors = new List<string>();

		public static IEnumerable<GameObject> SceneObjects { get { return gameObjects.Where(go => !go.destroyed).ToArray(); } }

		/// <summary>Runs build with Awake held back until every object it makes is set up, as a scene load does.</summary>
		public static void Build(Action build)
		{
			loadDepth++;
			try { build(); }
			finally { loadDepth--; }
			if (loadDepth > 0) return;
			foreach (Component c in toAwake.ToArray())
			{
				toAwake.Remove(c);
				if (!c.destroyed && c.gameObject.activeInHierarchy) Awake(c);
			}
		}

		internal static Object MakeAsset(Func<string, Object> loader, string path)
		{
			assetDepth++;
			try { return loader(path); }
			finally { assetDepth--; }
		}

		/// <summary>One frame of dt seconds: Starts, Updates, coroutines, then destroys and the level load.</summary>
		public static void Frame(float dt)
		{
			frameCount++;
			Time.deltaTime = dt;
			Time.time += dt;
			foreach (Component c in components.ToArray())
			{
				if (c.awoken && !c.started && Live(c))
				{
					c.started = true;
					Call(c, "Start");
				}
			}
			foreach (Component c in components.ToArray())
			{
				if (c.started && Live(c)) Call(c, "Update");
			}
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (!coroutines.Contains(co)) continue;
				if (!co.owner || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (frameCount >= co.readyFrame && Time.time >= co.resumeAt) Step(co);
			}
			EndOfFrame();
		}

		static bool Live(Component c) { return !c.destroyed && c.gameObject.activeInHierarchy && IsEnabled(c); }
		internal static bool IsEnabled(Component c) { Behaviour b = c as Behaviour; return (object)b == null || b.enabled; }

		static void EndOfFrame()
		{
			while (toDestroy.Count > 0)
			{
				Object o = toDestroy[0];
				toDestroy.RemoveAt(0);
				DestroyNow(o);
			}
			if (pendingLevel == null) return;
			string level = pendingLevel;
			pendingLevel = null;
			foreach (GameObject go in gameObjects.ToArray())
			{
				if (!go.destroyed && (object)go.transform.parent == null && !go.keep) DestroyNow(go);
			}
			Application.loadedLevelName = level;
			Console.WriteLine("[scene] " + level);
			if (SceneBuilder != null) Build(() => SceneBuilder(level));
		}

		/// <summary>Sends OnApplicationQuit to every live behaviour and saves PlayerPrefs.</summary>
		public static void Quit()
		{
			foreach (Component c in components.ToArray()) if (!c.destroyed) Call(c, "OnApplicationQuit");
			PlayerPrefs.Save();
		}

		/// <summary>Destroys every object and resets time, resources and PlayerPrefs from their file.</summary>
		public static void Clear()
		{
			foreach (GameObject go in gameObjects.ToArray()) if (!go.destroyed && (object)go.transform.parent == null) DestroyNow(go);
			gameObjects.Clear(); components.Clear(); coroutines.Clear(); toDestroy.Clear(); toAwake.Clear(); Errors.Clear();
			iTween.running.Clear();
			Resources.cache.Clear();
			PlayerPrefs.Reload();
			Time.time = 0; Time.deltaTime = 0; frameCount = 0;
			pendingLevel = null;
			Application.loadedLevelName = string.Empty;
		}

		internal static void DestroyLater(Object obj)
		{
			if ((object)obj != null && !obj.destroyed && !toDestroy.Contains(obj)) toDestroy.Add(obj);
		}

		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if ((object)go == null)
			{
				Component c = (Component)obj;
				if (c.awoken) Call(c, "OnDestroy");
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
				return;
			}
			foreach (Component c in go.components.ToArray()) if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
			foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
			foreach (Component c in go.components) { c.destroyed = true; components.Remove(c); }
			go.destroyed = true;
			if ((object)go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
			gameObjects.Remove(go);
		}

		internal static void Added(Component c)
		{
			if (c.gameObject.asset) return;
			components.Add(c);
			if (loadDepth > 0) toAwake.Add(c);
			else if (c.gameObject.activeInHierarchy) Awake(c);
		}

		internal static void AwakeTree(GameObject go)
		{
			if (go.asset || loadDepth > 0) return;
			foreach (Component c in go.components.ToArray()) if (!c.awoken && !c.destroyed && go.activeInHierarchy) Awake(c);
			foreach (Transform child in go.transform.children.ToArray()) AwakeTree(child.gameObject);
		}

		static void Awake(Component c)
		{
			if (c.awoken) return;
			c.awoken = true;
			Call(c, "Awake");
		}

		static void Call(Component c, string name)
		{
			if (!(c is MonoBehaviour)) return;
			MethodInfo m = FindMethod(c.GetType(), name, false);
			if (m != null && m.GetParameters().Length == 0) Invoke(c, m, null);
		}

		static void Invoke(Component c, MethodInfo m, object[] args)
		{
			try { m.Invoke(c, args); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
		}

		/// <summary>The most derived method of that name, public or not; with an argument a one-parameter overload first.</summary>
		internal static MethodInfo FindMethod(Type type, string name, bool hasArg)
		{
			string key = type.FullName + ":" + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found))
			{
				found = new MethodInfo[0];
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(m => m.Name == name && m.GetParameters().Length <= 1).ToArray();
					if (found.Length > 0) break;
				}
				methods[key] = found;
			}
			foreach (MethodInfo m in found) if (m.GetParameters().Length == (hasArg ? 1 : 0)) return m;
			return found.FirstOrDefault();
		}

		internal static object ConvertArg(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value)) return value;
			if (type.IsEnum) return Enum.ToObject(type, value);
			return Convert.ChangeType(value, type);
		}

		internal static bool Send(GameObject go, string name, bool hasArg, object value, bool requireReceiver)
		{
			bool found = false;
			foreach (Component c in go.components.ToArray())
			{
				if (c.destroyed || !(c is MonoBehaviour)) continue;
				MethodInfo m = FindMethod(c.GetType(), name, hasArg);
				if (m == null) continue;
				found = true;
				object[] args = m.GetParameters().Length == 0 ? null : new object[] { ConvertArg(value, m.GetParameters()[0].ParameterType) };
				Invoke(c, m, args);
			}
			if (!found && requireReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
			return found;
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine, methodName = name };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		static void Step(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more) { coroutines.Remove(co); return; }
			WaitForSeconds wait = co.routine.Current as WaitForSeconds;
			co.readyFrame = frameCount + 1;
			co.resumeAt = wait != null ? Time.time + wait.seconds : 0f;
		}

		/// <summary>Unity's defaults for a new component: "" for strings, new [Serializable] instances, filled arrays.</summary>
		internal static void SerializeDefaults(object target, Type type, int depth)
		{
			if (depth > 7) return;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
					if (f.IsInitOnly) continue;
					object v = f.GetValue(target);
					if (f.FieldType == typeof(string)) { if (v == null) f.SetValue(target, string.Empty); }
					else if (IsSerializableClass(f.FieldType))
					{
						if (v == null) { v = Activator.CreateInstance(f.FieldType, true); f.SetValue(target, v); }
						SerializeDefaults(v, f.FieldType, depth + 1);
					}
					else if (f.FieldType.IsArray && v != null && IsSerializableClass(f.FieldType.GetElementType()))
					{
						Array a = (Array)v;
						for (int i = 0; i < a.Length; i++)
						{
							if (a.GetValue(i) == null) a.SetValue(Activator.CreateInstance(f.FieldType.GetElementType(), true), i);
							SerializeDefaults(a.GetValue(i), f.FieldType.GetElementType(), depth + 1);
						}
					}
				}
			}
		}

		static bool IsSerializableClass(Type t)
		{
			return t.IsClass && !t.IsAbstract && !typeof(Object).IsAssignableFrom(t) && t.Assembly != typeof(object).Assembly
				&& t.IsDefined(typeof(SerializableAttribute), false);
		}

		/// <summary>Instantiate: copies the object tree, its components and their fields, references inside it pointed at the copies.</summary>
		internal static Object Clone(Object original)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>();
			GameObject copy = null;
			Build(() =>
			{
				int asset = assetDepth;
				assetDepth = 0;
				copy = CloneTree(src, null, map);
				assetDepth = asset;
				foreach (KeyValuePair<object, object> pair in map.ToArray())
				{
					if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
				}
				copy.name = src.name + "(Clone)";
			});
			return (Object)map[original];
		}

		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<object, object> map)
		{
			GameObject go = new GameObject(src.name) { tag = src.tag, active = src.active };
			map[src] = go;
			map[src.transform] = go.transform;
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localScale = src.transform.localScale;
			go.transform.rotation = src.transform.rotation;
			if ((object)parent != null) go.transform.parent = parent;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.gameObject = go;
				go.components.Add(nc);
				map[c] = nc;
			}
			foreach (Transform child in src.transform.children) CloneTree(child.gameObject, go.transform, map);
			foreach (Component c in go.components) if (!(c is Transform)) Added(c);
			return go;
		}

		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(object); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					f.SetValue(to, MapValue(f.GetValue(from), map));
				}
			}
		}

		static object MapValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is Array)
			{
				Array a = (Array)((Array)v).Clone();
				for (int i = 0; i < a.Length; i++) a.SetValue(MapValue(a.GetValue(i), map), i);
				return a;
			}
			if (v is IList && v.GetType().IsGenericType)
			{
				IList list = (IList)Activator.CreateInstance(v.GetType());
				foreach (object item in (IList)v) list.Add(MapValue(item, map));
				return list;
			}
			if (IsSerializableClass(v.GetType()))
			{
				object copy = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, copy, v.GetType(), map);
				return copy;
			}
			return v;
		}
	}
}
