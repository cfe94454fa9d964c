/*
 * Fires the AnimalGanar trigger on its own object's Animator.
 */
using UnityEngine;

public class ScriptAnimal : MonoBehaviour
{
    public void AnimacionAnimalGanar()
    {
        GetComponent<Animator>().SetTrigger("AnimalGanar");
    }
}
