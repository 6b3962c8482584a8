namespace Com.Google.Android.Gms.Common.Api
{
	/// <summary>
	/// Base of every async result. Stats_LoadPlayerStatsResult extends it.
	/// </summary>
	public interface Result
	{
		/// <summary>
		///  Returns status of the result. </summary>
		/// <returns> The details of how the method call succeeded or failed. </returns>
		Com.Google.Android.Gms.Common.Api.Status getStatus();
	}
}
