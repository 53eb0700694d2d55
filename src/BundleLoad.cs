using UnityEngine;

/// <summary>
/// Loads asset bundles by path.
/// </summary>
public class BundleLoad
{
	// The version goes in the query so that a new version is not read from a cache.
	public static WWW GetAssetBundle(string path, int version, bool isCache)
	{
		return new WWW(path + "?v=" + version);
	}
}
