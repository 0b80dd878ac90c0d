/*
 * Hides the object and its children on Start, then shows them again after delayTime seconds
 * through Invoke.
 */
using UnityEngine;

public class Delay : MonoBehaviour
{
    public float delayTime = 1f;

    void Start()
    {
        gameObject.SetActiveRecursively(false);
        Invoke("DelayFunc", delayTime);
    }

    void DelayFunc()
    {
        gameObject.SetActiveRecursively(true);
    }
}
