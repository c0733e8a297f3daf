/*
 * Instantly kills up to zAmount randomly chosen killable zombies. useSkill copies every zombie
 * with iCanDie set out of spawn.currentZombie and shuffles an index array through rdma. For each
 * of the first shuffled entries it calls imHit, places an effect and reports aZombieKilled. With
 * no killable zombie nothing happens and hasJustUsed is not called. Otherwise the refill starts
 * and the kill count is added to a stored total.
 */
using UnityEngine;
using System.Collections.Generic;

public class SK_Fire : MonoBehaviour 
{
    public SkillLoader loaderControl;
    public Sprite myIcon;
    public GameObject sfx;
    public float myRefillTime = 30;   
    /// <summary>
    /// Also used as the number of effect copies preloaded.
    /// </summary>
    public int zAmount = 5;
    public randomizeArray rdma;
    private ZSpawn spawn;
    private LDBandACHI ldb;

	// Use this for initialization
    private void giveItToMe(SkillLoader sk)
    {
        loaderControl = sk;
        sk.getSkillInfo(myIcon, myRefillTime);
        this.spawn = sk.spawnControl;
        CFX_SpawnSystem.PreloadObject(sfx,zAmount);
        this.ldb = sk.ldb;
    }

    private void useSkill()
    {
        // Candidates are copied first because aZombieKilled removes entries from currentZombie,
        // which would shift indices during a direct loop.
        List<GameObject> candi = new List<GameObject>();
        for(int i=0; i<spawn.currentZombie.Count; i++)
        {
            if (spawn.currentZombie[i].GetComponent<ZControl>().iCanDie)
            {
                candi.Add(spawn.currentZombie[i]);
            }
        }
        if (candi.Count > 0)
        {            
            int killedThisTime = 0;           
            // The values in idarr index candi, so they must lie between 0 and candi.Count - 1.
            int[] idarr = rdma.creatAnSimpleIntArray(candi.Count);
            idarr = rdma.shuffleInt(idarr);
            int counter = candi.Count;
            // Caps the kills: with the default of 5, three candidates give three kills and eight
            // give five.
            if (candi.Count > zAmount)
            {
                counter = zAmount;
            }
            for (int i = 0; i < counter; i++)
            {
                GameObject theZ = candi[idarr[i]];
                if (theZ.GetComponent<ZControl>().iCanDie)
                {
                    theZ.GetComponent<ZControl>().imHit();
                    GameObject theFX = CFX_SpawnSystem.GetNextObject(sfx, false);
                    Vector3 zPosi = theZ.transform.position;
                    // The effect is placed 1 unit above the ground at the zombie's x and z.
                    theFX.transform.position = new Vector3(zPosi.x, 1f, zPosi.z);
                    theFX.SetActive(true);
                    spawn.aZombieKilled(theZ);
                    killedThisTime++;
                }
            }
            loaderControl.hasJustUsed();
            // The total is stored under the WindKilled key, and 100 or more requests the
            // Pyromancer achievement.
            checkUnlockAchi("WindKilled",killedThisTime,100);
        }
    }

    private void checkUnlockAchi(string historyKey,int added,int unlockNum)
    {
        int usedHistory = 0;
        if (PlayerPrefs.HasKey(historyKey))
        { usedHistory = PlayerPrefs.GetInt(historyKey); }
        usedHistory += added;              
        PlayerPrefs.SetInt(historyKey, usedHistory);        
        if (usedHistory>=unlockNum)
        { this.ldb.unlockAchievement(ACV.achievementPyromancer); }
    }
}
