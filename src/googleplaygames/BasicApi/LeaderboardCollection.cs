using System;
namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Type of collection for a request for leaderboard scores.  Currently
	/// either the public collection or the social collection.
	/// </summary>
	/// <remarks>The enumeration has an explicit cast that is valid to the native enum,
	/// see com.google.games.bridge.ComDotGoogleDotGamesBridgeLeaderboardCollection.h
	/// </remarks>
	public enum LeaderboardCollection
	{
		Public = 1,
		Social = 2
	}
}
