/*
 * Spawns one smoke prefab at this object's position and rotation per call.
 */
using UnityEngine;

public class ScriptGeneratorSmoke : MonoBehaviour
{
    public GameObject smokePrefab;

    public void GenerarSmoke()
    {
        Instantiate(smokePrefab, transform.position, transform.rotation);
    }
}
