namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// The time span for which to retrieve scores.
	/// </summary>
	/// <remarks>This enumeration is defined with an explicit conversion to the native client
	/// classes according to the pattern defined in the native client.  To modify
	/// these enumerations, take a look at the ComDotGoogleDotGamesBridgeLeaderboardTimeSpan.h
	/// for corresponding classes.
	/// </remarks>
	public enum LeaderboardTimeSpan
	{
		Daily = 1,
		Weekly = 2,
		AllTime = 3
	}
}
