/*
 * Kills each killable zombie that enters this object's trigger collider, reports it to the
 * spawner, and adds one to a stored kill total that requests an achievement at 500 or more.
 */
using UnityEngine;

public class SK_WaterPoison : MonoBehaviour 
{
    private string zTag = "Zombie";
    public ZSpawn spawn;
    public LDBandACHI ldb;
    private void OnTriggerEnter(Collider other)
    {
        GameObject theObj =other.gameObject;
        // spawn and ldb must both be set before any zombie enters, and SK_Water assigns them.
        if (theObj.tag == zTag && theObj.GetComponent<ZControl>().iCanDie)
        {
            theObj.GetComponent<ZControl>().imHit();
            spawn.aZombieKilled(theObj);
            checkUnlockAchi();
        }
    }

    private void checkUnlockAchi()
    {
        string checkKey = "WaterKilled";
        int usedHistory = 0;
        if (PlayerPrefs.HasKey(checkKey))
        { usedHistory = PlayerPrefs.GetInt(checkKey); }
        usedHistory++;
        PlayerPrefs.SetInt(checkKey, usedHistory);
        int checkNum = 500;
        if (usedHistory >= checkNum)
        { this.ldb.unlockAchievement(ACV.achievementTrapMaster); }
    }
}
