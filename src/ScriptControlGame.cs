/*
 * Drives the level's phases each frame, moving the set after five seconds and showing the death or
 * final UI once the state calls for it.
 */
using UnityEngine;

public class ScriptControlGame : MonoBehaviour
{
    public GameObject set;
    float timeSet;
    public Camera camara;
    public GameObject UIFinal;
    public GameObject UIDie;
    public bool ganar;
    public GameState gameState = GameState.Playing;
    void Start()
    {
        // Overrides the Playing default, so every level opens in Animation.
        gameState = GameState.Animation;
        camara.orthographicSize = 5;
    }

    // Update is called once per frame
    void Update()
    {
        timeSet += Time.deltaTime;

        if (timeSet >= 5)
        {
            set.SendMessage("activeMovementSet");
        }
        if (gameState == GameState.Die) { Invoke("ActiveUIDie", 0.5f); }
        if (gameState == GameState.PreVictory) { set.SendMessage("ActiveChangePosition"); }
        // This runs before the AfterVictory check, so ganar must be cleared first or Victory
        // overwrites AfterVictory in the same frame.
        if (ganar) { gameState = GameState.Victory; }
        if (gameState == GameState.AfterVictory) { Invoke("ActiveUIFinal", 3); }
    }

    void ActiveUIDie() { UIDie.SetActive(true); }

    public void ActiveUIFinal()
    {
        UIFinal.SetActive(true);
    }
}
