/*
 * Opens the privacy policy page when this object is clicked.
 */
using UnityEngine;

public class ScriptPrivacy : MonoBehaviour
{
    public void OnMouseDown()
    {
        Application.OpenURL("https://studio.example/privacy-policy/privacy-policy-octopus");
    }
}
