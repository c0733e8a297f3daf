/*
 * Runs one play scene through its states and drives the other components from here. Start enters
 * Preing, which shows the loading panel and asks ZSpawn to preload its pool. onPreloadComplete
 * swaps in the skill chooser, and StartTheGame switches to Playing, loads each SkillLoader and
 * starts spawning. The static gState is shared with other components, and pausing sets the time
 * scale to 0. onHit counts down five lives and ends in GameOver, while the boss methods only
 * toggle the controls and the skill panel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class GameControl : MonoBehaviour
{
	public enum GameState{
		Preing,
		Playing,
		Pausing,
		GameOver
	}
	
	/// <summary>
	/// Static, so other components read it without a reference; SkillLoader.Update refills only
	/// while it is Playing. Start replaces this initial value with Preing.
	/// </summary>
	public static GameState gState = GameState.Playing;
	
	public GameObject _gstControl;
	
	public GameObject _loading;
	public GameObject _pause;
	public GameObject _gameover;
	public GameObject _playUI;
	
	public GameObject _ChooseSkill;
	public GameObject _ctnSkill;
	
	public PlayAudioClips theBGM;
	
	public ZSpawn zControl;
	private float timeOnPause;
	
	public Image[] hth;
	public GameObject bloodWall;
	
	public SkillLoader[] sLoader;
	
	public bool imInvicible;
	
	public admobOnly _AD;
	public admobAndALter _Alter;
	
	// Use this for initialization
	void Start () {
		// Time.timeScale persists across scene loads, so a quit or retry from the pause menu would
		// otherwise leave the reloaded scene frozen at 0.
		Time.timeScale = 1;
		onChangeState(GameState.Preing);
		
		_AD.gameObject.SetActive(true);
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			
			// Escape only acts in Preing, where it leaves for scene 0, and in Playing, where it
			// pauses; it is ignored while paused or after game over.
			if(gState == GameState.Preing){
				_AD.destroyInter();
				Application.LoadLevel(0);
			}
			
			if(gState == GameState.Playing){
				onPause();
			}
		}
	}
	
	public void onPreloadComplete()
	{
		_loading.SetActive(false);
		_ChooseSkill.SetActive(true);
	}
	
	public void StartTheGame()
	{
		_ChooseSkill.SetActive(false);
		onChangeState(GameState.Playing);
		for(int i = 0; i < sLoader.Length; i++){
			// Loader i takes chosenSkill[i], so chosenSkill needs at least sLoader.Length entries;
			// loadTheSkill runs before gameStart starts that loader's refill timer.
			sLoader[i].loadTheSkill(CommonStats.chosenSkill[i]);
		   	sLoader[i].gameStart();
		}
		_ctnSkill.SetActive(true);
		zControl.startTheGame();
	}
	
	private void onChangeState(GameState changeTo){
		// The state is stored before the switch, and GameOver has no case here.
		gState = changeTo;
		switch(gState){
		case GameState.Preing:{
				Time.timeScale = CommonStats.normalTimeScale;
				
				_gstControl.SetActive(false);
				_playUI.SetActive(false);
				
				_pause.SetActive(false);
				_gameover.SetActive(false);
				_ChooseSkill.SetActive(false);
				_loading.SetActive(true);
				
				zControl.preloadPool();
				break;
			}
		case GameState.Pausing:{
				// A time scale of 0 freezes scaled time, and timeOnPause records when the pause
				// began for onResume to measure.
				Time.timeScale = 0f;
				
				_playUI.SetActive(false);
				
				_gstControl.SetActive(false);
				_playUI.SetActive(false);
				_pause.SetActive(true);
				timeOnPause = Time.time ;
				_AD.showTheInter();
				break;
			}
		case GameState.Playing:{
				Time.timeScale = CommonStats.normalTimeScale;
				
				_loading.SetActive(false);
				_gstControl.SetActive(true);
				_playUI.SetActive(true);
				_pause.SetActive(false);
				break;
			}
		}	
	}
	
	/// <summary>
	/// Each hit dims the heart at the new count: the first hit dims hth[4], the fifth dims hth[0]
	/// and ends the game, so hth needs at least five images.
	/// </summary>
	private int myLife = 5;
	
	public void onHit()
	{
		if(myLife > 0){
			// While imInvicible is set, hits are ignored completely and cost no life.
			if(imInvicible == false){
				myLife--;
				hth[myLife].color = new Color(1,1,1, 0.5f);
				if(myLife <= 0){
					
					_gstControl.SetActive(false);
					
					// Set directly rather than through onChangeState, so no panels switch here;
					// makeGameOver shows the game-over panel later.
					gState = GameState.GameOver;
					
					_playUI.SetActive(false);
					CFX_SpawnSystem.GetNextObject(bloodWall, true);
					StartCoroutine(makeGameOver());
				}
			}
		}
	}
	
	IEnumerator makeGameOver()
	{
		theBGM.makeFadeOut(2f, true);
		// This delay uses scaled time, so the spawner stops and the game-over panel appears 0.6
		// seconds after the fade-out starts.
		yield return new WaitForSeconds(0.6f);
		
		zControl.gamesOver();
		
		_gameover.SetActive(true);
	}
	
	public void timeForBoss()
	{
		//change state to boss

		_gstControl.SetActive(false);
		for(int i = 0; i < sLoader.Length; i++){
		   	sLoader[i].holdForBoss();
		}
		_ctnSkill.SetActive(false);
	}
	
	public void killedBoss()
	{
		//return state to normal
		_gstControl.SetActive(true);
		_ctnSkill.SetActive(true);
	}
	
	public void onPause()
	{
		onChangeState(GameState.Pausing);
	}
	
	public void onResume()
	{
		// Must be written before the zControl and loader resumes below, because
		// SkillLoader.onResume shifts its timers by this value.
		CommonStats.pausedTime = Time.time - timeOnPause;
		
		//zControl onResume ; give the delta time
		zControl.onResume();
		//skl onresume
		
		for(int i = 0; i < sLoader.Length; i++){
		   	sLoader[i].onResume();
		}
		
		// Switching state last restores the normal time scale only after every timer has been
		// shifted.
		onChangeState(GameState.Playing);
	}
	
	public void onQuit()
	{
		_AD.destroyInter();
		Application.LoadLevel(0);
	}
	
	public void onRetry()
	{
		_AD.destroyInter();
		// Reloads the current scene to restart from Preing.
		Application.LoadLevel(Application.loadedLevel);
	}
		
}
