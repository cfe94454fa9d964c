/*
 * Marks level one on the player, which selects its death animation.
 */
using UnityEngine;

public class ScriptGame1 : MonoBehaviour
{
    public ScriptPJ scrPJ;
    void Start()
    {
        scrPJ.nivel1 = true;
        scrPJ.nivel2 = false;
    }
}
