/*
 * Drives the title scene. Awake activates Google Play Games on Android and resets timeScale. Start
 * shows the main buttons if a language was saved, otherwise the language chooser. Start game opens
 * the difficulty panel. clickDiffi copies that difficulty's tuning from MySettings into
 * CommonStats, then loads Play, or HowTo first if the first-play key was never written. The
 * options, how-to, leaderboard and achievement buttons branch off the main buttons, and Escape
 * quits.
 */
using UnityEngine;
using UnityEngine.UI;

public class HomeControl : MonoBehaviour {
	public GameObject _Loading, _BTGroup, _ChooseLang, zomModel, _Difficulty, _Options;
	public LDBandACHI ldb;
	/// <summary>
	/// firstPlayKey is the same PlayerPrefs key HowTo writes when its pages are finished.
	/// </summary>
	private string scnPlay = "Play", scnHow = "HowTo", firstPlayKey = "firstTimePlay", langSave = "LanguageSaveKey";

	void Awake(){
		// Activating Play Games makes it the active Social platform on Android, which LDBandACHI's
		// Social calls then use.
		if (Application.platform == RuntimePlatform.Android) {
			// Activate the Google Play Games platform
			GooglePlayGames.PlayGamesPlatform.Activate ();
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
		}
		Time.timeScale = 1;
		// The model stays hidden until a language is known.
		zomModel.SetActive (false);
	}

	// Use this for initialization
	void Start () {
		_Difficulty.SetActive (false);
		_BTGroup.SetActive (false);
		if (PlayerPrefs.HasKey (langSave)) {
			int savedLang = PlayerPrefs.GetInt (langSave);
			// Restores the saved language into MySettings.langChoose, which other scenes read for
			// labels and fonts.
			MySettings.langChoose = savedLang;
			_BTGroup.SetActive (true);
			zomModel.SetActive (true);
		} else {
			_ChooseLang.SetActive (true);
		}
		
	}

	public void showOptions(){
		_BTGroup.SetActive (false);
		_Options.SetActive (true);
	}
	/// <summary>
	/// Used by both the first-run chooser and the options panel, so it hides both and saves the
	/// choice.
	/// </summary>
	public void pickALang(int id){
		_BTGroup.SetActive (false);
		PlayerPrefs.SetInt (langSave, id);
		MySettings.langChoose = id;
		_Options.SetActive (false);
		_ChooseLang.SetActive (false);
		_BTGroup.SetActive (true);
		zomModel.SetActive (true);
	}
	public void clickDiffi(int diffi){
		_Difficulty.SetActive (false);

		// Any value outside 0 to 2 leaves CommonStats unchanged but still loads a scene.
		if (diffi == 0) {
			CommonStats.rateOfWave = MySettings.rateOfWave_easy;
			// Arrays are assigned by reference, so CommonStats and MySettings then share the same
			// array objects.
			CommonStats.waveMinMax = MySettings.waveMinMax_easy;
			CommonStats.speedNormal = MySettings.speedNormal_easy;
			CommonStats.speedScare = MySettings.speedScare_easy;
			CommonStats.speedRun = MySettings.speedRun_easy;
			CommonStats.delayBetween = MySettings.delayBetween_easy;
			CommonStats.speedRateLevel = MySettings.speedRateLevel_easy;
			CommonStats.bossColor = MySettings.bossColor_easy;
			CommonStats.bossAnswerTime = MySettings.bossAnswerTime_easy;
			CommonStats.leaderboardid = MySettings.ldb_easy;
			CommonStats.bestScoreKey = MySettings.bestScoreKey_easy;
		} else if (diffi == 1) {
			CommonStats.rateOfWave = MySettings.rateOfWave_hard;
			CommonStats.waveMinMax = MySettings.waveMinMax_hard;
			CommonStats.speedNormal = MySettings.speedNormal_hard;
			CommonStats.speedScare = MySettings.speedScare_hard;
			CommonStats.speedRun = MySettings.speedRun_hard;
			CommonStats.delayBetween = MySettings.delayBetween_hard;
			CommonStats.speedRateLevel = MySettings.speedRateLevel_hard;
			CommonStats.bossColor = MySettings.bossColor_hard;
			CommonStats.bossAnswerTime = MySettings.bossAnswerTime_hard;
			CommonStats.leaderboardid = MySettings.ldb_hard;
			CommonStats.bestScoreKey = MySettings.bestScoreKey_hard;
		} else if (diffi == 2) {
			CommonStats.rateOfWave = MySettings.rateOfWave_hell;
			CommonStats.waveMinMax = MySettings.waveMinMax_hell;
			CommonStats.speedNormal = MySettings.speedNormal_hell;
			CommonStats.speedScare = MySettings.speedScare_hell;
			CommonStats.speedRun = MySettings.speedRun_hell;
			CommonStats.delayBetween = MySettings.delayBetween_hell;
			CommonStats.speedRateLevel = MySettings.speedRateLevel_hell;
			CommonStats.bossColor = MySettings.bossColor_hell;
			CommonStats.bossAnswerTime = MySettings.bossAnswerTime_hell;
			CommonStats.leaderboardid = MySettings.ldb_hell;
			CommonStats.bestScoreKey = MySettings.bestScoreKey_hell;
		}

		if (PlayerPrefs.HasKey (firstPlayKey)) {
			Application.LoadLevel (scnPlay);
		} else {
			// true tells HowTo to continue into Play after its last page instead of returning
			// home.
			MySettings.howAndPlay = true;
			_Options.SetActive (false);
			_BTGroup.SetActive (false);
			_Loading.SetActive (true);
			Application.LoadLevel (scnHow);
		}

		_Loading.SetActive (true);
	}

	public void showHowTo(){
		_Options.SetActive (false);
		_BTGroup.SetActive (false);
		// false makes HowTo return to scene 0 when its pages end.
		MySettings.howAndPlay = false;
		_Loading.SetActive (true);
		Application.LoadLevel (scnHow);
	}

	public void clickStartGame(){
		_Difficulty.SetActive (true);
		_BTGroup.SetActive (false);
	}

	public void clickLeader(){
		ldb.showTheLeaderBoard ();
	}
	public void clickAchi(){
		ldb.showAchievement ();
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown (KeyCode.Escape)) {
			Application.Quit();
		}
	}
}
