// Stand-in for the Unity 4 engine (UnityEngine): Debug, PlayerPrefs, Application, Physics, LayerMask, Resources, attributes, RPCMode.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void Log(object message, Object context) { Log(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogWarning(object message, Object context) { LogWarning(message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
		public static void LogError(object message, Object context) { LogError(message); }
		public static void LogException(Exception exception) { Console.Out.WriteLine("Exception: " + exception); }
		public static void DrawLine(Vector3 start, Vector3 end) { }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0f) { }
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration = 0f) { }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Prefs = new Dictionary<string, object>();
		static T Get<T>(string key, T defaultValue) { object v; return s_Prefs.TryGetValue(key, out v) && v is T ? (T)v : defaultValue; }
		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }
		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }
		public static void SetInt(string key, int value) { s_Prefs[key] = value; }
		public static void SetFloat(string key, float value) { s_Prefs[key] = value; }
		public static void SetString(string key, string value) { s_Prefs[key] = value; }
		public static bool HasKey(string key) { return s_Prefs.ContainsKey(key); }
		public static void DeleteKey(string key) { s_Prefs.Remove(key); }
		public static void DeleteAll() { s_Prefs.Clear(); }
		public static void Save() { }
	}

	public static class Application
	{
		static List<string> s_Levels = new List<string>();
		public static bool isWebPlayer { get { return false; } }
		public static bool isEditor { get { return false; } }
		public static bool isPlaying { get { return true; } }
		public static bool isLoadingLevel { get { return false; } }
		public static string loadedLevelName { get; private set; } = "";
		public static int loadedLevel { get; private set; }
		public static string dataPath { get { return AppContext.BaseDirectory; } }
		public static string persistentDataPath { get { return AppContext.BaseDirectory; } }
		// Loading is instant; the level's index is the order in which its name was first loaded.
		public static void LoadLevel(string name)
		{
			if (!s_Levels.Contains(name)) s_Levels.Add(name);
			loadedLevel = s_Levels.IndexOf(name);
			loadedLevelName = name;
		}
		internal static void Reset() { s_Levels.Clear(); loadedLevelName = ""; loadedLevel = 0; }
	}

	public struct RaycastHit
	{
		public Vector3 point, normal;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider != null ? collider.transform : null; } }
	}

	public static class Physics
	{
		public const int DefaultRaycastLayers = -5;
		// No physics is simulated: a ray hits nothing.
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers) { return false; }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance = Mathf.Infinity, int layerMask = DefaultRaycastLayers)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public struct LayerMask
	{
		static Dictionary<string, int> s_Layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
		public int value;
		public static implicit operator int(LayerMask m) { return m.value; }
		public static implicit operator LayerMask(int v) { return new LayerMask { value = v }; }
		// Built-in layers keep Unity's numbers; any other name gets the next free user layer (8..31), stable for the run.
		public static int NameToLayer(string layerName)
		{
			int l;
			if (s_Layers.TryGetValue(layerName, out l)) return l;
			if (s_Layers.Count >= 29) return -1;
			l = 8 + s_Layers.Count - 5;
			s_Layers[layerName] = l;
			return l;
		}
		public static string LayerToName(int layer)
		{
			foreach (KeyValuePair<string, int> p in s_Layers) if (p.Value == layer) return p.Key;
			return "";
		}
		public static int GetMask(params string[] layerNames)
		{
			int m = 0;
			foreach (string n in layerNames) { int l = NameToLayer(n); if (l >= 0) m |= 1 << l; }
			return m;
		}
	}

	public static class Resources
	{
		internal static Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
		public static Object Load(string path) { Object o; return s_Registered.TryGetValue(path, out o) ? o : null; }
		public static Object Load(string path, Type systemTypeInstance) { Object o = Load(path); return systemTypeInstance.IsInstanceOfType(o) ? o : null; }
		// Host: makes Load(path) return that object (a GameObject becomes a prefab).
		public static void Register(string path, Object o)
		{
			if (o is GameObject) Engine.MakePrefab((GameObject)o);
			s_Registered[path] = o;
		}
	}

	public enum RPCMode { Server = 0, Others = 1, All = 2, OthersBuffered = 5, AllBuffered = 6 }

	[AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public sealed class RequireComponent : Attribute
	{
		internal Type m_Type0, m_Type1, m_Type2;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
		public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
	}
}
