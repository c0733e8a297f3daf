/*
 * Runs the boss memory minigame. prepareGame takes the first cAmount colour objects, hides them
 * and builds a shuffled reveal order. callShow then reveals them one by one, appearStep seconds
 * apart, and the player must tap them in that same order. A wrong tap shows the wrong panel, waits
 * penaltyTime, reshuffles and replays. Tapping the whole sequence correctly calls boss.imHit and
 * hides this object. prepareGame must run before callShow.
 */
using UnityEngine;
using System.Collections;

public class BossGame : MonoBehaviour {
	public GameObject[] allColor;
	public GameObject[] useColor;
	private int clAmount, tapCount;
	public ZBoss boss;
	public GameObject ctnQuestion, ctnWrong, theText;
	public randomizeArray rdma;
	/// <summary>
	/// rdOrder[k] is the colour index shown k-th, which is also the one that must be tapped k-th.
	/// </summary>
	private int[] rdOrder;
	private float penaltyTime = 0.8f, appearStep;
	private bool canClick;

	public void prepareGame(int cAmount, float aps){
		ctnQuestion.SetActive (false);
		ctnWrong.SetActive (false);
		theText.SetActive (true);
		appearStep = aps;
		clAmount = cAmount;
		rdOrder = rdma.creatAnSimpleIntArray (clAmount);
		rdOrder = rdma.shuffleInt (rdOrder);
		// cAmount must not exceed allColor.Length, because the first cAmount entries are copied.
		useColor = new GameObject[clAmount];
		for (int i = 0; i < clAmount; i++) {
			useColor [i] = allColor [i];
			useColor [i].SetActive (false);
		}
		tapCount = 0;
		canClick = false;
	}

	public void callShow(){
		canClick = true;
		StartCoroutine(takeAppear());
	}

	IEnumerator takeAppear(){
		ctnQuestion.SetActive (true);
		ctnWrong.SetActive (false);
		for (int i = 0; i < clAmount; i++) {
			useColor[rdOrder[i]].SetActive(true);
			// No wait after the last reveal, so the coroutine ends as soon as every colour is
			// visible.
			if (i < clAmount -1) {
				yield return new WaitForSeconds(appearStep);
			}
		}
	}

	public void tapAnColor(int id){
		if (canClick) {
			// Cleared first so that no further taps count while the penalty coroutine runs. A
			// correct tap re-enables it unless the sequence is finished.
			canClick = false;
			// With rdOrder {2,0,1}, the first accepted tap is id 2, then 0, then 1.
			if (id != rdOrder [tapCount]) {
				StartCoroutine (reshow ());
			} else {
				useColor [id].SetActive (false);
				tapCount ++;
				if (tapCount >= clAmount) {
					boss.imHit();
					gameObject.SetActive(false);
				} else {
					canClick = true;
				}
			}
		}
	}

	IEnumerator reshow(){
		theText.SetActive (false);
		ctnQuestion.SetActive (false);
		ctnWrong.SetActive (true);
		yield return new WaitForSeconds (penaltyTime);
		prepareGame (clAmount,appearStep);
		callShow();
	}

}
