/*
 * A touch button that claims the pressing finger in TouchLogic's shared fingerClaims table and
 * releases it when that finger's touch ends. On release it reports a visit through
 * Google_Play_Manager, then tries an app link and falls back to a web address.
 */
using System.Collections;
using UnityEngine;

public class FaceBool_Page : TouchLogic
{
    private bool isPressed;
    /// <summary>
    /// Holds the claimed finger id; it is replaced on the first press.
    /// </summary>
    private int thisfingerid = 64;
    private GameObject google_play;
    private bool leftApp = false;
    void Start()
    {
        google_play = GameObject.Find("Google Play Manager");
    }
    private void ButtonPressed()
    {

        if (!this.isPressed)
        {
            this.thisfingerid = this.currentTouch;
            TouchLogic.instance.fingerClaims[this.thisfingerid] = 1;
            this.isPressed = true;
        }
 
    }
    private void TouchEnded()
    {
        if (this.currentTouch == this.thisfingerid && this.isPressed)
        {
            this.isPressed = false;
            TouchLogic.instance.fingerClaims[this.thisfingerid] = 0;
            // The lookup is repeated here, so a manager removed after Start is only logged.
            if(GameObject.Find("Google Play Manager") == null)
            {
                Debug.Log("periya_punda");
            }
            // Otherwise the reference found in Start reports the visit.
            else
                google_play.GetComponent<Google_Play_Manager>().AchievementAlphaVisit();
            StartCoroutine(OpenFacebookPage());
        }
    }

    /// <summary>
    /// Any pause within the 1 s wait is taken to mean the app link opened; with no pause, the web
    /// address opens instead.
    /// </summary>
    private IEnumerator OpenFacebookPage()
    {
        leftApp = false;
        Application.OpenURL("fb://page/000000000000000");
        yield return new WaitForSeconds(1);
        if (leftApp)
        {
            leftApp = false;
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/examplestudio");
        }
    }
    void OnApplicationPause()                                                          
    {
        // Any pause sets this; the coroutine clears it before the app link and after reading.
        leftApp = true;
    }

    private void TouchedScreen()
    {
    }
}
