/// <summary>
/// The attributes of a character (player or companion).
/// </summary>
public class RoleAttribute : RoleAttributeBase
{
	public CharacterArrowTip m_ArrowTip;
}
