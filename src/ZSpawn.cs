/*
 * Spawns zombies in waves from two fixed pools and tracks when each wave ends. preloadPool must
 * run first; it fills the pools and notifies gControl, and startTheGame then begins takeTheSpawn.
 * Each wave either activates a random number of pooled zombies scaled by waveCount or, on boss
 * waves, activates theBoss. Every kill path ends in aZombieKilled, whose checkWave advances
 * waveCount and starts the next wave once aliveInWave reaches zero. bossKilled advances boss waves
 * the same way.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ZSpawn : MonoBehaviour {
    /// <summary>
    /// The zombies now in play. Skills read this list, and aZombieKilled removes from it.
    /// </summary>
    public List<GameObject> currentZombie;
    private GameObject [] mPool;
    private GameObject [] fPool;
    public GameObject prfMale, prfFemale;
    public GameObject contain_current, contain_pool;
    public GameObject appearFX;
    public GameControl gControl;
    /// <summary>
    /// aliveInWave counts down from waveAmount as zombies die or fail to spawn.
    /// </summary>
    private int waveCount, waveAmount, aliveInWave;
    public Text waveText;
    public  Font[] tfont;
    private float nextSpawnTime;
    public int zKilled;
    public GameObject theBoss;
    private bool fightingBoss;
    /// <summary>
    /// Boss waves fall at waveCount 4, 14, 24 and so on.
    /// </summary>
    private int firstBoss = 4, stepBoss = 10;
	// Use this for initialization
    public void preloadPool()
    {
        //init
        currentZombie = new List<GameObject>();
        // Each pool holds 30 zombies, so a wave that needs more active males or females than that
        // gets null from getObjFromPool.
        int poolSize = 30;
        mPool = new GameObject[poolSize];
        fPool = new GameObject[poolSize];
        for (int i = 0; i < poolSize; i++)
        {
            mPool[i] = Instantiate(prfMale) as GameObject;
            mPool[i].transform.parent = contain_pool.transform;            
            fPool[i] = Instantiate(prfFemale) as GameObject;
            fPool[i].transform.parent = contain_pool.transform;            
        }
        waveText.font = tfont[MySettings.langChoose];
        gControl.onPreloadComplete();
    }

    public void startTheGame()
    {        
        StartCoroutine(takeTheSpawn());
    }    

    private IEnumerator takeTheSpawn()
    {
        fightingBoss = false;
        if (waveCount == firstBoss)
        { fightingBoss = true; }
        // For waveCount 14, nbstep is 10 and 10 % 10 == 0, so it is a boss wave. Before wave 4
        // nbstep is negative and never matches.
        int nbstep = waveCount - firstBoss;
        if (nbstep > 0 && nbstep % stepBoss == 0)
        { fightingBoss = true; }
        yield return new WaitForSeconds(0.5f);
        if (fightingBoss == false)
        {
            string[] wvt = {"WAVE ", "ĐỢT "};
            waveText.text = wvt[MySettings.langChoose] + (waveCount + 1).ToString();
            float addAmmount = CommonStats.rateOfWave * waveCount;
            int minAmout = CommonStats.waveMinMax[0] + (int)addAmmount;
            int maxAxmout = CommonStats.waveMinMax[1] + (int)addAmmount;
            // Random.Range with ints excludes the maximum, so a wave has from minAmout to
            // maxAxmout - 1 zombies.
            waveAmount = Random.Range(minAmout, maxAxmout);
            // Set before spawning so that kills during the spawn loop count down correctly.
            aliveInWave = waveAmount;
            yield return new WaitForSeconds(1.5f);
            waveText.text = string.Empty;            
            for (int i = 0; i < waveAmount; i++)
            {
                int zsex = Random.Range(0, 2);
                GameObject[] poolToChosse = null;
                if (zsex == 0)
                {
                    poolToChosse = mPool;
                }
                else
                {
                    poolToChosse = fPool;
                }
                GameObject theZome = getObjFromPool(poolToChosse);
                if (theZome)
                {
                    setposiForZ(theZome);
                    theZome.SetActive(true);
                    // Called after SetActive, with waveCount as the level that picks the movement
                    // clips and speed.
                    theZome.GetComponent<ZControl>().callMeUp(waveCount);
                    theZome.GetComponent<ZControl>().gControl = gControl;
                    currentZombie.Add(theZome);
                    // Reparented under contain_current, which gamesOver hides as a whole.
                    theZome.transform.parent = contain_current.transform;
                    //apf
                    GameObject apf = CFX_SpawnSystem.GetNextObject(appearFX,false);
                    apf.transform.position = new Vector3(theZome.transform.position.x, 0.1f,
                        theZome.transform.position.z);
                    apf.SetActive(true);
                    float delayBetween = Random.Range(CommonStats.delayBetween[0],CommonStats.delayBetween[1]);
                    yield return new WaitForSeconds(delayBetween);
                }
                else
                {
                    // A zombie that could not be taken from its pool counts as gone, so the wave
                    // can still end.
                    aliveInWave--;
                    checkWave();
                }
            }
        }
        else
        { //boss here
            gControl.timeForBoss();
            string[] wvt = { "BOSS FIGHT", "ĐẤU TRÙM" };
            waveText.text = wvt[MySettings.langChoose];
            yield return new WaitForSeconds(1.5f);
            waveText.text = string.Empty;
            theBoss.SetActive(true);
            int blvl = 0;
            if (nbstep > 0)
            {blvl = (nbstep/stepBoss)+1;}
            theBoss.GetComponent<ZBoss>().callMeUp(blvl);
        }
    }

    //get obj from pool return an obj
    private GameObject getObjFromPool(GameObject[] thePool)
    {        
        GameObject outObj = null;
        for (int j = 0; j < thePool.Length; j++)
        {
            // Takes the first inactive instance, including zombies deactivated after dying, and
            // returns null with a log line when all 30 are active.
            if (!thePool[j].activeSelf)
            {
                outObj = thePool[j];
                break;
            }
        }
        if (!outObj)
        {
            Debug.Log("ZOM null");
        }
        return outObj;
    }

    private void setposiForZ(GameObject theZ)
    {
        float pX = CommonStats.spawnX[Random.Range(0, CommonStats.spawnX.Length)];
        float pY = prfMale.transform.position.y;
        // Spawn depth is between -12 and -7.
        float pZ = Random.Range(-7f,-12f);
        theZ.transform.position = new Vector3(pX, pY, pZ);
    }
    //currentZombie
    public void aGestureMatch(int gID)
    {
        List<GameObject> neartZom = new List<GameObject>();
        //look for zom
        for (int i = 0; i < currentZombie.Count; i++)
        {
            ZControl temp = currentZombie[i].GetComponent<ZControl>();
            if (temp.myID == gID)
            {
                neartZom.Add(currentZombie[i]);
            }
        }
        //check distance
        if (neartZom.Count > 0)
        {            
            // 100 marks no choice yet, and -50 is the starting depth, so only killable matches
            // with z of at least -50 compete. The highest z is nearest the attack line, and ties
            // go to the later entry.
            int closestZom = 100;
            float closestZ = -50;
            for (int j = 0; j < neartZom.Count; j++)
            {
                if(neartZom[j].transform.position.z >= closestZ && neartZom[j].GetComponent<ZControl>().iCanDie)
                {
                    closestZ = neartZom[j].transform.position.z;
                    closestZom = j;
                }
            }
            if (closestZom < neartZom.Count)
            {
                if (neartZom[closestZom])
                {
                    neartZom[closestZom].GetComponent<ZControl>().imHit();
                    aZombieKilled(neartZom[closestZom]);
                }
            }
        }
    }
    //remove killed zombie and check next level
    public void aZombieKilled(GameObject thatZombie)
    {
        // Each zombie must be reported once: the counters change even when the zombie is not in
        // the list.
        currentZombie.Remove(thatZombie);
        aliveInWave--;        
        zKilled++;
        checkWave();
    }

    public void bossKilled()
    {
        gControl.killedBoss();
        zKilled++;
        waveCount++;        
        // Starts the next wave directly, since boss waves do not use aliveInWave.
        StartCoroutine(takeTheSpawn());
    }

    private void checkWave()
    {
        // Using <= also ends a wave whose counter has gone below zero.
        if (aliveInWave <= 0)
        {            
            waveCount++;            
            StartCoroutine(takeTheSpawn());
        }
    }

    public void onResume()
    {
        nextSpawnTime += CommonStats.pausedTime;
        
        // Shifts every active zombie's timer so burrowing, attacks and deaths resume where they
        // paused.
        foreach(GameObject zmo in currentZombie)
        {
            zmo.GetComponent<ZControl>().onResume();
        }
    }

    public void gamesOver()
    {
        contain_current.SetActive(false);
    }
}
