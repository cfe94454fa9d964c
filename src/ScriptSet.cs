/*
 * Moves its object left by speed units per second in each Update while the game is Playing. By
 * message, it can start that movement from Animation or snap the object to finalPosition.
 */
using UnityEngine;

public class ScriptSet : MonoBehaviour
{
    public ScriptControlGame scrControlGame;
    public float speed = 2;
    public Vector3 finalPosition;

    void Update()
    {
        if (scrControlGame.gameState == GameState.Playing)
        {
            Vector3 position = transform.position;
            transform.position = new Vector3(position.x - speed * Time.deltaTime, position.y, position.z);
        }
    }

    public void activeMovementSet()
    {
        // Only a call made during Animation changes the state; calls in any other state do
        // nothing.
        if (scrControlGame.gameState == GameState.Animation)
        {
            scrControlGame.gameState = GameState.Playing;
        }
    }

    public void ActiveChangePosition()
    {
        transform.position = finalPosition;
    }
}
