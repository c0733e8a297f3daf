/*
 * Steps through the tutorial pages in _HT one at a time, with a "page / total" title. _TuTo0 is
 * shown on the first page and _TuTo1 on the second. After the last page it writes the first-play
 * key, then loads Play or the home scene depending on MySettings.howAndPlay. Escape returns home.
 */
using UnityEngine;
using UnityEngine.UI;

public class HowTo : MonoBehaviour {
	public GameObject _Loading, _TuTo0, _TuTo1;
	private int count = 0;
	public GameObject[] _HT;
	public Text title;
	private string scnPlay = "Play", firstPlayKey = "firstTimePlay";

	// Use this for initialization
	void Start () {
		_HT [0].SetActive (true);
		_TuTo0.SetActive (true);
		title.text = "How To Play 1 / " + _HT.Length.ToString ();
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKeyUp (KeyCode.Escape)) {
			_Loading.SetActive (true);
			Application.LoadLevel (0);
		}
	}

	public void clickNext(){
		_HT [count].SetActive (false);
		_TuTo0.SetActive (false);
		_TuTo1.SetActive (false);
		count++;
		// _TuTo1 appears only on the second page and is hidden again by the next click.
		if (count == 1) {
			_TuTo1.SetActive (true);
		}
		// With 3 pages, the third click makes count 3 and leaves the scene.
		if (count >= _HT.Length) {
			if (!PlayerPrefs.HasKey (firstPlayKey)) {
				// Writing this key is what makes HomeControl.clickDiffi skip the tutorial from
				// then on.
				PlayerPrefs.SetInt(firstPlayKey, 1);
			}
			_Loading.SetActive (true);
			if (MySettings.howAndPlay) {
				Application.LoadLevel (scnPlay);
			} else {
				Application.LoadLevel (0);
			}
		} else {
			_HT [count].SetActive (true);
			title.text = "How To Play " + (count + 1).ToString () + " / " + _HT.Length.ToString ();
		}
	}
}
