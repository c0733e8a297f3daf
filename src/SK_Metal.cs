/*
 * Makes every killable zombie dance and then sink away. useSkill gathers the zombies with iCanDie
 * set, clears that flag and switches each one to the dance animation. It starts one
 * processTheSkill coroutine per zombie and a single processMusic. processTheSkill waits
 * dura_dance, plays burrow-up backwards and after dura_burrowUp deactivates and reports the
 * zombie. processMusic swaps the background music for a language-specific song and, after the same
 * total time, restores the music and button and calls hasJustUsed.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SK_Metal : MonoBehaviour {
    public SkillLoader loaderControl;
    public Sprite myIcon;
    /// <summary>
    /// Has no default here, so the Inspector value is what gets reported to the loader.
    /// </summary>
    public float myRefillTime;
    private ZSpawn spawn;
    /// <summary>
    /// One clip per language, indexed by MySettings.langChoose.
    /// </summary>
    public AudioClip[] songs;
    private LDBandACHI ldb;
    
	// Use this for initialization
    private void giveItToMe(SkillLoader sk)
    {
        loaderControl = sk;
        sk.getSkillInfo(myIcon, myRefillTime);
        this.spawn = sk.spawnControl;
        this.ldb = sk.ldb;
    }

    private void useSkill()
    {
        List<GameObject> candi = new List<GameObject>();
        for(int i=0; i<spawn.currentZombie.Count; i++)
        {
            if (spawn.currentZombie[i].GetComponent<ZControl>().iCanDie)
            {
                candi.Add(spawn.currentZombie[i]);
            }
        }
        //these zombie
        if (candi.Count > 0)
        {             
            // Stays hidden until processMusic ends.
            loaderControl.containSkill.SetActive(false);
            int killedThisTime= 0;
            foreach (GameObject theZ in candi)
            {
                // Cleared at once so that taps, gestures and other skills skip these zombies while
                // they dance.
                theZ.GetComponent<ZControl>().iCanDie = false;
                //make them dance
                theZ.GetComponent<ZControl>().gSign.SetActive(false);                
                theZ.GetComponent<ZControl>().changeToDance();
                //start after time
                StartCoroutine(processTheSkill(theZ));
                killedThisTime++;
            }
            StartCoroutine(processMusic());            
            // Counted when the skill starts, not when the zombies disappear.
            checkUnlockAchi(killedThisTime);
        }
    }

    private IEnumerator processMusic()
    {
        PlayAudioClips theBGM = spawn.gControl.theBGM;
        theBGM.makeFadeOut(0.5f,true);
        // Needs an AudioSource on this same object.
        GetComponent<AudioSource>().clip = songs[MySettings.langChoose];
        GetComponent<AudioSource>().Play();
        // Dance plus burrow time matches each processTheSkill coroutine, so the button returns as
        // the last zombie is removed.
        yield return new WaitForSeconds(CommonStats.dura_dance + CommonStats.dura_burrowUp);
        loaderControl.hasJustUsed();
        theBGM.makeFadeIn(1f);
        loaderControl.containSkill.SetActive(true);
    }

    private IEnumerator processTheSkill(GameObject theZ)
    {              
        yield return new WaitForSeconds(CommonStats.dura_dance);
        //start sub        
        Animation anim = theZ.GetComponent<Animation>();
        anim.Play(CommonStats.anim_burrowUp);
        // A speed of -1 starting from the clip's end plays burrow-up in reverse, so the zombie
        // sinks back down.
        anim[CommonStats.anim_burrowUp].speed = -1;
        anim[CommonStats.anim_burrowUp].time = anim[CommonStats.anim_burrowUp].length;        
        yield return new WaitForSeconds(CommonStats.dura_burrowUp);
        theZ.SetActive(false);
        spawn.aZombieKilled(theZ);             
    }

    //achi stuff
    private void checkUnlockAchi(int added)
    {
        string checkKey = "MetalHistory";
        int usedHistory = 0;
        if (PlayerPrefs.HasKey(checkKey))
        { usedHistory = PlayerPrefs.GetInt(checkKey); }
        usedHistory += added;
        PlayerPrefs.SetInt(checkKey, usedHistory);
        // Requests the unlock on every use once 500 total zombies have been danced away.
        int checkNum = 500;
        if (usedHistory >= checkNum)
        { this.ldb.unlockAchievement(ACV.achievementDancingKing); }
    }

}
