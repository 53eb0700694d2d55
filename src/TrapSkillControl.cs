using UnityEngine;

/// <summary>
/// The trap-setting skills of a character (the tower-defence traps).
/// </summary>
public class TrapSkillControl : MonoBehaviour
{
}
