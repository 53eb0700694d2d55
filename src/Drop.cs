using System.Collections.Generic;

// The drops table (Data/drops.json).
public class Drop
{
	static List<DropItem> ms_Drops = DataFile.Load<List<DropItem>>("drops.json");

	// Every entry that can drop at that difficulty.
	public static List<DropItem> GetAllCanDropItemList(int hard)
	{
		return ms_Drops.FindAll(d => d.hard <= hard);
	}
}
