/*
 * Syncs an automaton's position and facing over Unity's legacy RPC networking. On the owner side,
 * when position or rotation changes, Update sends PlayerMesh's signed angle as an integer together
 * with the position, at most once every 0.2 seconds. Other clients store these in
 * RPC_OnDirectionInputChanged as TargetPos and TargetRot. In their Update, MoveAutomaton moves
 * toward those targets.
 */
using UnityEngine;

public class AutomatonOperateDriving : MonoBehaviour
{
    private CharacterController CC;
    private RoleAttribute Ra;
    private Transform PlayerMesh;

    [RPC]
    void RPC_OnDirectionInputChanged(int directionInput, Vector3 pos, Quaternion rot)
    {
        this.TargetPos = pos;
        // The angle arrives multiplied by 10000. Example: 305000 / 10000 = 30.5 degrees.
        float worldspaceTurnAmount = ((float)directionInput) / 10000;
        if (worldspaceTurnAmount != 0)
        {
            TargetRot = Quaternion.AngleAxis(worldspaceTurnAmount, PlayerMesh.up);
        }
        else
        {
            TargetRot = Quaternion.identity;
        }
    }

    Vector3 TargetPos =  new Vector3();
    Quaternion TargetRot = new Quaternion() ;

    void MoveAutomaton()
    {
        // The fixed factor of 0.1 per frame means it covers a tenth of the remaining distance each
        // frame. For example, 10 away becomes 9 after one frame, so how fast it catches up depends
        // on the frame rate.
        PlayerMesh.rotation = Quaternion.Lerp(PlayerMesh.rotation, TargetRot, 0.1f);
        transform.position = Vector3.Lerp(transform.position, TargetPos, 0.1f);

        
    }

    [RPC]
    void RPC_OnCharacterTurnX(Vector3 pos, Quaternion rot)
    {
    }

    void Start()
    {
        PlayerMesh = transform.FindChild("PlayerMesh");
        CC = GetComponent<CharacterController>();
        Ra = GetComponent<RoleAttribute>();
    }

    Quaternion LastRotation = Quaternion.identity;
    Vector3 LastPosition;
    //每自动的时候的同步
    void Update()
    {
        if (Ra.RobotIsMine())
        {
            // A move without a turn is sent too, since the message carries the position.
            if (LastRotation != transform.rotation || LastPosition != transform.position)
            {
                if (!m_IsSendTurn)
                {
                    m_IsSendTurn = true;
                    // Sends at most once every 0.2 seconds while the rotation or position keeps changing.
                    Invoke("ResetSendTurn", 0.2f);
                    if (PlayerMesh != null)
                    {
                        float value = 0;
                        // Quaternion.Angle has no sign (0 to 180), so the sign of y * w picks the
                        // turning direction.
                        if (PlayerMesh.rotation.y * PlayerMesh.rotation.w >= 0)
                        {
                            value = Quaternion.Angle(PlayerMesh.transform.rotation, Quaternion.identity);
                        }
                        else
                        {
                            value = -Quaternion.Angle(PlayerMesh.transform.rotation, Quaternion.identity);
                        }
                        this.RPC("RPC_OnDirectionInputChanged", RPCMode.Others, (int)(value * 10000), transform.position, transform.rotation);
                        // Only what was sent counts as handled, so a change during the wait goes
                        // out after it.
                        LastRotation = transform.rotation;
                        LastPosition = transform.position;
                    }
                    else
                    {
                        // If the mesh is not there yet, it looks again and sends on a later frame.
                        PlayerMesh = transform.FindChild("PlayerMesh");
                    }
                }
            }
        }
        else
        {
            MoveAutomaton();
        }
    }

    bool m_IsSendTurn;
    void ResetSendTurn()
    {
        m_IsSendTurn = false;
    }
}
