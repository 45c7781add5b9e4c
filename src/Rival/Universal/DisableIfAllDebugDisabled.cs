/*
 * Deactivates its game object on Start when global settings are missing or disable all debugs.
 */
using UnityEngine;

public class DisableIfAllDebugDisabled : MonoBehaviour
{
    void Start()
    {
        if (MendelTools.GlobalGameSettings == null ||
            MendelTools.GlobalGameSettings.disableAllDebugs)
        {
            gameObject.SetActive(false);
        }
    }


}
