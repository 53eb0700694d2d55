using UnityEngine;
using OBVOBEX;

// Base of the UI windows: Awake, OnEnable and OnDisable reach the OnAwake, OnEnableIt and OnDisableIt
// hooks, and the node's [DelegateReg] methods are registered with WindowHelper for their events.
public abstract class UWindowNode : MonoBehaviour
{
	protected void Awake()
	{
		WindowHelper.RegNode(this, DelegateRegAttribute.InitType.AWAKE, true);
		OnAwake();
	}

	protected void OnEnable()
	{
		WindowHelper.RegNode(this, DelegateRegAttribute.InitType.ON_ENABLE, true);
		OnEnableIt();
	}

	protected void OnDisable()
	{
		WindowHelper.RegNode(this, DelegateRegAttribute.InitType.ON_ENABLE, false);
		OnDisableIt();
	}

	protected void OnDestroy()
	{
		WindowHelper.RegNode(this, DelegateRegAttribute.InitType.AWAKE, false);
	}

	public abstract void OnAwake();

	public abstract void OnEnableIt();

	public abstract void OnDisableIt();
}
