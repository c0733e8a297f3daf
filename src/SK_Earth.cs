/*
 * Runs a timed tap-to-kill skill. giveItToMe caches the UI, spawner and game-control references
 * from the SkillLoader and preloads the effect. useSkill hides the skill button and starts a
 * remainTime countdown. Update then shrinks the bar each frame and turns clicks or touches on
 * killable zombies into killTheZom coroutines, which play the effect and a fall animation before
 * deactivating the zombie and reporting it to ZSpawn. When the countdown ends, or holdForBoss cuts
 * it short, the UI is restored and hasJustUsed is called, but only the normal end adds
 * killedThisTime to the stored total.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class SK_Earth : MonoBehaviour 
{
    public SkillLoader loaderControl;
    public Sprite myIcon;
    private float myRefillTime = 50;
    /// <summary>
    /// Seconds the skill stays active. It is also the divisor that maps the time left onto the bar
    /// width in Update.
    /// </summary>
    private float remainTime = 10;
    private float endTime;
    private Image uiIcon;
    private RectTransform uiScale;
    /// <summary>
    /// Bar width when the countdown starts. With remainTime 10, each second left is worth 36 units.
    /// </summary>
    private float fullScale = 360;
    private bool counting;
    public GameObject sfx;
    /// <summary>
    /// Kills in the current activation. It is reset in useSkill and added to the stored history
    /// only when the countdown runs out.
    /// </summary>
    private int killedThisTime;
    private string zTag = "Zombie";
    private ZSpawn spawn;
    private GameControl gControl;
    private LDBandACHI ldb;
    
	// Use this for initialization
    private void giveItToMe(SkillLoader sk)
    {  
        //needed      
        loaderControl = sk; 
        sk.getSkillInfo(myIcon, myRefillTime);
        this.uiIcon = sk.uiIcon;
        this.uiScale = sk.uiScale;
        this.spawn = sk.spawnControl;
        // Tells the loader that this skill has a running duration.
        sk.skillHaveTime = true;
        //spec
        CFX_SpawnSystem.PreloadObject(sfx, 20);
        this.ldb = sk.ldb;
        // Read through spawn, so spawnControl must be assigned before this line.
        gControl = this.spawn.gControl;
    }

    private void useSkill()
    {
        loaderControl.containSkill.SetActive(false);
        killedThisTime = 0;
        // The same tip in two languages, indexed by MySettings.langChoose, so that value must be 0
        // or 1.
        string[] tips = { "tap zombie to kill", "chạm để hạ gục xác sống" };
        loaderControl.uiTxt.text = tips[MySettings.langChoose];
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
                //count
                float scale = (endTime - Time.time) * fullScale / remainTime;
                uiScale.sizeDelta = new Vector2(scale, uiScale.sizeDelta.y);
                //for computer
                gControl._gstControl.SetActive(false);
                // Mouse input is read only in the Windows editor and touches only on Android and
                // iPhone. Other platforms get no kill input during the window.
                if(Application.platform== RuntimePlatform.WindowsEditor)
                {//get click
                    if (Input.GetMouseButtonDown(0))
                    { 
                        RaycastHit hit;
                        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
                        // Only the first collider within 1000 units counts, so a zombie behind
                        // another collider cannot be picked.
                        if (Physics.Raycast(ray, out hit, 1000))
                        {
                            GameObject temp = hit.collider.gameObject;
                            // iCanDie filters out zombies that are still burrowing or already
                            // dying. killTheZom clears it before its first yield, so a second tap
                            // in a later frame is ignored.
                            if (temp.tag == zTag && temp.GetComponent<ZControl>().iCanDie)
                            {
                                StartCoroutine(killTheZom(temp));
                            }
                        }
                    }
                }
                else if(Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer)
                {//for phone
                    if (Input.touchCount > 0)
                    {
                        for (int i = 0; i < Input.touchCount; i++)
                        {
                            // Only touches that began this frame are handled, so holding a finger
                            // kills nothing more. Several new touches can each kill a zombie.
                            if (Input.touches[i].phase == TouchPhase.Began)
                            {
                                RaycastHit hit;
                                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(i).position);
                                if (Physics.Raycast(ray, out hit, 1000))
                                {
                                    GameObject temp = hit.collider.gameObject;
                                    if (temp.tag == zTag && temp.GetComponent<ZControl>().iCanDie)
                                    {
                                        StartCoroutine(killTheZom(temp));
                                    }
                                }
                            }
                        }
                    }
                }                
            }
            else
            {
                counting = false;
                loaderControl.uiTxt.text=string.Empty;
                loaderControl.uiDisplay.SetActive(false);
                loaderControl.containSkill.SetActive(true);
                gControl._gstControl.SetActive(true);
                // Banks this activation's kills before hasJustUsed starts the refill.
                checkUnlockAchi();
                loaderControl.hasJustUsed();
            }
        }
    }
    //give it a shock
    private IEnumerator killTheZom(GameObject theZom)
    {
        string jumpAnim = "jump";
        float jumDura = 0.28f;
        theZom.GetComponent<ZControl>().gSign.SetActive(false);
        // Idle has no branch in ZControl's Update, so the zombie stops moving and attacking during
        // the death animation.
        theZom.GetComponent<ZControl>().zState = ZControl.myState.Idle;
        //fx
        GameObject theFX = CFX_SpawnSystem.GetNextObject(sfx, false);
        Vector3 zPosi = theZom.transform.position;
        // The effect is placed at ground height under the zombie.
        theFX.transform.position = new Vector3(zPosi.x, 0, zPosi.z);
        theFX.SetActive(true);
        theZom.GetComponent<ZControl>().iCanDie = false;
        killedThisTime++;
        Animation anim = theZom.GetComponent<Animation>();
        anim.CrossFade(jumpAnim);
        yield return new WaitForSeconds(jumDura);
        anim.CrossFade(CommonStats.animFall[1]);
        // Waits three times the length of fall clip 1, the same clip index played above, before
        // removal.
        yield return new WaitForSeconds(CommonStats.duraFall[1] * 3);
        theZom.SetActive(false);        
        // Removes the zombie from currentZombie and may end the wave.
        spawn.aZombieKilled(theZom);
    }

    //special
    private void holdForBoss()
    {
        // Does nothing unless the window is running. Ending early skips checkUnlockAchi, so these
        // kills are not banked.
        if (counting)
        {
            counting = false;
            loaderControl.uiTxt.text = string.Empty;
            loaderControl.uiDisplay.SetActive(false);
            loaderControl.containSkill.SetActive(true);
            loaderControl.hasJustUsed();
        }
    }
    //special ouput
    private void onResume()
    {
        // Shifts the deadline by CommonStats.pausedTime: an endTime of 40 with pausedTime 5
        // becomes 45.
        endTime += CommonStats.pausedTime;
    }
    //achievement
    private void checkUnlockAchi()
    {
        string checkKey = "EarthHistory";
        int usedHistory = 0;
        if (PlayerPrefs.HasKey(checkKey))
        { usedHistory = PlayerPrefs.GetInt(checkKey); }
        usedHistory += killedThisTime;//killed was added here
        PlayerPrefs.SetInt(checkKey, usedHistory);
        int checkNum = 500;
        // Once the total reaches 500, every later end requests the unlock again, not only the
        // crossing one.
        if (usedHistory >= checkNum)
        { this.ldb.unlockAchievement(ACV.achievementTapTapRevenge); }
    }
}
