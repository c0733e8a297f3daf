/*
 * Gives a button a pulse: it grows to 1.2 times its x and y scale for 60% of the duration, then
 * returns to its size for the rest.
 */
using UnityEngine;
using System.Collections;


public class buttonClickEff : MonoBehaviour
{

    private Hashtable oriScale = new Hashtable();

    public void clickScaleEff(GameObject theButton, float duration)
    {
        StartCoroutine(scaleEff(theButton, duration));
    }

    IEnumerator scaleEff(GameObject bt, float dura)
    {
        Vector3 ori = bt.transform.localScale;
        // The first scale seen for each button is reused, so clicks during a pulse don't compound
        // the growth.
        if (oriScale.ContainsKey(bt))
        {
            ori = (Vector3)oriScale[bt];
        }
        oriScale[bt] = ori;
        Vector3 tg = new Vector3(ori.x * 1.2f, ori.y * 1.2f, ori.z);
        float time1 = (0.6f * dura);
        float time2 = (0.4f * dura);

        iTween.ScaleTo(bt, tg, time1);
        yield return new WaitForSeconds(time1);
        iTween.ScaleTo(bt, ori, time2);
    }
}
