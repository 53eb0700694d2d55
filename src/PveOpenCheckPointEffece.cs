/*
 * Plays the unlock effect. On PVE_OPEN_MAP_EFFECT it moves itself over the sending tile, shows its
 * child, and hides it again after the particle system's play time.
 */
using UnityEngine;
using OBVOBEX;
/// <summary>
/// 关卡开启后的转动的链条和解锁喔的那个转动的
/// </summary>
public class PveOpenCheckPointEffece : UWindowNode
{
    public GameObject child;
    public ParticleSystem ps;

    public override void OnAwake()
    {
    }

    public override void OnEnableIt()
    {
    }

    public override void OnDisableIt()
    {

    }

    [DelegateReg(DelegateRegAttribute.InitType.AWAKE, LobbyEnum.LOBBY_MAP.PVE_OPEN_MAP_EFFECT)]
    void SetSelectStatus(Transform trans,Transform parent)
    {
        Vector3 pos = trans.localPosition;
        // The tile's local position is offset by its parent's, and this object keeps its own z.
        pos.x += parent.localPosition.x;
        pos.y += parent.localPosition.y;
        pos.z = transform.localPosition.z;
        transform.localPosition = pos;
        child.SetActive(true);
        // Example: a delay of 0.5 and a duration of 1.5 hide the child after 2.25 seconds.
        this.Invoke("PlayOver", ps.startDelay + ps.duration + 0.25f);
    }

    void PlayOver()
    {
        child.SetActive(false);
    }
}
