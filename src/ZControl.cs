/*
 * Drives one pooled zombie through a state machine. callMeUp resets it, picks a skin, a gesture
 * and a movement clip by level, sets its speed and starts Burrowing. Update turns Burrowing into
 * Moving near the end of the burrow time and walks the zombie until z reaches attackPosi. It then
 * switches to Attacking, which hits gControl every attackDelay seconds. imHit moves it to
 * PrepareToDie, and Update deactivates it once the fall time has passed. Idle, set by changeToIdle
 * and changeToDance, has no branch in Update, so the zombie freezes in that state.
 */
using UnityEngine;
using System.Collections;

public class ZControl : MonoBehaviour 
{   public enum myState{Burrowing,Moving,Attacking,PrepareToDie,Idle}
    public myState zState;  
    public Texture[] myTexture;
    public Renderer myBodyRender;
    /// <summary>
    /// The single timer read by every timed state, which is why onResume shifts only this value.
    /// </summary>
    private float nextActionTime;
    private Vector3 myMove;
    private string theNextAnim;
    private Animation anim;
    public GameObject dieEffect, explodeEff;
    /// <summary>
    /// Set when burrowing finishes and cleared by imHit or by the skills. All kill paths check it
    /// first.
    /// </summary>
    public bool iCanDie;
    public GameControl gControl;
    /// <summary>
    /// Index into myGesture, compared against the gesture ID in ZSpawn.aGestureMatch.
    /// </summary>
    public int myID;
    public GameObject gSign;
    public Sprite[] myGesture;
    public SpriteRenderer gShow;
    private float attackDelay= 2f;
    public PlayAudioClips sfx_groan, sfx_atk, sfx_hit;
    private float mySpeed = 1;
    //call me up

    public void callMeUp(int theLevel)
    {    
        anim = GetComponent<Animation>();
        // Resets burrow-up to play forward from its start, undoing SK_Metal's reverse playback on
        // a reused zombie.
        anim[CommonStats.anim_burrowUp].speed = 1f;
        anim[CommonStats.anim_burrowUp].time = 0;
        myBodyRender.material.mainTexture = myTexture[Random.Range(0, myTexture.Length)];
        myID = Random.Range(0, myGesture.Length);
        gShow.sprite = myGesture[myID];
        gSign.SetActive(false);
        rotateToTarget();
        string[] theMovingZ = null;
        // Levels 0 to 2 use animMove0, 3 to 5 use animMove1, and 6 and up use animMove2.
        if(theLevel<3)
        {theMovingZ = CommonStats.animMove0;}
        else if (theLevel>=3 && theLevel <6)
        {theMovingZ = CommonStats.animMove1;}
        else if (theLevel >= 6)
        {theMovingZ = CommonStats.animMove2;}
        theNextAnim = theMovingZ[Random.Range(0, theMovingZ.Length)];
        // A clip name outside these five leaves mySpeed at whatever value it already had.
        if(theNextAnim == "simpleWalk" || theNextAnim == "funnyWalk")
        { mySpeed = Random.Range(CommonStats.speedNormal[0], CommonStats.speedNormal[1]);}
        else if(theNextAnim == "shamble" || theNextAnim == "crouchMove")
        { mySpeed = Random.Range(CommonStats.speedScare[0], CommonStats.speedScare[1]);}
        else if(theNextAnim == "run")
        { mySpeed = Random.Range(CommonStats.speedRun[0], CommonStats.speedRun[1]);}
        // At level 4 the speed is multiplied by 1 + 4 * speedRateLevel, for example 1.4 with a
        // rate of 0.1.
        float tempSpeedRate = 1 + CommonStats.speedRateLevel * theLevel;
        mySpeed = mySpeed * tempSpeedRate;
        myMove = new Vector3(0, 0, mySpeed);
        // Becomes Moving at 90% of the burrow duration, slightly before the clip ends.
        nextActionTime = Time.time + CommonStats.dura_burrowUp*0.9f;
        zState = myState.Burrowing;
    }

    public void rotateToTarget()
    {    
        float myX = transform.position.x;
        float rX = 0;
        // Zombies spawned left of -2 aim at x between -1 and -0.4, and those right of 2 aim at 0.4
        // to 1, so the side lanes converge toward the middle.
        if(myX <-2)
        {rX = Random.Range(-1, -0.4f);}
        else if(myX >2)
        {rX = Random.Range(0.4f, 1f);}
        else if(myX >= -2 && myX <= 2)
        {rX = Random.Range(-0.4f, 0.4f);}
        // Looks at a point at the zombie's own height, so it turns without tilting.
        Vector3 initRotat = new Vector3(rX, transform.position.y, CommonStats.attackPosi);
        transform.LookAt(initRotat);
    }

