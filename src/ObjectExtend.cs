using UnityEngine;
using System;
using System.Collections.Generic;
using System.Reflection;

/// <summary>
/// RPC between the game's objects and the server: objects registered by objid send with this.RPC and
/// receive the server's messages in their [RPC] methods.
/// </summary>
public static class ObjectExtend
{
	static Dictionary<int, GameObject> s_Objects = new Dictionary<int, GameObject>();

	public static void RegObject(GameObject go, int objid)
	{
		s_Objects[objid] = go;
	}

	public static void RPC(this MonoBehaviour mb, string name, RPCMode mode, params object[] args)
	{
		Netbase.Singleton.SendRPC(GetObjID(mb.gameObject), name, mode, args);
	}

	static int GetObjID(GameObject go)
	{
		foreach (KeyValuePair<int, GameObject> pair in s_Objects)
		{
			if (pair.Value == go)
			{
				return pair.Key;
			}
		}
		RoleAttributeBase role = go.GetComponent<RoleAttributeBase>();
		if (role && role.m_Player != null)
		{
			return role.m_Player.objid;
		}
		return -1;
	}

	/// <summary>
	/// A server message for objid: calls the [RPC] methods of that name on the object's components.
	/// </summary>
	public static void Dispatch(int objid, string name, object[] args)
	{
		GameObject go;
		if (!s_Objects.TryGetValue(objid, out go) || !go)
		{
			Debug.LogWarning("RPC " + name + " for unknown object " + objid);
			return;
		}
		foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>())
		{
			MethodInfo m = FindRPC(mb.GetType(), name, args.Length);
			if (m != null)
			{
				ParameterInfo[] ps = m.GetParameters();
				object[] values = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
				{
					values[i] = (args[i] is IConvertible && !ps[i].ParameterType.IsInstanceOfType(args[i])) ? Convert.ChangeType(args[i], ps[i].ParameterType) : args[i];
				}
				m.Invoke(mb, values);
			}
		}
	}

	static MethodInfo FindRPC(Type type, string name, int argCount)
	{
		for (Type t = type; t != typeof(MonoBehaviour); t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				if (m.Name == name && m.GetParameters().Length == argCount && m.IsDefined(typeof(UnityEngine.RPC), true))
				{
					return m;
				}
			}
		}
		return null;
	}
}
