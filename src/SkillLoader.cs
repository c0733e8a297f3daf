/*
 * Runs one skill slot: it loads a skill prefab, passes this loader to it, and tracks its cooldown.
 * While Playing, backFill grows from 0 to fullFillHeight over refillTime. Once full, the icon
 * brightens and onUse sends useSkill to the skill object. hasJustUsed restarts the cooldown. Boss
 * holds and resumes are forwarded to the skill object only when skillHaveTime is set.
 */
using UnityEngine;
using UnityEngine.UI;

public class SkillLoader : MonoBehaviour {

	public Image sIcon;
	
	public Image uiIcon;
	
	public Text uiTxt;
	
	public RectTransform uiScale;
	
	private bool imReady;
	
	public RectTransform backFill;
	/// <summary>
	/// The fill height reached at the moment the cooldown completes.
	/// </summary>
	private float fullFillHeight = 130.0f;
	private Image imgBackFill;
	
	private float refillTime;
	private float nextFullTime ;
	private float  startCountTime;
	
	public GameObject mySkillOBJ;
	public GameObject uiDisplay;
	
	public GameObject containSkill;
	
	public bool skillHaveTime;
	
	public LDBandACHI ldb;

	public ZSpawn spawnControl;
	
	public void loadTheSkill(int sid)
	{
		backFill.sizeDelta = new Vector2(backFill.sizeDelta.x, 0);
		imgBackFill = backFill.gameObject.GetComponent<Image>();
		imgBackFill.color = new Color(1,1,1, 0.3f);
		// For example, sid 3 loads the prefab at Resources path "Skills/SK3".
		string loadCmd = "Skills/SK"+sid;
		GameObject skillPrefab = Resources.Load(loadCmd) as GameObject;
		mySkillOBJ = Instantiate(skillPrefab) as GameObject;
		
		mySkillOBJ.SendMessage("giveItToMe", GetComponent<SkillLoader>());
	}
	
	public void getSkillInfo(Sprite si, float rft)
	{
		sIcon.sprite = si;
		refillTime = rft;
	}
	
	public void gameStart()
	{
		startCountTime = Time.time;
		// refillTime must already be set by getSkillInfo; if it is still 0, the skill becomes
		// ready on the first Playing frame.
		nextFullTime = Time.time + refillTime;
		
		resetIconColor();
	}
	
	void resetIconColor()
	{
		sIcon.color = new Color(0,0,0, 0.5f);
	}
	
	void Update () {
		if(GameControl.gState == GameControl.GameState.Playing)
		{
			//refill system
			
			if(imReady == false){
				
				if(Time.time < nextFullTime){
					float cTime = Time.time - startCountTime;
					// The height grows in proportion to elapsed time: with a refillTime of 10, 5
					// seconds gives (5 × 130) / 10 = 65. At the end time, the else branch runs
					// instead, so this line never divides once the time is up.
					float calHeight = (cTime * fullFillHeight) / refillTime;
					backFill.sizeDelta = new Vector2(backFill.sizeDelta.x, calHeight);
				}else{
					imReady = true;
					
					sIcon.color = new Color(1,1,1,1);
					
					imgBackFill.gameObject.SetActive(false);
				}
			}
		}
	}
	
	public void onUse()
	{
		// Calls made during the cooldown are ignored.
		if(imReady == true){
			
			//send cmd back to skill
			mySkillOBJ.SendMessage("useSkill");
			
		}
		
	}
	
	public void hasJustUsed()
	{
		startCountTime = Time.time;
		nextFullTime = Time.time + refillTime;
		
		imReady = false;
		// Empties the fill and re-shows it, undoing what the ready branch in Update hid.
		backFill.sizeDelta = new Vector2(backFill.sizeDelta.x, 0);
		
		resetIconColor();
		
		imgBackFill.gameObject.SetActive(true);
	}
	
	public void holdForBoss()
	{
		//send stop message back to skill 
		if(skillHaveTime == true){
			mySkillOBJ.SendMessage("holdForBoss");
		}
	}
	
	public void onResume()
	{
		// Moves the refill's start and ready times back by the length of the pause.
		startCountTime += CommonStats.pausedTime;
		nextFullTime += CommonStats.pausedTime;
		// Only time-based skills are told about the resume.
		if(skillHaveTime == true){
			mySkillOBJ.SendMessage("onResume");
		}
		
	}
}
