/*
 * Keeps a single live instance: the first copy to run Awake becomes Instance, and any later copy
 * destroys its whole game object. Instance stays null until some copy has woken.
 */
using UnityEngine;

public class Some_Other_Class : MonoBehaviour
{

    #region Singleton
    static private Some_Other_Class __instance;
    static public Some_Other_Class Instance
    {
        get
        {
            return __instance;
        }
    }
    void Awake()
    {
        if (__instance != null && __instance != this)
        {
            Destroy(gameObject);
            return;
        }
        else
        {
            __instance = this;
        }
    }
    #endregion

}
