// Stand-in for the Unity 4 engine (UnityEngine): Debug, PlayerPrefs, Application, Physics, LayerMask, the RPC and HideInInspector attributes, RPCMode.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Debug
	{
		public static void Log(object message) { Console.Out.WriteLine(message); }
		public static void LogWarning(object message) { Console.Out.WriteLine("Warning: " + message); }
		public static void LogError(object message) { Console.Out.WriteLine("Error: " + message); }
		public static void LogException(Exception exception) { Console.Out.WriteLine("Exception: " + exception); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, int> s_Prefs = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { int v; return s_Prefs.TryGetValue(key, out v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { s_Prefs[key] = value; }
		public static void DeleteAll() { s_Prefs.Clear(); }
	}

	public static class Application
	{
		public static bool isWebPlayer { get { return false; } }
	}

	public struct RaycastHit { }

	public static class Physics
	{
		// No physics is simulated: a ray hits nothing.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			hitInfo = new RaycastHit();
			return false;
		}
	}

	public struct LayerMask
	{
		static Dictionary<string, int> s_Layers = new Dictionary<string, int> { { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 } };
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
	}

	public enum RPCMode { Server = 0, Others = 1 }

	[AttributeUsage(AttributeTargets.Method)] public sealed class RPC : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
}
