/*
 * Grants timed invincibility. useSkill sets gControl.imInvicible, shows a language-specific tip
 * and starts a remainTime countdown. Update shrinks the bar and, at the deadline, clears the flag,
 * restores the UI and calls hasJustUsed. holdForBoss ends a running window early in the same way.
 * Each use, not each kill, adds one to the stored total in checkUnlockAchi.
 */
using UnityEngine;
using UnityEngine.UI;

public class SK_Wood : MonoBehaviour 
{
    public SkillLoader loaderControl;
    public Sprite myIcon;
    public float myRefillTime = 35;   
    private float remainTime = 15;
    private float endTime;
    private Image uiIcon;
    private RectTransform uiScale;
    private float fullScale = 360;
    private ZSpawn spawn;
    private bool counting;
    private LDBandACHI ldb;
    
	// Use this for initialization
    private void giveItToMe(SkillLoader sk)
    {  
        
        loaderControl = sk; 
        sk.getSkillInfo(myIcon, myRefillTime);
        this.uiIcon = sk.uiIcon;
        this.uiScale = sk.uiScale;
        this.spawn = sk.spawnControl;
        sk.skillHaveTime = true;
        this.ldb = sk.ldb;
    }

    private void useSkill()
    {
        loaderControl.containSkill.SetActive(false);        
        GameControl gc = spawn.gControl;
        // Stays true until the countdown ends or holdForBoss runs, so both paths must clear it.
        gc.imInvicible = true;
        string[] tips = { "do not lose health", "không bị mất máu"};
        // Indexed by MySettings.langChoose, which must be 0 or 1.
        loaderControl.uiTxt.text = tips[MySettings.langChoose];
        uiIcon.sprite = myIcon;
        uiScale.sizeDelta = new Vector2(fullScale, uiScale.sizeDelta.y);
        endTime = Time.time + remainTime;
        counting = true;
        loaderControl.uiDisplay.SetActive(true);
        // Counted at the start of the use, so windows cut short by a boss still count.
        checkUnlockAchi();
    }	

    private void Update()
    {
        if (counting)
        {
            if (Time.time < endTime)
            {
                // With 5 s of 15 left, the width is 5 * 360 / 15 = 120.
                float scale = (endTime - Time.time) * fullScale / remainTime;
                uiScale.sizeDelta = new Vector2(scale, uiScale.sizeDelta.y);
            }
            else
            {
                counting = false;
                loaderControl.uiTxt.text=string.Empty;
                loaderControl.uiDisplay.SetActive(false);
                loaderControl.containSkill.SetActive(true);
                GameControl gc = spawn.gControl;
                gc.imInvicible = false;
                loaderControl.hasJustUsed();
            }
        }
    }

    private void holdForBoss()
    {
        // Does nothing unless the window is running.
        if (counting) {
            counting = false;            
            loaderControl.uiTxt.text = string.Empty;
            loaderControl.uiDisplay.SetActive(false);
            GameControl gc = spawn.gControl;
            gc.imInvicible = false;
            loaderControl.containSkill.SetActive(true);
            loaderControl.hasJustUsed();
        }
    }
    //special ouput
    private void onResume()
    {
        // Moves the deadline by CommonStats.pausedTime so the invincible time left is kept.
        endTime += CommonStats.pausedTime;
    }
    //achievement
    private void checkUnlockAchi()
    {
        string checkKey = "WoodHistory";
        int usedHistory = 0;
        if (PlayerPrefs.HasKey(checkKey))
        { usedHistory = PlayerPrefs.GetInt(checkKey); }
        usedHistory++;
        PlayerPrefs.SetInt(checkKey, usedHistory);
        // Twenty uses in total unlock the achievement, and every later use requests it again.
        int checkNum = 20;
        if (usedHistory >= checkNum)
        { this.ldb.unlockAchievement(ACV.achievementImInvisible); }
    }
}
