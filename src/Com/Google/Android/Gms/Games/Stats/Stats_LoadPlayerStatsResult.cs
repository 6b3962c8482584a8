namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// getStatus() from Result tells why getPlayerStats() came back null.
	/// </summary>
	public interface Stats_LoadPlayerStatsResult : Com.Google.Android.Gms.Common.Api.Result
	{
		/// <summary>
		///  Returns the <see cref="PlayerStats"/> if the request was
		/// successful; null otherwise.
		/// </summary>
		/// <returns> The player's statistics. </returns>
		Com.Google.Android.Gms.Games.Stats.PlayerStats getPlayerStats();
	}
}
