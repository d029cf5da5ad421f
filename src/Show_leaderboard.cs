/*
 * Opens the leaderboard screen through the object named "Google Play Manager" when the finger that
 * pressed this control is lifted.
 */
using UnityEngine;

public class Show_leaderboard : TouchLogic {
    GameObject google_play;
    bool isPressed;
    int thisfingerid = 64;
    void Start()
    {
        // Looked up once in Start, so the object must already exist by then. Google_Play_Manager
        // keeps itself alive across scene loads.
        google_play = GameObject.Find("Google Play Manager");
    }
    void ButtonPressed()
    {
        if (!isPressed)
        {
            thisfingerid = currentTouch;
            instance.myTouch[(thisfingerid)] = true;
            isPressed = true;
        }

    }
    void TouchEnded()
    {
        if (currentTouch == thisfingerid && isPressed)
        {
            isPressed = false;
            instance.myTouch[(thisfingerid)] = false;
            google_play.GetComponent<Google_Play_Manager>().ShowLeaderBoard();
        }

    }
    void TouchedScreen()
    {

    }
}
