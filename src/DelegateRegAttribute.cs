using System;

namespace OBVOBEX
{
	// Marks a window node's method as a handler of the event eventId: AWAKE handlers are registered from
	// the node's Awake on, ON_ENABLE handlers only while the node is enabled.
	[AttributeUsage(AttributeTargets.Method)]
	public class DelegateRegAttribute : Attribute
	{
		public enum InitType
		{
			AWAKE,
			ON_ENABLE,
		}

		public InitType initType;
		public object eventId;

		public DelegateRegAttribute(InitType initType, object eventId)
		{
			this.initType = initType;
			this.eventId = eventId;
		}
	}
}
