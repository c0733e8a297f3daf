/*
 * Coroutines that ramp an AudioSource's volume one frame at a time over FadeTime seconds; callers
 * run them with StartCoroutine.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class AudioFX
{
     public static IEnumerator FadeOut(AudioSource audioSource, float FadeTime) 
     {        
         float startVolume = audioSource.volume;
 
         while (audioSource.volume > 0) 
         {
             // Each second removes startVolume/FadeTime, so a volume of 0.8 with FadeTime 2 drops
             // 0.4 per second and reaches silence after about two seconds.
             audioSource.volume -= startVolume * Time.deltaTime / FadeTime;
 
             yield return null;
         }
         
         audioSource.Pause();   
         // The volume is restored so the next play starts at its usual level.
         audioSource.volume = startVolume;
     }
 
     public static IEnumerator FadeIn(AudioSource audioSource, float FadeTime) 
     {
         float startVolume = audioSource.volume;
         audioSource.Play();

         while (audioSource.volume < 1f) 
         {
             audioSource.volume += (1f - startVolume) * Time.deltaTime / FadeTime;
             yield return null;
         }      
     }   
}
