/*
 * When the finger that pressed this control is lifted, clears that finger's mark in
 * instance.myTouch. It then calls StopGame on the NetworkManagerCustom of the object named
 * "NetworkManager", which must exist in the scene.
 */
using UnityEngine;

public class Main_Menu_M : TouchLogic
{
    bool isPressed;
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
            instance.myTouch[(thisfingerid)] = false;
            GameObject.Find("NetworkManager").GetComponent<NetworkManagerCustom>().StopGame();
        }

    }
    void TouchedScreen()
    {

    }
}
