// How a monster goes to its target: along its linked points first, or straight.
public enum PathType
{
	PT_Path,
	PT_Direct,
}
