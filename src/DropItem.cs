// One entry of the drops table (Data/drops.json): the prop ids it drops, from difficulty hard up.
public class DropItem
{
	public int hard;
	public int[] itemId;
}
