namespace GooglePlayGames.BasicApi
{
	/// <summary>
	/// Defines where data should be gotten from.
	/// </summary>
	/// <remarks>The enumeration is defined in a way where casting is valid.  The values
	/// directly convert to the equivalent C++ enumeration in 
	/// com::google::play_games_sdk::api::common::DataSource.
	/// </remarks>
	public enum DataSource
	{
		/// <summary>
		/// Read data from the cache and then the network.
		/// </summary>
		ReadCacheOrNetwork = 0,

		/// <summary>
		/// Get the data from the network only.
		/// </summary>
		ReadNetworkOnly = 1,
	}
}
