/*
 * Keys and achievement IDs for tracking kills across all runs. killStep and killAchiID are
 * parallel arrays. EndGame adds each run's kills to a stored total and unlocks every achievement
 * whose threshold that total reaches.
 */
using UnityEngine;

public class ACV{
	/// <summary>
	/// PlayerPrefs key for the running kill total across all runs, which EndGame adds to at the end
	/// of each game on mobile.
	/// </summary>
	public static string killKey = "HistoryZombieKilled";
	/// <summary>
	/// Thresholds must stay ascending, because EndGame stops checking at the first one not reached.
	/// Entry i pairs with killAchiID[i].
	/// </summary>
	public static float[] killStep = new float[] {20f,100f,200f,500f,1000f,2000f,5000f};

	public static string achievementIHaveFinger = "ACHIEVEMENT_ID_KILL_1";
	public static string achievementWarmFinger = "ACHIEVEMENT_ID_KILL_2";
	public static string achievementFingerLand = "ACHIEVEMENT_ID_KILL_3";
	public static string achievement10FingersLater = "ACHIEVEMENT_ID_KILL_4";
	public static string achievementFingerOfTheDead = "ACHIEVEMENT_ID_KILL_5";
	public static string achievementFingerWarZ = "ACHIEVEMENT_ID_KILL_6";
	public static string achievementIAmLegend = "ACHIEVEMENT_ID_KILL_7";

	/// <summary>
	/// Must keep the same length and order as killStep, since both are read with the same index.
	/// </summary>
	public static string[] killAchiID = new string[]{achievementIHaveFinger, achievementWarmFinger,
		achievementFingerLand, achievement10FingersLater, achievementFingerOfTheDead, 
		achievementFingerWarZ, achievementIAmLegend};

	public static string achievementDancingKing = "ACHIEVEMENT_ID_DANCING_KING";
	public static string achievementImInvisible = "ACHIEVEMENT_ID_INVISIBLE";
	public static string achievementTrapMaster = "ACHIEVEMENT_ID_TRAP_MASTER";
	public static string achievementPyromancer = "ACHIEVEMENT_ID_PYROMANCER";
	public static string achievementTapTapRevenge = "ACHIEVEMENT_ID_TAP_TAP_REVENGE";

} 