    private void Update()
    {
        // The state checks are separate ifs, so a change made in one block is seen by later blocks
        // in the same frame. takeTheAttack sets nextActionTime before yielding, so the Attacking
        // check does not start a second attack that frame.
        if(zState == myState.Burrowing)
        {        
            if (Time.time >= nextActionTime)
            {
                zState = myState.Moving;
                StartCoroutine(makeSomeNoise());
                gSign.SetActive(true);
                anim.CrossFade(theNextAnim);
                iCanDie = true;
            }
        }
        if (zState == myState.Moving)
        {           
            if (transform.position.z < CommonStats.attackPosi)
            {
                // Translate works in local space, so the zombie moves along the heading set by
                // rotateToTarget.
                transform.Translate(myMove * Time.deltaTime);
                // Restarts the walk clip whenever it stops, keeping the zombie animated while it
                // moves.
                if (!anim.IsPlaying(theNextAnim))
                {
                    anim.CrossFade(theNextAnim);
                }
            }
            else
            {
                zState = myState.Attacking;
                theNextAnim = CommonStats.animAttack[Random.Range(0, CommonStats.animAttack.Length)];
                StartCoroutine(takeTheAttack());
            }
        }
        if (zState == myState.Attacking)
        {
            if (Time.time >= nextActionTime)
            {
                StartCoroutine(takeTheAttack());
            }
        }
        if(zState == myState.PrepareToDie)
        {
            if(Time.time >= nextActionTime)
            {
                // Deactivation is what ZSpawn's pool treats as free for reuse.
                gameObject.SetActive(false);
            }
        }
        
    }
    //sounds
    private IEnumerator makeSomeNoise()
    {
        // While Moving, the coroutine groans and then restarts itself. The state is checked only
        // at the start of each call, so a restart after the state changes plays the attack or hit
        // sound instead.
        if(zState == myState.Moving)
        {	        
            float delayNow = Random.Range(0.5f, 1f);
            yield return new WaitForSeconds(delayNow);
            sfx_groan.playNext();            
            float delayNext = Random.Range(1, 2.5f);
            yield return new WaitForSeconds(delayNext);
            StartCoroutine(makeSomeNoise());
	    }
        else if(zState == myState.Attacking)
        {sfx_atk.playNext();}
        else if(zState == myState.PrepareToDie)
        {sfx_hit.playNext();}
    }
    private IEnumerator takeTheAttack()
    {
        if (zState == myState.Attacking)
        {
            // Set before the yield, which schedules the next attack 2 s later.
            nextActionTime = Time.time + attackDelay;
            anim.CrossFade(theNextAnim);
            yield return new WaitForSeconds(0.25f);
            // Damage lands 0.25 s after the attack clip starts.
            gControl.onHit();
            StartCoroutine(makeSomeNoise());
        }
    }
    //out side
    public void imHit()
    {
        if (iCanDie)
        {
            // Stops the groan loop and any pending attack, so a dying zombie cannot still call
            // onHit.
            StopAllCoroutines();
            iCanDie = false;
            gSign.SetActive(false);
            int fallAnimID = Random.Range(0, CommonStats.animFall.Length);
            theNextAnim = CommonStats.animFall[fallAnimID];
            // Removal happens after three times the chosen fall clip's duration.
            nextActionTime = Time.time + CommonStats.duraFall[fallAnimID] * 3;
            zState = myState.PrepareToDie;
            StartCoroutine(makeSomeNoise());            
            anim.CrossFade(theNextAnim);
            //effect
            GameObject theFX = CFX_SpawnSystem.GetNextObject(dieEffect,false);
            theFX.transform.position = new Vector3(transform.position.x, 1.5f, transform.position.z);
            theFX.SetActive(true);
            GameObject expF = CFX_SpawnSystem.GetNextObject(explodeEff, false);
            expF.transform.position = new Vector3(transform.position.x, 2f, transform.position.z);
            expF.SetActive(true);            
        }
    }

    public void changeToIdle()
    {
        zState = myState.Idle;
        anim.CrossFade(CommonStats.anim_idle);
    }

    public void changeToDance()
    {
        zState = myState.Idle;
        sfx_groan.StopAll();
        sfx_atk.StopAll();
        anim.CrossFade(CommonStats.anim_dance);
    }

    public void slowDown(float percen)
    {
        // Multiplicative: two calls with 0.5 leave a quarter of the speed until the next callMeUp
        // sets a new speed.
        mySpeed = mySpeed * percen;
        myMove = new Vector3(0, 0, mySpeed);
    }

    public void onResume()
    {
        nextActionTime += CommonStats.pausedTime;
    }
}
