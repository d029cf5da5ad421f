/*
 * Switches the parent Animator's "UI" integer to ui_index when the finger that pressed this
 * control is lifted. Buttons flagged mainMenu also record the chosen branch in "SorM", which other
 * scripts read to pick screens and preference keys.
 */
using UnityEngine;

public class Change_UI : TouchLogic
{
    bool isPressed;
    public int ui_index;
    public bool mainMenu;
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
            int screen = ui_index;
            // On a main-menu button, ui_index 1 stores "SorM" 0 and ui_index 9 stores "SorM" 1;
            // other indices leave it unchanged.
            if (mainMenu)
            {
                if (ui_index == 1)
                {
                    PlayerPrefs.SetInt("SorM", 0);
                }
                else if (ui_index == 9)
                {
                    PlayerPrefs.SetInt("SorM", 1);
                }
            }
            else
            {
                // Elsewhere, ui_index 1 is redirected by "SorM". For example, with "SorM" 1 the
                // Animator receives 9 instead of 1.
                if (ui_index == 1)
                {
                    if (PlayerPrefs.GetInt("SorM", 0) == 0)
                    {
                        screen = 1;
                    }
                    else
                    {
                        screen = 9;
                    }
                }
            }
            isPressed = false;
            GetComponentInParent<Animator>().SetInteger("UI", screen);

            instance.myTouch[(thisfingerid)] = false;

        }

    }
    void TouchedScreen()
    {

    }
    void AnaloguePressed()
    {


    }
}
