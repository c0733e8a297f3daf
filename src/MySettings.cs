using UnityEngine;

public class MySettings{
	//Language
	public static int langChoose = 0; // 0 == en; 1 == vie

	//when clic to play, it will goto to guide scene if this is true
	public static bool howAndPlay = true;

	//Easy setting
	//change rate of the game - each quest will call new wave or not
	public static float rateOfWave_easy = 0.5f;
	//change the amount of wave - with 2 numbers: 0 is min and 1 is max
	public static int[] waveMinMax_easy = new int[]{2,5};
	//change speed of zom wave
	public static float[] speedNormal_easy = new float[]{0.6f, 1f};
	public static float[] speedScare_easy = new float[]{0.9f, 1.2f};
	public static float[] speedRun_easy = new float[]{1.1f, 1.6f};
	//change the delay time between each zom in a wave
	public static float[] delayBetween_easy = new float[]{0.7f, 1.2f};
	//change the speed rate of level
	public static float speedRateLevel_easy = 0.02f;
	//change the amount of question of Boss zom
	public static int[] bossColor_easy = new int[]{4,4,6,6,8};
	public static float[] bossAnswerTime_easy = new float[]{7f,6f,8f,8f,10f}; //the length of time for each question
	//Change best score key - for each difficult
	public static string bestScoreKey_easy = "BestScoreEasy";
	//google play game -Change leaderboard id - for each difficult
	public static string ldb_easy = "LEADERBOARD_ID_EASY";

	//Hard settings
	public static float rateOfWave_hard = 0.8f;
	public static int[] waveMinMax_hard = new int[]{3,6};
	public static float[] speedNormal_hard = new float[]{0.8f, 1.1f};
	public static float[] speedScare_hard = new float[]{1f, 1.4f};
	public static float[] speedRun_hard = new float[]{1.5f, 2f};
	public static float[] delayBetween_hard = new float[]{0.4f, 0.8f};
	public static float speedRateLevel_hard = 0.06f;
	public static int[] bossColor_hard = new int[]{4,6,6,8,8};
	public static float[] bossAnswerTime_hard = new float[]{4f,5f,4.5f,7f,6f};
	public static string bestScoreKey_hard = "BestScoreHard";
	public static string ldb_hard = "LEADERBOARD_ID_HARD";

	//Hell setting
	public static float rateOfWave_hell = 1.2f;
	public static int[] waveMinMax_hell = new int[]{7,12};
	public static float[] speedNormal_hell = new float[]{1.2f, 1.4f};
	public static float[] speedScare_hell = new float[]{1.4f, 1.7f};
	public static float[] speedRun_hell = new float[]{2f, 2.6f};
	public static float[] delayBetween_hell = new float[]{0.2f, 0.6f};
	public static float speedRateLevel_hell = 0.08f;
	public static int[] bossColor_hell = new int[]{6,6,8,8,8};
	public static float[] bossAnswerTime_hell = new float[]{4.5f,4f,6f,5.8f,5.5f};
	public static string bestScoreKey_hell = "BestScoreHell";
	public static string ldb_hell = "LEADERBOARD_ID_HELL";
}
