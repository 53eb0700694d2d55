// The one-key trap layout in use: the one saved for the chosen map.
public class OneKeyTrapData
{
	public static int ms_MapId;

	public static void SetOneKeyTrapData(int mapId)
	{
		ms_MapId = mapId;
	}
}
