namespace Com.Google.Android.Gms.Games.Stats
{
	/// <summary>
	/// Snapshot of one player's statistics, reached through
	/// Stats_LoadPlayerStatsResult.getPlayerStats(). Several float getters may hold -1.0f when
	/// there is no data, so test for it before averaging, comparing or showing them. Probabilities
	/// are fractions from 0 to 1. getTotalSpendNext28Days is in the locale's currency, so amounts
	/// from different locales cannot be added.
	/// </summary>
	public interface PlayerStats
	{
		/// <summary>
		///  Returns the player's average session length in minutes.
		/// 
		/// May return -1.0f if there is not enough information about the player to
		/// determine the player's average session length.
		/// </summary>
		/// <returns> The player's average session length. </returns>
		float getAverageSessionLength();
		
		/// <summary>
		///  Returns the probability, as a percentage, that the player will stop
		/// playing. For example, 0.5f means that there is a 50% probability that the
		/// player will stop playing.
		/// 
		/// May return -1.0f if there is not enough information about the player to
		/// determine the player's churn probability.
		/// </summary>
		/// <returns> The player's churn probability, as a percentage. </returns>
		float getChurnProbability();
		
		/// <summary>
		///  Returns the number of days since the player's last play.
		/// </summary>
		/// <returns> The number of days since the player last played. </returns>
		int getDaysSinceLastPlayed();
		
		/// <summary>
		///  Returns the number of IAPs purchased for sale in the application's cash
		/// shop.
		/// </summary>
		/// <returns> The number of purchases made by the player. </returns>
		int getNumberOfPurchases();
		
		/// <summary>
		///  Returns the number of game sessions completed by the player.
		/// </summary>
		/// <returns> The number of sessions the player completed. </returns>
		int getNumberOfSessions();
		
		/// <summary>
		///  Returns the percentage of users that have played fewer sessions than this
		/// player over the lifetime of the application.
		/// 
		/// May return -1.0f if there is not enough information about the player to
		/// determine the player's session percentile.
		/// </summary>
		/// <returns> The player's session percentile, as a percentage. </returns>
		float getSessionPercentile();
		
		/// <summary>
		///  Returns the percentage of users that have spent less money on your game
		/// in the application's cash shop than this player over the lifetime of the
		/// application.
		/// 
		/// May return -1.0f if there is not enough information about the player to
		/// determine the player's spend percentile.
		/// </summary>
		/// <returns> The player's spend percentile, as a percentage. </returns>
		float getSpendPercentile();
		
		/// <summary>
		///  Returns the probability, as a percentage, that the user will make at
		/// least one purchase in the next 28 days. For example, 0.5f means that
		/// there is a 50% probability that the player will make at least one
		/// purchase in the next 28 days.
		/// 
		/// May return -1.0f if there is not enough information about the player to
		/// determine the probability that the player will make a purchase.
		/// </summary>
		/// <returns> The probability that a player will make a purchase. </returns>
		float getSpendProbability();
		
		/// <summary>
		///  Returns the probability, as a percentage, that the user will spend more
		/// than the average spender in the next 28 days. For example, 0.5f means
		/// that there is a 50% probability that the player will spend more than the
		/// average spender in the next 28 days.
		/// 
		/// May return -1.0f if there is not enough information about the player to
		/// determine the probability that the player will spend more than the
		/// average spender.
		/// </summary>
		/// <returns> The probability that the player will spend more than the
		/// average spender. </returns>
		float getHighSpenderProbability();
		
		/// <summary>
		///  Returns the amount of money, in the currency for the application's locale,
		/// that you can expect this user to spend on the cash shop in the next 28
		/// days.
		///
		/// May return -1.0f if there is not enough information about the player to
		/// determine the player's next 28 days.
		/// </summary>
		/// <returns> The expected amount of money, in the local currency, that you
		/// can expect the user to spend in the next 28 days. </returns>
		float getTotalSpendNext28Days();
	}
}
