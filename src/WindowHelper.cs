using System;
using System.Collections.Generic;
using System.Reflection;
using OBVOBEX;

// The UI event bus: the [DelegateReg] methods of the window nodes, by event key.
public class WindowHelper
{
	class Handler
	{
		public UWindowNode node;
		public MethodInfo method;
	}

	static Dictionary<object, List<Handler>> ms_Handlers = new Dictionary<object, List<Handler>>();

	// Registers (or, reg false, removes) the node's handlers of that init type.
	public static void RegNode(UWindowNode node, DelegateRegAttribute.InitType initType, bool reg)
	{
		for (Type t = node.GetType(); t != typeof(UWindowNode); t = t.BaseType)
		{
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
			{
				DelegateRegAttribute attr = m.GetCustomAttribute<DelegateRegAttribute>();
				if (attr == null || attr.initType != initType)
				{
					continue;
				}
				List<Handler> list;
				if (!ms_Handlers.TryGetValue(attr.eventId, out list))
				{
					list = new List<Handler>();
					ms_Handlers[attr.eventId] = list;
				}
				list.RemoveAll(h => h.node == node && h.method == m);
				if (reg)
				{
					list.Add(new Handler { node = node, method = m });
				}
			}
		}
	}

	// Calls every handler of eventId whose node's target mark equals mark (a null mark reaches all),
	// passing args; missing args take the parameter's default.
	public static void SendNotifyEvent(Enum eventId, Enum mark, params object[] args)
	{
		List<Handler> list;
		if (!ms_Handlers.TryGetValue(eventId, out list))
		{
			return;
		}
		foreach (Handler h in list.ToArray())
		{
			if (h.node == null || !list.Contains(h))
			{
				continue;
			}
			if (null != mark)
			{
				AbsNode absNode = h.node as AbsNode;
				if (null == absNode || !mark.Equals(absNode.GetTargetMark()))
				{
					continue;
				}
			}
			ParameterInfo[] ps = h.method.GetParameters();
			object[] callArgs = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++)
			{
				if (null != args && i < args.Length)
				{
					callArgs[i] = args[i];
				}
				else if (ps[i].HasDefaultValue)
				{
					callArgs[i] = ps[i].DefaultValue;
				}
				else if (ps[i].ParameterType.IsValueType)
				{
					callArgs[i] = Activator.CreateInstance(ps[i].ParameterType);
				}
			}
			h.method.Invoke(h.node, BindingFlags.DoNotWrapExceptions, null, callArgs, null);
		}
	}
}
