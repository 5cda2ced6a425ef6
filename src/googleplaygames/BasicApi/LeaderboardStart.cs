namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Refers to where inside of the leaderboard to start loading from when asking for scores.
	/// </summary>
	/// <remarks>The enumeration is designed to allow casting to a native version specified
	/// by the native client pInvoke mechanism.
	/// </remarks>
	public enum LeaderboardStart
	{
		/// <summary>
		/// Loads from the top of the leaderboard
		/// </summary>
		TopScores = 1,

		/// <summary>
		/// Load from the player's ranked position.
		/// </summary>
		PlayerCentered = 2
	}
}
