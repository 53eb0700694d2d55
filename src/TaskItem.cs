// One of the user's tasks; GuideLoader.CheckGuideIDWithTask maps task ids and states to guide stages.
public class TaskItem
{
	public enum TaskItemState
	{
		TIS_Active,
		TIS_Complete,
		TIS_Reverted,
	}

	public int m_TaskID;
	public TaskItemState m_TaskState;
}
