// The kind of a skill's piece, passed on with the push of RoleAttributeBase.DoMoveRelativePos.
public enum SkillPieceKind
{
	SPK_Null = 0,
}
