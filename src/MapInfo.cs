// One map of the maps table (Data/maps.json): desc holds a text for each difficulty (EASY, NORMAL, HARD),
// openLvl the level that opens it, prop the id of the prop an instance needs.
public class MapInfo
{
	public int id;
	public string name;
	public string openLvl;
	public string prop;
	public string[] desc;
}
