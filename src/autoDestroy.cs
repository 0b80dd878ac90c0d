/*
 * Deactivates its object t scaled seconds after each enable, so the timer restarts whenever the
 * object is reused.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class autoDestroy : MonoBehaviour
{
    public float t;
    private void OnEnable()
    {
        StartCoroutine(disabled());
    }

    IEnumerator disabled()
    {
        yield return new WaitForSeconds(t);
        gameObject.SetActive(false);
    }
}
