namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Passing true returns cached values at once; pass false to ask the server. The call returns a
	/// PendingResult, not the stats.
	/// </summary>
	public interface Stats
	{
		/// <summary>
		///  Asynchronously load the user's stats for the currently signed-in user.
		/// Results could be stale by as much as 24 hours.
		/// </summary>
		/// <param name="arg_GoogleApiClient_1"> A GoogleApiClient that is configured
		/// to support Games. The user must be signed into Google Play Games as part
		/// of the GoogleApiClient. </param>
		/// <param name="arg_bool_2"> A flag to indicate whether values should be
		/// refreshed now, or whether the cached values should be returned right away.
		/// If true, the cached values are returned, saving a round-trip to the
		/// server. </param>
		Com.Google.Android.Gms.Common.Api.PendingResult<Stats_LoadPlayerStatsResultObject> loadPlayerStats(Com.Google.Android.Gms.Common.Api.GoogleApiClient arg_GoogleApiClient_1, bool arg_bool_2);
	}
}
