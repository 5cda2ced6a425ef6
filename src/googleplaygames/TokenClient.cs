using System;
using GooglePlayGames.BasicApi;
namespace GooglePlayGames
{
	/// <summary>
	/// Retrieves account and token information for the signed-in player.
	/// </summary>
	internal interface TokenClient
	{
		string GetEmail();

		void GetEmail(Action<CommonStatusCodes, string> callback);

		string GetAccessToken();

		void GetIdToken(string serverClientId, Action<string> idTokenCallback);

		void SetRationale(string rationale);
	}
}
