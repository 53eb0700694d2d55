// Values shared across the screens: the tower-defence map chosen in the lobby.
public class GlobalData
{
	public static int ms_mapId;
}
