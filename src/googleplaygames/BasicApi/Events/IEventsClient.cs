using GooglePlayGames.BasicApi;
using System;
using System.Collections.Generic;
namespace GooglePlayGames.BasicApi.Events
{
	/// <summary>
	/// A client for getting information on events and increasing the counter of an event.
	/// Events are traditionally used to count the number of times an action occurs in the game,
	/// though it is up to the game to determine the exact meaning.  Events are defined in the
	/// Developer's Console.
	/// </summary>
	/// <example>
	/// Code for Action Script:
	/// <code source="../examples/CodeSamples.cs" region="events_samples" lang="csharp"/>
	/// </example>
	public interface IEventsClient
	{
		/// <summary>
		/// Gets the list of events from the server or the local cache.
		/// </summary>
		/// <param name="callback">Callback for the list of events.</param>
		/// <param name="source">The source of the data - either cache or network</param>
		void FetchAllEvents(DataSource source, Action<ResponseStatus, List<IEvent>> callback);

		/// <summary>
		/// Gets the event with the given ID if it is a valid event from either the cache or network.
		/// </summary>
		/// <param name="eventId">Identifier for the event.</param>
		/// <param name="callback">Callback for being called with status if a valid event could not be found.</param>
		/// <param name="source">The source of the data - either cache or network</param>
		void FetchEvent(DataSource source, string eventId, Action<ResponseStatus, IEvent> callback);

		/// <summary>
		/// Increments the achievement of the event with the given eventID locally and then saves
		/// the information so that it can be uploaded to the server.
		/// </summary>
		/// <param name="eventId">Identifier for the event. Note that this id is different from the one used for leaderboards. It is a 15 character length id.</param>
		/// <param name="stepsToIncrement">Steps to increment.</param>
		void IncrementEvent(string eventId, uint stepsToIncrement);
	}
}
