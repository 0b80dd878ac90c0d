/*
 * On each enable, snaps the object to startScale and tweens it to endScale over life seconds,
 * repeating back and forth forever when isLoop is set. OnDisable kills the transform's tweens, so
 * a re-enable starts fresh.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine;

public class doscale : MonoBehaviour
{
    public Vector3 startScale;
    public Vector3 endScale;
    public float life;
    public bool isLoop;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable()
    {
        transform.localScale = startScale;
        if (isLoop)
        {
            transform.DOScale(endScale, life).SetLoops(-1, LoopType.Yoyo);
        }else
        {
            transform.DOScale(endScale, life);
        }
    }

    void OnDisable()
    {
        transform.DOKill();
    }
}
