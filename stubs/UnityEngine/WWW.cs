// Stand-in for the Unity 4 engine (UnityEngine): WWW and AssetBundle; the host registers bundle contents by name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWW
	{
		internal static List<WWW> s_Pending = new List<WWW>();
		public string url { get; private set; }
		public bool isDone { get; private set; }
		public string error { get; private set; }
		public AssetBundle assetBundle { get; private set; }

		public WWW(string url)
		{
			this.url = url;
			s_Pending.Add(this);
		}

		// Completes the downloads started before this frame: a url ending with a registered name (query ignored) gives its bundle.
		internal static void Tick()
		{
			WWW[] all = s_Pending.ToArray();
			s_Pending.Clear();
			foreach (WWW w in all)
			{
				string path = w.url ?? "";
				int q = path.IndexOf('?');
				if (q >= 0) path = path.Substring(0, q);
				string best = null;
				foreach (string name in AssetBundle.s_Registered.Keys)
					if (path.EndsWith(name, StringComparison.Ordinal) && (best == null || name.Length > best.Length)) best = name;
				if (best != null) w.assetBundle = new AssetBundle { mainAsset = AssetBundle.s_Registered[best], name = best };
				else w.error = "not found: " + w.url;
				w.isDone = true;
			}
		}
	}

	public class AssetBundle : Object
	{
		internal static Dictionary<string, Object> s_Registered = new Dictionary<string, Object>();
		public Object mainAsset { get; internal set; }
		// The registered asset is the host's and stays alive after Unload.
		public void Unload(bool unloadAllLoadedObjects) { mainAsset = null; m_Destroyed = true; }

		// Host: a WWW whose url ends with name gets a bundle whose mainAsset is that object (a GameObject becomes a prefab).
		public static void Register(string name, Object mainAsset)
		{
			if (mainAsset is GameObject) Engine.MakePrefab((GameObject)mainAsset);
			s_Registered[name] = mainAsset;
		}
	}
}
