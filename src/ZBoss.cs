/*
 * Runs one boss from burrowing up to its death using a small state machine updated each frame.
 * callMeUp sets the level's color count and answer time and prepares BossGame. It also places the
 * boss so the walk to attackPosi lasts as long as the colors take to appear plus the answer time.
 * Update moves from Burrowing to Moving to Attacking, and each attack calls GameControl.onHit.
 * imHit stops all coroutines, reports the kill to ZSpawn and plays a fall before deactivating the
 * boss. onResume shifts its timer by the paused time.
 */
using UnityEngine;
using System.Collections;

public class ZBoss : MonoBehaviour {

	public enum myState{
		Burrowing,
		Moving,
		Attacking,
		PrepareToDie
	}
	
	public myState zState;
	
	private int myLevel;
	
	public Texture[] myTexture;
	public Renderer myBodyRender;
	
	private float answerTime;
	private float nextActionTime;
	
	private float attackDelay = 2.0f;
	private Vector3 myMove;
	
	private float mySpeed = 2.0f;
	
	private string theNextAnim;
	
	private Animation anim;
	
	public GameObject dieEffect;
	
	public GameControl gControl;
	
	public PlayAudioClips sfx_groan;
	public PlayAudioClips sfx_atk;
	public PlayAudioClips sfx_hit;
	
	public BossGame bGame;
	
	public ZSpawn ZSP;
	
	private float delayAppear = 0.3f;
	
	public void callMeUp(int theLevel){
		//add texture

		anim = GetComponent<Animation>();
		anim[CommonStats.anim_burrowUp].speed = 1.0f;
		anim[CommonStats.anim_burrowUp].time = 0.0f;
		
		myLevel = theLevel;
		myBodyRender.material.mainTexture = myTexture[Random.Range(0, myTexture.Length)];
		
		// Levels past the end of the table reuse its last entry; for example, with 5 entries,
		// level 7 becomes 4.
		if(myLevel >= CommonStats.bossColor.Length){
			myLevel = CommonStats.bossColor.Length - 1;
		}
		
		int theChosenColor = CommonStats.bossColor[myLevel];
		// The colors are revealed delayAppear apart, so 4 colors take 0.3 × 3 = 0.9 seconds.
		float colorDelay = delayAppear * (theChosenColor-1);
		
		float tAnsT = CommonStats.bossAnswerTime[myLevel];
		
		bGame.prepareGame(theChosenColor, delayAppear);
		
		// With 0.9 seconds of colors and a 3-second answer time, the boss starts (0.9 + 3) × 2 =
		// 7.8 units before attackPosi. At mySpeed, that walk takes 3.9 seconds.
		float posTranslate = (colorDelay + tAnsT) * mySpeed;
		
		transform.position = new Vector3(0, transform.position.y, CommonStats.attackPosi - posTranslate);
		myMove = new Vector3(0,0,mySpeed);
		theNextAnim = "shamble";
		
		// Walking starts at 90% of the burrow-up duration, without waiting for the full animation.
		nextActionTime = Time.time + CommonStats.dura_burrowUp * 0.9f;
		zState = myState.Burrowing;
		
		StartCoroutine(showQuestion());
	}
	
	IEnumerator showQuestion()
	{
		// BossGame is shown halfway through the burrow, and callShow runs once the full burrow
		// duration has passed.
		yield return new WaitForSeconds(CommonStats.dura_burrowUp/2f);
		bGame.gameObject.SetActive(true);
		yield return new WaitForSeconds(CommonStats.dura_burrowUp/2f);
		bGame.callShow();
	}

	// Update is called once per frame
	void Update () {
		
		if(zState == myState.Burrowing)
		{
			if(Time.time >= nextActionTime){
				zState = myState.Moving;
				StartCoroutine(makeSomeNoise());
				anim.CrossFade(theNextAnim);
			}
		}
		
		if(zState == myState.Moving){
			// The boss keeps walking until its z reaches attackPosi.
			if(transform.position.z < CommonStats.attackPosi){
				transform.Translate(myMove * Time.deltaTime);  
				
				if(anim.IsPlaying(theNextAnim)==false){
					anim.CrossFade(theNextAnim);
				}
				
			}else{
				//attack
				zState = myState.Attacking;
				theNextAnim = CommonStats.animAttack[Random.Range(0, CommonStats.animAttack.Length)];
				
				// A coroutine runs up to its first yield at once, so nextActionTime is already 2
				// seconds ahead. The Attacking check below therefore does not start a second
				// attack in the same frame.
				StartCoroutine(takeTheAttack());
			}
		}
		
		if(zState == myState.Attacking){
			if(Time.time >= nextActionTime){
				//attack
				StartCoroutine(takeTheAttack());
			}
		}
		
		if(zState == myState.PrepareToDie){
			if(Time.time >= nextActionTime){
				// After the fall time passes, the boss is simply deactivated.
				gameObject.SetActive(false);
			}
		}
	}
	
	IEnumerator makeSomeNoise()
	{
		if(zState == myState.Moving){
			float delayNow = Random.Range(0.5f, 1f);
			yield return new WaitForSeconds(delayNow);
			//groan
			sfx_groan.playNext();
			
			float delayNext = Random.Range(1, 2.5f);
			yield return new WaitForSeconds(delayNext);
			// Each new link checks the state again, so the groaning chain ends once the boss stops
			// Moving.
			StartCoroutine(makeSomeNoise());
		}else if(zState == myState.Attacking){
			//attack type
			sfx_atk.playNext();
		}else if(zState == myState.PrepareToDie){
			//die type
			sfx_hit.playNext();
		}
	}
	
	IEnumerator takeTheAttack()
	{
		if(zState == myState.Attacking){
			
			// Attacks repeat every attackDelay, which is 2 seconds.
			nextActionTime = Time.time + attackDelay;
			
			//attack type
			anim.CrossFade(theNextAnim);
			yield return new WaitForSeconds(0.25f);
			// The player is hit 0.25 seconds after the attack animation starts.
			gControl.onHit();
			StartCoroutine(makeSomeNoise());
		}
	}
	
	public void imHit()
	{
		// Cancels the groaning chain, any pending attack hit and an unfinished showQuestion.
		StopAllCoroutines();
		//boss killed
		ZSP.bossKilled();
		
		int randomDie = Random.Range(0, CommonStats.animFall.Length);
		
		theNextAnim = CommonStats.animFall[randomDie];
		// The boss stays visible for three times the chosen fall duration before Update hides it.
		nextActionTime = Time.time + CommonStats.duraFall[randomDie] * 3.0f;
		
		zState = myState.PrepareToDie;
		
		StartCoroutine(makeSomeNoise());
		
		anim.CrossFade(theNextAnim);
		GameObject theFX = CFX_SpawnSystem.GetNextObject(dieEffect, false);
		theFX.transform.position = new Vector3(transform.position.x, 1.5f, transform.position.z);
		theFX.SetActive(true);
	}

	public void onResume()
	{
		// Pushes the next burrow, attack or removal time later by the pause length that
		// GameControl.onResume stored.
		nextActionTime += CommonStats.pausedTime;
	}
}
