/*
 * Handles a click on this object by sending at most one mask notification, chosen by mask, then
 * deactivating parent or passing it to ModelPools.Destroy.
 */
using UnityEngine;

public class CloseNothingToDo : MonoBehaviour {
	public GameObject parent;
	public enum CloseMask{
		None,
		Mask,
		MaskCollider,
	}
	public CloseMask mask;
	
	public bool isHidden = true;
	
	void Awake(){
		// Plain assignment replaces any click handler already set on this object's listener.
		UIEventListener.Get(gameObject).onClick = OnBackClick;
	}
	public void OnBackClick(GameObject obj){
		// With CloseMask.None, no notification is sent and only the parent step runs.
		if(mask == CloseMask.Mask){
			WindowHelper.SendNotifyEvent(GameEnum.ACTIVE.OPEN_MASK_TIP, null, false);
		}else 	if(mask == CloseMask.MaskCollider){
			WindowHelper.SendNotifyEvent(GameEnum.ACTIVE.OPEN_MASK_COLLIDER, null, false);
		}
		if(isHidden){
			parent.SetActive(false);
		}else{
			ModelPools.Destroy(parent);
		}
	}
}
