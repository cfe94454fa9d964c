/*
 * Pins the frame rate to framerate, turning off vSync so the target applies and reapplying it
 * whenever it drifts.
 */
using UnityEngine;

public class ScriptFPS : MonoBehaviour
{
    public int framerate = 60;

    void Awake()
    {
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = framerate;
    }

    void Update()
    {
        if (Application.targetFrameRate != framerate)
        {
            Application.targetFrameRate = framerate;
        }
    }
}
