/*
 * Lets the player toggle up to two skills. The picked flags mirror the chosen list. Once two are
 * chosen, the start button shows and their ids are copied into CommonStats.chosenSkill in pick
 * order.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChooseSkill : MonoBehaviour {
	public GameObject[] skills;
	private bool[] picked;
	public Color[] sColor;
	public GameObject startButton, instruct;
	private List<int> chosen;
	// Use this for initialization
	void Start () {
		picked = new bool[skills.Length];
		for(int i = 0; i< picked.Length; i++){
			picked[i] = false;
			// Each SkillItem learns its own index, so the id it reports matches the skills, picked
			// and colour arrays here.
			skills[i].GetComponent<SkillItem>().sID = i;
		}
		chosen = new List<int> ();
	}

	public void pickASkill(int id){
		if (!picked [id]) {
			// A third pick is ignored until one of the chosen skills is deselected.
			if(chosen.Count < 2){
				picked[id] = true;
				chosen.Add(id);
				skills[id].GetComponent<Image>().color = sColor[1];
				if(chosen.Count >= 2){
					instruct.SetActive(false);
					startButton.SetActive(true);
					for(int i = 0; i < chosen.Count; i++){
						CommonStats.chosenSkill [i] = chosen [i];
					}
				}
			}
		} else {
			picked [id] = false;
			chosen.Remove(id);
			skills[id].GetComponent<Image>().color = sColor[0];
			// Deselecting always leaves fewer than two skills, so the start button is hidden
			// again.
			startButton.SetActive(false);
			instruct.SetActive(true);
		}
	}
}
