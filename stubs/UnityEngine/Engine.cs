// Stand-in for the part of Unity that runs a game: the scene, the frame loop and its messages,
// Instantiate, Destroy and scene loads. The host drives it: it registers scenes and prefabs,
// loads a scene, feeds input and runs frames. Nothing here is game logic.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> s_Objects = new List<GameObject>();
		internal static readonly List<Object> s_PendingDestroy = new List<Object>();
		internal static readonly List<PendingInvoke> s_Invokes = new List<PendingInvoke>();
		internal static bool s_BuildingAsset;
		static bool s_BuildingScene;
		static string s_PendingScene;
		static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Func<GameObject>> s_PrefabBuilders = new Dictionary<string, Func<GameObject>>();
		static readonly Dictionary<string, GameObject> s_Prefabs = new Dictionary<string, GameObject>();
		static readonly Dictionary<(Type, string), MethodInfo> s_Methods = new Dictionary<(Type, string), MethodInfo>();

		internal sealed class PendingInvoke
		{
			public readonly MonoBehaviour Target; public readonly string Method; public readonly float Due;
			public PendingInvoke(MonoBehaviour target, string method, float due) { Target = target; Method = method; Due = due; }
		}

		/// <summary>Errors logged (Debug.LogError and exceptions thrown by scripts), oldest first.</summary>
		public static readonly List<string> Errors = new List<string>();
		public static bool QuitRequested { get; internal set; }
		public static string LoadedScene { get; private set; }
		public static IEnumerable<string> SceneNames { get { return s_Scenes.Keys; } }
		/// <summary>The live objects of the scene, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return s_Objects.Where(g => !g.m_Destroyed); } }

		public static void RegisterScene(string name, Action build) { s_Scenes[name] = build; }
		public static void RegisterPrefab(string path, Func<GameObject> build) { s_PrefabBuilders[path] = build; }

		/// <summary>Builds an asset (a prefab): its objects stay out of the scene and get no messages.</summary>
		public static GameObject Asset(Func<GameObject> build)
		{
			bool was = s_BuildingAsset;
			s_BuildingAsset = true;
			try { return build(); } finally { s_BuildingAsset = was; }
		}

		internal static GameObject Prefab(string path)
		{
			GameObject go;
			if (s_Prefabs.TryGetValue(path, out go)) return go;
			Func<GameObject> build;
			if (!s_PrefabBuilders.TryGetValue(path, out build)) return null;
			return s_Prefabs[path] = Asset(build);
		}

		/// <summary>Forgets the whole world (objects, prefabs, time, input, screen record); scenes and prefab builders stay registered.</summary>
		public static void Reset()
		{
			s_Objects.Clear(); s_PendingDestroy.Clear(); s_Invokes.Clear(); s_Prefabs.Clear(); Errors.Clear();
			s_PendingScene = null; LoadedScene = null; QuitRequested = false;
			Time.Reset(); Input.Reset(); GUI.Reset(); PlayerPrefs.Reload(); Physics.Reset();
		}

		internal static void RequestLoad(string name)
		{
			if (!s_Scenes.ContainsKey(name)) { Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings."); return; }
			s_PendingScene = name;
		}

		/// <summary>Loads a scene now: every object not kept by DontDestroyOnLoad goes (OnDestroy called), then the scene is built and awoken.</summary>
		public static void LoadScene(string name)
		{
			if (!s_Scenes.ContainsKey(name)) { RequestLoad(name); return; }
			foreach (GameObject go in s_Objects.Where(g => !g.m_Destroyed && g.transform.parent == null && !g.m_Kept).ToList()) DestroyNow(go);
			s_Invokes.RemoveAll(i => i.Target == null);
			s_BuildingScene = true;
			try { s_Scenes[name](); } finally { s_BuildingScene = false; }
			LoadedScene = name;
			foreach (GameObject go in s_Objects.ToList()) if (go.transform.parent == null) AwakeTree(go);
		}

		/// <summary>The application ends: every object goes, OnDestroy called, as Unity does on quit.</summary>
		public static void Shutdown()
		{
			// Only OnDestroy is sent here; Unity sends OnApplicationQuit to scripts before that,
			// and that message never reaches them in this stub.
			foreach (GameObject go in s_Objects.Where(g => !g.m_Destroyed && g.transform.parent == null).ToList()) DestroyNow(go);
		}

		/// <summary>Runs one frame: Start, FixedUpdate and physics, Update and animation, OnGUI, then the end of the frame.</summary>
		public static void Frame()
		{
			// Time advances by a fixed 0.02 s per frame, scaled by timeScale, and realtime by
			// 0.02; Unity measures how long each frame really took.
			Time.s_DeltaTime = 0.02f * Time.timeScale;
			for (int pass = 0; pass < 10; pass++)
			{
				MonoBehaviour[] fresh = Live(false).Where(b => !b.m_Started).ToArray();
				if (fresh.Length == 0) break;
				foreach (MonoBehaviour b in fresh) if (IsLive(b) && !b.m_Started) { b.m_Started = true; Send(b, "Start"); }
			}
			// FixedUpdate and the physics step run once per frame while timeScale is above zero;
			// Unity runs them zero or more times per frame to keep pace with its fixed timestep.
			if (Time.timeScale > 0)
			{
				foreach (MonoBehaviour b in Live(true)) if (IsLive(b)) Send(b, "FixedUpdate");
				Physics.Step();
			}
			foreach (MonoBehaviour b in Live(true)) if (IsLive(b)) Send(b, "Update");
			Animation.StepAll();
			GUI.BeginFrame();
			// Each script's OnGUI is called once per frame here; Unity calls it once per GUI
			// event, so at least a layout pass and a repaint pass each frame.
			foreach (MonoBehaviour b in Live(true).Where(b => Method(b.GetType(), "OnGUI") != null).OrderByDescending(b => b.m_GuiDepth).ToArray())
			{
				if (!IsLive(b)) continue;
				GUI.BeginScript();
				GUI.s_Owner = b;
				Send(b, "OnGUI");
				b.m_GuiDepth = GUI.depth;
			}
			Time.s_Time += Time.s_DeltaTime;
			Time.s_Realtime += 0.02f;
			foreach (PendingInvoke inv in s_Invokes.Where(i => i.Due <= Time.s_Time).ToList())
			{
				s_Invokes.Remove(inv);
				if (inv.Target != null) Call(inv.Target, Method(inv.Target.GetType(), inv.Method));
			}
			while (s_PendingDestroy.Count > 0)
			{
				Object[] batch = s_PendingDestroy.ToArray();
				s_PendingDestroy.Clear();
				foreach (Object o in batch) DestroyNow(o);
			}
			if (s_PendingScene != null) { string next = s_PendingScene; s_PendingScene = null; LoadScene(next); }
			Input.EndFrame();
		}

		static bool IsLive(MonoBehaviour b) { return !b.m_Destroyed && b.enabled && b.gameObject.activeInHierarchy; }
		static IEnumerable<MonoBehaviour> Live(bool started)
		{
			return s_Objects.ToArray().Where(g => !g.m_Destroyed && g.activeInHierarchy)
				.SelectMany(g => g.m_Components.OfType<MonoBehaviour>().ToArray())
				.Where(b => IsLive(b) && b.m_Awoken && (!started || b.m_Started)).ToArray();
		}

		internal static void AwakeTree(GameObject root)
		{
			if (s_BuildingScene || root.m_Asset) return;
			foreach (Transform t in root.transform.Tree().ToArray())
			{
				if (t.gameObject.m_Destroyed || !t.gameObject.activeInHierarchy) continue;
				foreach (AudioSource a in t.gameObject.m_Components.OfType<AudioSource>())
					if (!a.m_Awoken) { a.m_Awoken = true; if (a.playOnAwake) a.Play(); }
				foreach (MonoBehaviour b in t.gameObject.m_Components.OfType<MonoBehaviour>().ToArray())
					if (!b.m_Awoken && !b.m_Destroyed) { b.m_Awoken = true; Send(b, "Awake"); }
			}
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			InitFields(c);
			if (c is MonoBehaviour b && !s_BuildingScene && !go.m_Asset && go.activeInHierarchy) { b.m_Awoken = true; Send(b, "Awake"); }
			return c;
		}

		static void DestroyNow(Object o)
		{
			if (o == null) return;
			GameObject go = o as GameObject;
			if (go != null)
			{
				if (go.m_Asset) { Debug.LogError("Destroying assets is not permitted: " + go.name); return; }
				Transform[] tree = go.transform.Tree().ToArray();
				foreach (Transform t in tree)
					foreach (MonoBehaviour b in t.gameObject.m_Components.OfType<MonoBehaviour>().ToArray())
						if (b.m_Awoken && !b.m_Destroyed) Send(b, "OnDestroy");
				foreach (Transform t in tree)
				{
					t.gameObject.m_Destroyed = true;
					foreach (Component c in t.gameObject.m_Components) c.m_Destroyed = true;
					s_Objects.Remove(t.gameObject);
				}
				go.transform.Detach();
				return;
			}
			Component comp = o as Component;
			if (comp == null) { o.m_Destroyed = true; return; }
			// A Transform is skipped silently here, while Unity logs an error and asks for the
			// game object to be destroyed instead.
			if (comp is Transform) return;
			if (comp is MonoBehaviour mb && mb.m_Awoken) Send(mb, "OnDestroy");
			comp.m_Destroyed = true;
			comp.gameObject.m_Components.Remove(comp);
		}

		// ---- messages ----
		internal static MethodInfo Method(Type type, string name, Type arg = null)
		{
			MethodInfo m;
			if (s_Methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
				m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly,
					null, arg == null ? Type.EmptyTypes : new[] { arg }, null);
			return s_Methods[(type, name)] = m;
		}

		/// <summary>
		/// The message's return value is dropped, so a Start declared to return IEnumerator only
		/// builds an iterator and none of its body runs; Unity runs such a Start as a coroutine.
		/// </summary>
		internal static void Send(MonoBehaviour b, string message) { Call(b, Method(b.GetType(), message)); }

		internal static void Call(object target, MethodInfo m, params object[] args)
		{
			if (m == null) return;
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { LogException(e.InnerException); }
		}

		internal static void LogException(Exception e)
		{
			Errors.Add(e.ToString());
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		// ---- Instantiate ----
		internal static Object Instantiate(Object original)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CloneTree(src.transform, map);
			copy.name = src.name + "(Clone)";
			copy.transform.position = src.transform.position;
			copy.transform.rotation = src.transform.rotation;
			foreach (KeyValuePair<Object, Object> pair in map.ToArray())
				if (pair.Key is Component && !(pair.Key is Transform)) CopyFields((Component)pair.Key, (Component)pair.Value, map);
			AwakeTree(copy);
			return map[original];
		}

		static GameObject CloneTree(Transform src, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.gameObject.name);
			go.layer = src.gameObject.layer;
			go.m_Active = src.gameObject.m_Active;
			map[src.gameObject] = go;
			map[src] = go.transform;
			go.transform.m_LocalPosition = src.m_LocalPosition;
			go.transform.m_LocalRotation = src.m_LocalRotation;
			go.transform.m_LocalScale = src.m_LocalScale;
			foreach (Component c in src.gameObject.m_Components)
			{
				if (c is Transform || c.m_Destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_GameObject = go;
				go.m_Components.Add(n);
				map[c] = n;
			}
			foreach (Transform child in src.m_Children)
			{
				Transform t = CloneTree(child, map).transform;
				t.AttachLocal(go.transform);
			}
			return go;
		}

		static readonly Assembly s_EngineAssembly = typeof(Engine).Assembly;

		// Unity copies what it serializes: public fields of its own components, and of scripts.
		static IEnumerable<FieldInfo> SerializedFields(Type type)
		{
			bool engine = type.Assembly == s_EngineAssembly;
			for (Type t = type; t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if ((engine || f.IsPublic) && !f.IsInitOnly && Serializable(f.FieldType)) yield return f;
		}

		static bool Serializable(Type t)
		{
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t == typeof(GUIStyle)
				|| (t.IsValueType && t.Assembly == s_EngineAssembly) || t == typeof(AnimationState);
		}

		static void CopyFields(Component src, Component dst, Dictionary<Object, Object> map)
		{
			if (src is Behaviour) ((Behaviour)dst).enabled = ((Behaviour)src).enabled;
			foreach (FieldInfo f in SerializedFields(src.GetType())) f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			Object o = v as Object, mapped;
			if (!ReferenceEquals(o, null)) return map.TryGetValue(o, out mapped) ? mapped : o;
			Array a = v as Array;
			if (a != null)
			{
				Array c = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map), i);
				return c;
			}
			IList list = v as IList;
			if (list != null)
			{
				IList c = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in list) c.Add(CopyValue(e, map));
				return c;
			}
			AnimationState s = v as AnimationState;
			return s != null ? s.Clone() : v;
		}

		// Unity's serializer never leaves a script's serialized field null.
		static void InitFields(Component c)
		{
			if (c.GetType().Assembly == s_EngineAssembly) return;
			foreach (FieldInfo f in SerializedFields(c.GetType()))
			{
				if (f.GetValue(c) != null) continue;
				Type t = f.FieldType;
				if (t == typeof(string)) f.SetValue(c, "");
				else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (t == typeof(GUIStyle) || (t.IsGenericType && !typeof(Object).IsAssignableFrom(t))) f.SetValue(c, Activator.CreateInstance(t));
			}
		}
	}
}
