/// <summary>
/// Build settings: the version the game reports and where the game's server is.
/// </summary>
public static class GameConfig
{
	/// <summary>
	/// The game server's address (scheme, host and port, no trailing slash). The start and the tests
	/// point it at the server stand-in on this machine; the default reaches nothing.
	/// </summary>
	public static string ServerAddress = "http://127.0.0.1:0";

	public static string FormattedForAnalytics
	{
		get { return "1.0.0"; }
	}

	/// <summary>
	/// The A/B queries go to the game server.
	/// </summary>
	public static string ABConfigURL
	{
		get { return ServerAddress; }
	}
}
