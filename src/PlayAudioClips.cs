/*
 * Plays libAudio clips one after another on an AudioSource added at Start, in shuffled or listed
 * order through pArray. While playAuto is true, Update starts the next clip whenever the source
 * stops, wrapping back to the first. The fade helpers and StopAll can turn autoplay off.
 */
using UnityEngine;

public class PlayAudioClips : MonoBehaviour {
	public bool playAuto, sound3D = true, playRandom = true;
	private bool firstAuto;
	private AudioSource aPlayer;
	public AudioClip[] libAudio;
	private int playCount;
	private int[] pArray;
	public randomizeArray rdma;
	
	// Use this for initialization
	void Start () {
		// Keeps the starting playAuto value so makeFadeIn can restore it after a fade-out that
		// stopped autoplay.
		firstAuto = playAuto;
		aPlayer = gameObject.AddComponent<AudioSource>();
		// Fully 2D by default. sound3D raises the blend to 0.8 and sets the 1 to 11 distance
		// range.
		aPlayer.spatialBlend = 0; 
		aPlayer.playOnAwake = false;
		aPlayer.loop = false;
		if (sound3D) {
			aPlayer.spatialBlend = 0.8f; 
			aPlayer.minDistance = 1;
			aPlayer.maxDistance = 11;
		}
		pArray = rdma.creatAnSimpleIntArray (libAudio.Length);
		if (playRandom) {
			// Shuffled once only, so the same order repeats on every pass.
			pArray = rdma.shuffleInt (pArray);
		}
		if (playAuto) {
			playNext();
		}
	}
	
	public void playNext(){
		// Wraps back to the start after the last clip.
		if (playCount >= libAudio.Length) {
			playCount = 0;
		}
		aPlayer.clip = libAudio[pArray[playCount]];
		aPlayer.Play ();
		playCount ++;
	}

	public void makeFadeOut(float duration, bool andStop){
		if (andStop) {
			playAuto = false;
		}
		StartCoroutine(AudioFX.FadeOut(aPlayer, duration));
	}

	public void makeFadeIn(float duration){
		StartCoroutine (AudioFX.FadeIn (aPlayer, duration));
		// Restores autoplay to its starting value rather than forcing it on.
		playAuto = firstAuto;
	}

	public void StopAll(){
		aPlayer.Stop ();
		playAuto = false;
	}
	
	// Update is called once per frame
	void Update () {
		// Checked every frame, so with autoplay on the next clip starts on the first frame after
		// the previous one ends.
		if (playAuto && !aPlayer.isPlaying) {
			playNext();
		}
	}
}
