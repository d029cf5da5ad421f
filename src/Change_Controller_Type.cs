/*
 * Saves Mode_index under the "Analogue" preference when a touch that began on this control ends.
 * ButtonPressed records currentTouch as the finger, and isPressed stops a second finger from
 * replacing it; TouchEnded acts only for that finger and then clears its mark in instance.myTouch.
 */
using UnityEngine;

public class Change_Controller_Type : TouchLogic
{
    bool isPressed;
    public int Mode_index;
    int thisfingerid = 64;
    void ButtonPressed()
    {
        if (!isPressed)
        {
            thisfingerid = currentTouch;
            isPressed = true;
            instance.myTouch[(thisfingerid)] = true;
        }

    }
    void TouchEnded()
    {
        if (currentTouch == thisfingerid && isPressed)
        {
            isPressed = false;
            PlayerPrefs.SetInt("Analogue", Mode_index);
            instance.myTouch[(thisfingerid)] = false;
        }

    }
    void TouchedScreen()
    {

    }
}
