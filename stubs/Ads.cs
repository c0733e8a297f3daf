// Stand-in for the game's ad scripts (an ad service, not rebuilt): a line is printed where an
// interstitial would show or go.
using UnityEngine;

public class admobOnly : MonoBehaviour
{
	public void showTheInter() { Debug.Log("Ad: interstitial shown"); }
	public void destroyInter() { Debug.Log("Ad: interstitial closed"); }
}

public class admobAndALter : MonoBehaviour { }
