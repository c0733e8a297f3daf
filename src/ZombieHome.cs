/*
 * Drives a character's random idle behaviour. Start picks a random skin and waits out most of the
 * burrow-up time. Update then alternates between looping the idle clip and playing a random action
 * clip, and nextActionTime decides when each one ends.
 */
using UnityEngine;

public class ZombieHome : MonoBehaviour
{

    public enum myState
    {
        Burrowing,
        SomeAction,
        Idle
    }

    public myState zState;
    public Texture[] myTexture;
    public Renderer myBodyRender;

    float nextActionTime;         
    string theNextAnim;
    Animation anim;
   
    string idleAnim = "idle_normal";
    float idleDura = 0.29f;
    string[] aAnim = { "happy", "danceThriller", "idle_lookAround", "idle_scratchHead", "no", "yes" };
    /// <summary>
    /// Clip lengths in seconds, matched to aAnim by index, so both arrays must keep the same length
    /// and order.
    /// </summary>
    float[] aDura = { 2.14f, 4.0f, 2.29f, 1.2f, 1.01f, 1.01f };

    void Start()
    {
        anim = GetComponent<Animation>();
        myBodyRender.material.mainTexture = myTexture[Random.Range(0, myTexture.Length)];
        nextActionTime = Time.time + CommonStats.dura_burrowUp * 0.9f;
        zState = myState.Burrowing;
    }

    void Update()
    {
        if (zState == myState.Burrowing || zState == myState.SomeAction)
        {
            if (Time.time >= nextActionTime)
            {
                anim.CrossFade(idleAnim);
                // The integer Random.Range excludes its upper bound, which gives 3 to 5 loops; 4
                // loops waits 0.29 * 4 = 1.16 seconds.
                int idleLoops = Random.Range(3, 6);
                nextActionTime = Time.time + idleDura * idleLoops;
                zState = myState.Idle;
            }
        }
        if (zState == myState.Idle)
        {
            if (Time.time >= nextActionTime)
            {
                takeSomeAction();
            }
        }
    }

    void takeSomeAction()
    {
        int theIndex = Random.Range(0, aAnim.Length);
        theNextAnim = aAnim[theIndex];
        nextActionTime = Time.time + aDura[theIndex];
        anim.CrossFade(theNextAnim);
        zState = myState.SomeAction;
    }
}
