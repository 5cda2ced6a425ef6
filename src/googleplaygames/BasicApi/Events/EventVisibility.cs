namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// Visibility privilege of an event. Made visible events are able to be updated and
	/// viewed by other players.
	/// </summary>
	public enum EventVisibility
	{
		Hidden = 1,
		Revealed
	}
}
