// One prop of the props table (Data/props.json).
public class PropItem
{
	public int id;
	public string propName;
}
