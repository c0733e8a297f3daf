using UnityEngine;

public class SK_WaterPoison : MonoBehaviour 
{
    private string zTag = "Zombie";
    public ZSpawn spawn;
    public LDBandACHI ldb;
    private void OnTriggerEnter(Collider other)
    {
        GameObject tex =other.gameObject;
        if (tex.tag == zTag && tex.GetComponent<ZControl>().iCanDie)
        {
            tex.GetComponent<ZControl>().imHit();
            spawn.aZombieKilled(tex);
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
