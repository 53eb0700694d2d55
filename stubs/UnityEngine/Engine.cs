// Stand-in for the Unity 4 engine (UnityEngine): the player loop (Engine, host-only) and Time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>
		/// This clock moves only by the dt the host passes to Engine.Step and never reads real
		/// time, unlike Unity, where time and deltaTime follow the frames actually played.
		/// </summary>
		internal static double s_Time;
		public static float time { get { return (float)s_Time; } }
		public static float deltaTime { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	// Host-only: advances the frames by simulated time and resets the world.
	public static class Engine
	{
		const double Eps = 1e-5;
		class Invocation { public MonoBehaviour target; public string method; public double due; }

		internal static List<GameObject> s_GameObjects = new List<GameObject>();
		internal static List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();
		static List<Invocation> s_Invokes = new List<Invocation>();
		static List<Coroutine> s_Coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, double>> s_Destroys = new List<KeyValuePair<Object, double>>();
		static Dictionary<(Type, string, bool), MethodInfo> s_Methods = new Dictionary<(Type, string, bool), MethodInfo>();
		// Exceptions thrown by game code called from the engine (Unity logs them and goes on).
		public static List<Exception> Exceptions = new List<Exception>();

		public static void Step(float dt)
		{
			RunDestroys();// what the host destroyed between frames ends the previous frame
			Time.deltaTime = dt;
			Time.s_Time += Time.deltaTime;
			Time.frameCount++;
			Input.NextFrame();
			WWW.Tick();
			for (int pass = 0; pass < 10; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in s_Behaviours.ToArray())
					if (!mb.m_Started && mb.m_OnEnabled && !mb.m_Destroyed) { mb.m_Started = true; any = true; Send(mb, "Start", null, false); }
				if (!any) break;
			}
			Call("Update");
			RunInvokes();
			RunCoroutines();
			Call("LateUpdate");
			RunDestroys();
		}
		public static void Run(float seconds, float frame = 0.02f)
		{
			int n = (int)Math.Ceiling(seconds / frame - 1e-4);
			for (int i = 0; i < n; i++) Step(frame);
		}
		public static void Reset()
		{
			foreach (GameObject go in s_GameObjects)
			{
				go.m_Destroyed = true;
				foreach (Component c in go.m_Components) c.m_Destroyed = true;
			}
			s_GameObjects.Clear(); s_Behaviours.Clear(); s_Invokes.Clear(); s_Coroutines.Clear(); s_Destroys.Clear();
			Exceptions.Clear();
			Time.s_Time = 0;
			Time.deltaTime = 0; Time.frameCount = 0;
			PlayerPrefs.DeleteAll();
			Input.Reset();
			AssetBundle.s_Registered.Clear();
			WWW.s_Pending.Clear();
			Random.seed = Random.DefaultSeed;
		}
		// Host: turns a GameObject into a prefab asset (out of the scene: no Awake/Update, not found by Find);
		// its Instantiate clones are ordinary scene objects.
		public static GameObject MakePrefab(GameObject go)
		{
			go.m_Asset = true;
			Refresh(go);
			return go;
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour mb in s_Behaviours.ToArray())
				if (mb.m_OnEnabled && mb.m_Started && !mb.m_Destroyed) Send(mb, message, null, false);
		}

		internal static void Report(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null) e = e.InnerException;
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		// The method of that name on the type or its bases (most derived first), private too.
		internal static MethodInfo FindMethod(Type type, string name, bool withArg)
		{
			var key = (type, name, withArg);
			MethodInfo found;
			if (s_Methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
			{
				MethodInfo any = null;
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name || m.IsGenericMethodDefinition) continue;
					int n = m.GetParameters().Length;
					if (n == (withArg ? 1 : 0)) { found = m; break; }
					if (n <= 1 && any == null) any = m;
				}
				if (found == null) found = any;
			}
			s_Methods[key] = found;
			return found;
		}

		// Sends a Unity message: calls the method by name (0 or 1 parameter); an IEnumerator result runs as a coroutine.
		internal static void Send(MonoBehaviour mb, string name, object arg, bool withArg)
		{
			MethodInfo m = FindMethod(mb.GetType(), name, withArg);
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new object[] { arg } : null);
				IEnumerator routine = r as IEnumerator;
				if (routine != null) StartCoroutine(mb, routine);
			}
			catch (Exception e) { Report(e); }
		}

		internal static Component Add(GameObject go, Type type)
		{
			if (!go || type == null || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract || type == typeof(Transform))
			{
				Debug.LogError("AddComponent failed: " + type);
				return null;
			}
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.m_Components.Add(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb != null) s_Behaviours.Add(mb);
			RefreshOne(c);
			return c;
		}

		// Brings Awake/OnEnable/OnDisable up to date with the active and enabled state.
		internal static void Refresh(GameObject go)
		{
			List<Component> all = new List<Component>();
			CollectComponents(go, all);
			foreach (Component c in all) RefreshOne(c);
		}
		internal static void Refresh(Behaviour b) { RefreshOne(b); }
		static void CollectComponents(GameObject go, List<Component> all)
		{
			all.AddRange(go.m_Components);
			foreach (Transform t in go.transform.m_Children) CollectComponents(t.m_GameObject, all);
		}
		static void RefreshOne(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if ((object)mb == null || mb.m_Destroyed) return;
			bool active = mb.m_GameObject.activeInHierarchy;
			if (active && !mb.m_Awoken)
			{
				mb.m_Awoken = true;
				Send(mb, "Awake", null, false);
				if (mb.m_Destroyed) return;
				active = mb.m_GameObject.activeInHierarchy;
			}
			bool want = active && mb.m_Enabled;
			if (want && !mb.m_OnEnabled) { mb.m_OnEnabled = true; Send(mb, "OnEnable", null, false); }
			else if (!want && mb.m_OnEnabled) { mb.m_OnEnabled = false; Send(mb, "OnDisable", null, false); }
			if (!mb.m_GameObject.activeInHierarchy) mb.StopAllCoroutines();
		}

		internal static Object[] FindAll(Type type, bool firstOnly)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in s_GameObjects)
			{
				if (!go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) found.Add(go);
				foreach (Component c in go.m_Components)
					if (type.IsInstanceOfType(c) && !c.m_Destroyed) found.Add(c);
				if (firstOnly && found.Count > 0) break;
			}
			return found.ToArray();
		}

		// ---- Destroy ----
		internal static void ScheduleDestroy(Object obj, float delay) { s_Destroys.Add(new KeyValuePair<Object, double>(obj, Time.s_Time + delay)); }
		static void RunDestroys()
		{
			for (int pass = 0; pass < 10; pass++)
			{
				List<KeyValuePair<Object, double>> due = s_Destroys.FindAll(d => d.Value <= Time.s_Time + Eps);
				if (due.Count == 0) break;
				s_Destroys.RemoveAll(d => d.Value <= Time.s_Time + Eps);
				foreach (KeyValuePair<Object, double> d in due) DestroyNow(d.Key);
			}
		}
		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed) return;
			GameObject go = obj as GameObject;
			Component comp = obj as Component;
			List<Component> all = new List<Component>();
			if ((object)go != null) CollectComponents(go, all);
			else if (comp is Transform) { Debug.LogError("Can't destroy Transform component of '" + comp.name + "'."); return; }
			else if ((object)comp != null) all.Add(comp);
			else { obj.m_Destroyed = true; return; }
			foreach (Component c in all)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && mb.m_OnEnabled && !mb.m_Destroyed) { mb.m_OnEnabled = false; Send(mb, "OnDisable", null, false); }
			}
			foreach (Component c in all)
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null && mb.m_Awoken && !mb.m_Destroyed) Send(mb, "OnDestroy", null, false);
			}
			foreach (Component c in all)
			{
				c.m_Destroyed = true;
				MonoBehaviour mb = c as MonoBehaviour;
				if ((object)mb != null)
				{
					s_Behaviours.Remove(mb);
					mb.StopAllCoroutines();
					s_Invokes.RemoveAll(i => i.target == mb);
				}
				if (c is Transform) { c.m_GameObject.m_Destroyed = true; s_GameObjects.Remove(c.m_GameObject); }
			}
			if ((object)go == null) comp.m_GameObject.m_Components.Remove(comp);
			if ((object)go != null)
			{
				Transform t = go.transform;
				if ((object)t.m_Parent != null) { t.m_Parent.m_Children.Remove(t); t.m_Parent = null; }
			}
		}

		// ---- Invoke ----
		internal static void AddInvoke(MonoBehaviour mb, string method, float time)
		{
			if (mb.m_Destroyed) return;
			s_Invokes.Add(new Invocation { target = mb, method = method, due = Time.s_Time + time });
		}
		internal static void CancelInvoke(MonoBehaviour mb, string method) { s_Invokes.RemoveAll(i => i.target == mb && (method == null || i.method == method)); }
		static void RunInvokes()
		{
			List<Invocation> due = s_Invokes.FindAll(i => i.due <= Time.s_Time + Eps);
			due.Sort((a, b) => a.due.CompareTo(b.due));
			foreach (Invocation i in due)
			{
				if (!s_Invokes.Contains(i)) continue;
				if (i.target.m_Destroyed) { s_Invokes.Remove(i); continue; }
				s_Invokes.Remove(i);
				MethodInfo m = FindMethod(i.target.GetType(), i.method, false);
				if (m == null || m.GetParameters().Length != 0) { Debug.LogError("Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called."); continue; }
				Send(i.target, i.method, null, false);
			}
		}

		// ---- Coroutines ----
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!mb.m_GameObject.activeInHierarchy || mb.m_Destroyed)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_Owner = mb };
			c.m_Stack.Push(routine);
			mb.m_Coroutines.Add(c);
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}
		internal static void Stop(Coroutine c)
		{
			if (c.m_Done) return;
			c.m_Done = true;
			c.m_Stack.Clear();
			c.m_Owner.m_Coroutines.Remove(c);
			s_Coroutines.Remove(c);
		}
		static void Advance(Coroutine c)
		{
			while (c.m_Stack.Count > 0 && !c.m_Done)
			{
				IEnumerator top = c.m_Stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); break; }
				if (c.m_Done) return;
				if (!more) { c.m_Stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator) { c.m_Stack.Push((IEnumerator)y); continue; }
				c.m_Wait = y;
				c.m_WaitFrame = Time.frameCount;
				WaitForSeconds w = y as WaitForSeconds;
				if (w != null) c.m_WaitUntil = Time.s_Time + w.m_Seconds;
				return;
			}
			if (c.m_Done) return;
			Stop(c);
			foreach (Coroutine waiter in s_Coroutines.ToArray())
				if (waiter.m_Wait == c && !waiter.m_Done) Advance(waiter);
		}
		static bool Ready(Coroutine c)
		{
			object y = c.m_Wait;
			if (y is WaitForSeconds) return Time.frameCount > c.m_WaitFrame && Time.s_Time + Eps >= c.m_WaitUntil;
			if (y is WWW) return ((WWW)y).isDone;
			if (y is Coroutine) return ((Coroutine)y).m_Done;
			return Time.frameCount > c.m_WaitFrame;
		}
		static void RunCoroutines()
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
				if (!c.m_Done && !c.m_Owner.m_Destroyed && Ready(c)) Advance(c);
		}

		// ---- Instantiate ----
		internal static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject;
			if ((object)src == null && original is Component) src = ((Component)original).m_GameObject;
			if ((object)src == null)
			{
				// Any other Object is copied member by member, so the arrays, lists and other
				// references it holds are shared with the original. Unity's Instantiate instead
				// gives the copy its own serialized data.
				Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject dst = CloneStructure(src, null, map);
			foreach (KeyValuePair<Object, Object> p in map)
				if (p.Key is Component && !(p.Key is Transform)) CopyFields(p.Key, p.Value, map);
			dst.name = src.name + "(Clone)";
			dst.transform.position = place ? position : src.transform.position;
			dst.transform.rotation = place ? rotation : src.transform.rotation;
			Refresh(dst);
			return map[original];
		}
		static GameObject CloneStructure(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.m_ActiveSelf = src.m_ActiveSelf;
			go.tag = src.tag;
			Transform t = go.transform, st = src.transform;
			map[src] = go;
			map[st] = t;
			t.m_LocalPosition = st.m_LocalPosition;
			t.m_LocalRotation = st.m_LocalRotation;
			t.m_LocalScale = st.m_LocalScale;
			t.m_Parent = parent;
			if ((object)parent != null) parent.m_Children.Add(t);
			foreach (Component sc in src.m_Components)
			{
				if (sc is Transform || sc.m_Destroyed) continue;
				Component c = (Component)Activator.CreateInstance(sc.GetType(), true);
				c.m_GameObject = go;
				go.m_Components.Add(c);
				if (c is Behaviour) ((Behaviour)c).m_Enabled = ((Behaviour)sc).m_Enabled;
				if (c is MonoBehaviour) s_Behaviours.Add((MonoBehaviour)c);
				map[sc] = c;
			}
			foreach (Transform child in st.m_Children) CloneStructure(child.m_GameObject, t, map);
			return go;
		}
		static void CopyFields(Object src, Object dst, Dictionary<Object, Object> map)
		{
			// Every instance field declared below Component, Behaviour or MonoBehaviour is copied,
			// private and non-serialized fields included; only delegates are left at their
			// defaults. Unity's Instantiate copies only serialized fields, so a field Unity would
			// not serialize keeps its constructor value there but holds the original's value here.
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!typeof(Delegate).IsAssignableFrom(f.FieldType)) f.SetValue(dst, Remap(f.GetValue(src), map));
		}
		static object Remap(object v, Dictionary<Object, Object> map)
		{
			if (v == null) return null;
			Object o = v as Object;
			if ((object)o != null) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array b = (Array)a.Clone();
				if (a.Rank == 1 && !a.GetType().GetElementType().IsValueType)
					for (int i = 0; i < a.Length; i++) b.SetValue(Remap(a.GetValue(i), map), i);
				return b;
			}
			Type vt = v.GetType();
			if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
			{
				IList list = (IList)Activator.CreateInstance(vt);
				foreach (object x in (IList)v) list.Add(Remap(x, map));
				return list;
			}
			return v;
		}
	}
}
