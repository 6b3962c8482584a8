using UnityEngine;

/// <summary>
/// Google Play Games identifiers for leaderboards and achievements, with one leaderboard per game
/// mode. The values have to match the IDs registered for the game.
/// </summary>
public static class GPSID {
	/// <summary>
	/// Leaderboard for the one-suit mode. The two- and four-suit ones are further down.
	/// </summary>
	public const string leaderboard_1_palo_de_cartas = "LEADERBOARD_1_PALO_ID";
	
	/**
	 * Identificador del achievement "Jugar una partida de '2 palo de cartas'"
	 */
	public const string achievement_acabar_1_partida_2_palos_de_cartas = "ACHIEVEMENT_1_PARTIDA_2_PALOS_ID";
	
	/**
	 * Identificador del achievement "Jugar una partida de '1 palo de cartas'"
	 */
	public const string achievement_acabar_1_partida_1_palo_de_cartas = "ACHIEVEMENT_1_PARTIDA_1_PALO_ID";
	
	/**
	 * Identificador del achievement "Jugar 5 partides de '1 palo de cartas'"
	 */
	public const string achievement_acabar_5_partidas_1_palo_de_cartas = "ACHIEVEMENT_5_PARTIDAS_1_PALO_ID";
	
	/**
	 * Identificador del achievement "Jugar una partida de '4 palos de cartas'"
	 */
	public const string achievement_acabar_1_partida_4_palos_de_cartas = "ACHIEVEMENT_1_PARTIDA_4_PALOS_ID";
	

	/**
	 * Identificador del achievement "Jugar 5 partides de '2 palos de cartas'"
	 */
	public const string achievement_acabar_5_partidas_2_palos_de_cartas = "ACHIEVEMENT_5_PARTIDAS_2_PALOS_ID";
	
	/**
	 * Identificador de la leaderboard "Ranking partida de '2 palos de cartas'"
	 */
	public const string leaderboard_2_palos_de_cartas = "LEADERBOARD_2_PALOS_ID";
	
	/**
	 * Identificador de la leaderboard "Ranking partida de '4 palos de cartas'"
	 */
	public const string leaderboard_4_palos_de_cartas = "LEADERBOARD_4_PALOS_ID";
}
