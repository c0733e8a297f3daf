/*
 * Static values shared across scenes. HomeControl.clickDiffi overwrites the tuning fields with the
 * MySettings values for the chosen difficulty. The rest are animation clip names and their
 * durations.
 */
using UnityEngine;

public class CommonStats{
	public static float attackPosi = -1.5f, pausedTime;
	public static float[] spawnX = new float[]{-6,-5, -4,-3,-2,-1,0,1,2,3,4,5,6};
	/// <summary>
	/// Filled by ChooseSkill in the order skills were picked.
	/// </summary>
	public static int[] chosenSkill = new int[3];
	public static float normalTimeScale = 1;
	
	public static float rateOfWave = 0.8f;
	/// <summary>
	/// Two-element {min, max} pair, like delayBetween and the speed arrays.
	/// </summary>
	public static int[] waveMinMax = new int[]{2,5};
	public static float[] delayBetween = new float[]{0.7f, 1.2f};
	public static float speedRateLevel = 0.02f;
	/// <summary>
	/// bossColor and bossAnswerTime both have five entries and are replaced together when a
	/// difficulty is chosen.
	/// </summary>
	public static int[] bossColor = new int[]{4,6,6,8,8};
	public static float[] bossAnswerTime = new float[]{4f,4f,3f,3f,2f};
	/// <summary>
	/// Stays empty until a difficulty is chosen. EndGame posts to and shows the leaderboard with
	/// this id.
	/// </summary>
	public static string leaderboardid = string.Empty;
	/// <summary>
	/// This default equals MySettings.bestScoreKey_easy, so before any difficulty is picked, best
	/// scores go to the easy slot.
	/// </summary>
	public static string bestScoreKey = "BestScoreEasy";

	//animation
	public static string anim_burrowUp = "burrowUp";
	public static float dura_burrowUp = 3.09f;
	
	public static string anim_idle = "idle_scratchHead";
	public static float dura_idle = 1.2f;
	
	public static string anim_dance = "danceThriller";
	public static float dura_dance = 4f;
	
	public static string[] animMove0 = new string[]{"crouchMove","simpleWalk","shamble","funnyWalk"};
	public static string[] animMove1 = new string[]{"shamble","shamble","simpleWalk","funnyWalk", "crouchMove","crouchMove", "run"};
	public static string[] animMove2 = new string[]{"simpleWalk","shamble","shamble","funnyWalk", "crouchMove","crouchMove","crouchMove", "run","run", "run"};
	public static float[] speedNormal = new float[]{0.8f, 1.1f};
	public static float[] speedScare = new float[]{1f, 1.4f};
	public static float[] speedRun = new float[]{1.5f, 2f};
	
	/// <summary>
	/// Parallel to duraFall: duraFall[i] belongs to animFall[i].
	/// </summary>
	public static string[] animFall = new string[]{"fallToBack","fallToFace"};
	public static float[] duraFall = new float[]{0.27f,0.28f};
	
	public static string[] animAttack = new string[]{"attack1","attack2"};
	
	public static string[] animHit = new string[]{"hit1", "hit2"};
	
	public static string anim_jump = "jump";
	public static float dura_jump = 0.29f;
}
