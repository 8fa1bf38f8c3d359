/// <summary>
/// Holds a log level, whose only value is Log, and a debug flag.
/// </summary>
public class Logs
{
	public enum Level
	{
		Log
	}

	public static Level m_Level;
	public static bool m_enableDebug;
}
