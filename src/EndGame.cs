/*
 * Shows the end-of-run screen. It compares zpa.zKilled with the stored best for the current
 * difficulty key and writes the labels in the chosen language. A new best is saved and, on Android
 * or iOS, posted to the leaderboard. On those platforms the run's kills are also added to the
 * lifetime total, and every kill achievement reached is unlocked. An interstitial ad is shown
 * last. Replay and quit destroy the interstitial before loading a scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndGame : MonoBehaviour {
	public Text txtScore, txtBest;
	public ZSpawn zpa;
	private string sKey;
	public Font[] tfont;
	public LDBandACHI ldb;
	private string lID;
	public admobOnly _AD;
	public admobAndALter _Alter;
	// Use this for initialization
	void Start () {
		// Resets timeScale so any slow-down or pause from play does not carry into this screen or
		// the next scene.
		Time.timeScale = 1;

		lID = CommonStats.leaderboardid;
		sKey = CommonStats.bestScoreKey;

		txtScore.font = tfont [MySettings.langChoose];
		txtBest.font = tfont [MySettings.langChoose];

		// Label arrays are indexed by MySettings.langChoose, so each one needs an entry for every
		// language value.
		string[] scoreLabel = new string[]{"ZOMBIE KILLED: ", "XÁC SỐNG: "};
		string[] bestLabel = new string[]{"best: ", "kỷ lục: "};
		string[] newBestLabel = new string[]{"new best score", "kỷ lục mới"};

		int scoreCurrent = zpa.zKilled;
		int bestScore = 0;
		if (PlayerPrefs.HasKey (sKey)) {
			bestScore = PlayerPrefs.GetInt(sKey);
		}
		// Only a strictly higher score counts as a new best. A tie shows the ordinary best line.
		if (scoreCurrent > bestScore) {
			txtScore.text = scoreLabel[MySettings.langChoose] + scoreCurrent.ToString();
			txtBest.text = newBestLabel[MySettings.langChoose];
			PlayerPrefs.SetInt(sKey, scoreCurrent);
			//Post high score to leaderboard
			if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
				ldb.postScoreToLeaderBoard(scoreCurrent,lID);
			}
		} else if(bestScore > 0){
			txtScore.text = scoreLabel[MySettings.langChoose] + scoreCurrent.ToString();
			txtBest.text = bestLabel[MySettings.langChoose] + bestScore.ToString();
		} else {
			string[] noScoreLabel = new string[]{"NO SCORE", "Không có thành tích"};
			txtScore.text = noScoreLabel [MySettings.langChoose];
		}

		//kill achievement
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
			int historyKill = 0;
			if(PlayerPrefs.HasKey(ACV.killKey)) {
				historyKill = PlayerPrefs.GetInt(ACV.killKey);
			}
			int newTotalKill = historyKill + scoreCurrent;
			PlayerPrefs.SetInt(ACV.killKey, newTotalKill);

			// Example: a total of 150 unlocks the first two IDs (20 and 100), then stops at 200.
			// Reached achievements are reported again every game.
			for (int i = 0; i < ACV.killStep.Length; i ++) {
				if (newTotalKill >= ACV.killStep [i]) {
					ldb.unlockAchievement (ACV.killAchiID [i]);
				} else {
					break;
				}
			}
		}

		_AD.showTheInter ();
	}
	
	public void onReplay(){
		_AD.destroyInter ();
		// Reloads the current scene, so the replay keeps the difficulty already stored in
		// CommonStats.
		Application.LoadLevel(Application.loadedLevel);
	}

	public void onQuit(){
		_AD.destroyInter ();
		Application.LoadLevel(0);
	}

	public void onLeader(){
		ldb.showSpecificLeaderBoard (lID);
	}
}
