using System.Collections.Generic;

// The props table (Data/props.json).
public class PropItemHelper
{
	static List<PropItem> ms_Props = DataFile.Load<List<PropItem>>("props.json");

	// The prop with that id, or null.
	public static PropItem GetGamePropItem(int id)
	{
		return ms_Props.Find(p => p.id == id);
	}
}
