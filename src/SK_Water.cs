/*
 * Runs a timed hazard skill. useSkill activates myWater, hands it the spawner and starts a
 * remainTime countdown, and Update shrinks the bar each frame. The kills come from the
 * SK_WaterPoison component on myWater while it is active. When time runs out, or holdForBoss is
 * called during the window, myWater is switched off, the UI is restored and hasJustUsed is called.
 */
using UnityEngine;
using UnityEngine.UI;

public class SK_Water : MonoBehaviour 
{
    public SkillLoader loaderControl;
    public Sprite myIcon;
    public float myRefillTime = 45;   
    private float remainTime = 15;
    private float endTime;
    private Image uiIcon;
    private RectTransform uiScale;
    private float fullScale = 360;
    private bool counting;
    public GameObject myWater;
    private ZSpawn spawn;
    
    private void giveItToMe(SkillLoader sk)
    {  
        
        loaderControl = sk; 
        sk.getSkillInfo(myIcon, myRefillTime);
        this.uiIcon = sk.uiIcon;
        this.uiScale = sk.uiScale;
        sk.skillHaveTime = true;
        this.spawn = sk.spawnControl;
        // ldb is given to the poison once at setup, while spawn is given on each use.
        myWater.GetComponent<SK_WaterPoison>().ldb = sk.ldb;
    }

    private void useSkill()
    {
        loaderControl.containSkill.SetActive(false);
        myWater.SetActive(true);
        // SK_WaterPoison reports kills through this reference.
        myWater.GetComponent<SK_WaterPoison>().spawn = spawn;
        uiIcon.sprite = myIcon;
        uiScale.sizeDelta = new Vector2(fullScale, uiScale.sizeDelta.y);
        endTime = Time.time + remainTime;
        counting = true;
        loaderControl.uiDisplay.SetActive(true);
    }	

    private void Update()
    {
        if (counting)
        {
            if (Time.time < endTime)
            {
                // With 6 s of 15 left, the width is 6 * 360 / 15 = 144.
                float scale = (endTime - Time.time) * fullScale / remainTime;
                uiScale.sizeDelta = new Vector2(scale, uiScale.sizeDelta.y);
            }
            else
            {
                counting = false;
                loaderControl.uiDisplay.SetActive(false);
                myWater.SetActive(false);
                loaderControl.containSkill.SetActive(true);
                loaderControl.hasJustUsed();
            }
        }
    }

    private void holdForBoss()
    {
        // Does nothing unless the window is running.
        if (counting)
        {
            counting = false;            
            loaderControl.uiTxt.text = string.Empty;
            loaderControl.uiDisplay.SetActive(false);
            myWater.SetActive(false);
            loaderControl.containSkill.SetActive(true);
            loaderControl.hasJustUsed();
        }
    }
    //special ouput
    private void onResume()
    {
        // Keeps the time left unchanged across a pause by moving the deadline by
        // CommonStats.pausedTime.
        endTime += CommonStats.pausedTime;
    }
}
