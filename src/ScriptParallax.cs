/*
 * Scrolls the bubble image vertically by shifting its UV rect; at 0.02 a full texture repeat takes
 * 50 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScriptParallax : MonoBehaviour
{
    public float parallaxSpeed = 0.02f;
    public RawImage bubbles;

    void Update()
    {
        float finalSpeed = parallaxSpeed * Time.deltaTime;
        bubbles.uvRect = new Rect(0f, bubbles.uvRect.y - finalSpeed, 1f, 1f);

    }
}
