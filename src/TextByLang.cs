/*
 * Sets the Text component's string, and optionally its font, to the entries for
 * MySettings.langChoose each time the object is enabled.
 */
using UnityEngine;
using UnityEngine.UI;

public class TextByLang : MonoBehaviour 
{
    private Text myText;
    public bool multiFonts;
    public Font[] myFont;
    public string[] inputTxt;

    private void OnEnable()
    {
        myText = GetComponent<Text>();
        myText.text = inputTxt[MySettings.langChoose];
        if (multiFonts)
        { myText.font = myFont[MySettings.langChoose]; }
    }
}
