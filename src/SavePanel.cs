namespace OBVOBEX
{
	// A panel that is told to refresh itself when it is shown again.
	public abstract class SavePanel : AbsNode
	{
		public abstract void ResumeNotify();
	}
}
