using System;

namespace OBVOBEX
{
	// A window node with a target mark: WindowHelper.SendNotifyEvent with a mark reaches only the nodes
	// whose GetTargetMark() equals it.
	public abstract class AbsNode : UWindowNode
	{
		public abstract Enum GetTargetMark();
	}
}
