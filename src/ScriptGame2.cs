/*
 * Marks level two on the player, selecting the second death animation.
 */
using UnityEngine;

public class ScriptGame2 : MonoBehaviour
{
    public ScriptPJ scrPJ;
    void Start()
    {
        scrPJ.nivel2 = true;
        scrPJ.nivel1 = false;
    }
}
