/// <summary>
/// The server's settings the client needs: the version of the asset bundles.
/// </summary>
public class ServerConfig
{
	public static ServerConfig Instance = new ServerConfig();
	public int version = 1;
}
