/*
 * Passes this item's sID on to ChooseSkill.pickASkill when pickMe is called.
 */
using UnityEngine;

public class SkillItem : MonoBehaviour {

	public int sID;
	
	public ChooseSkill cControl;
	
	public void pickMe()
	{
		cControl.pickASkill(sID);
	}
}
