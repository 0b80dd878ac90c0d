/*
 * Whenever the object is enabled, tweens the local rotation toward RotateV3 over Time seconds. On
 * disable it kills the transform's tweens and restores the angles saved in Awake, so each enable
 * starts from the same pose.
 */
using DG.Tweening;
using UnityEngine;

public class DoRotate : MonoBehaviour {

    public float Time = 1;
    

    public bool IsLoop;

    public bool yoyoLoop;

    Transform ThisTF;
    Vector3 InitV3;
    public Vector3 RotateV3;

	void Awake () 
    {
        ThisTF = transform;

        InitV3 = ThisTF.localEulerAngles;
	}
    

    void OnEnable()
    {
        // A yoyo loop runs alone: it is the only tween on the transform.
        if (IsLoop && !yoyoLoop)
        {
            // Without yoyo, a looping rotation repeats the linear turn forever, and a non-looping
            // one runs once. The yoyo tween keeps the default ease.
            ThisTF.DOLocalRotate(RotateV3, Time, RotateMode.FastBeyond360).SetEase( Ease.Linear).SetLoops(-1);
        }
        else if (!yoyoLoop)
        {
            ThisTF.DOLocalRotate(RotateV3, Time, RotateMode.FastBeyond360).SetEase(Ease.Linear);
        }
        if (yoyoLoop)
        {
            ThisTF.DOLocalRotate(RotateV3, Time, RotateMode.FastBeyond360).SetLoops(-1, LoopType.Yoyo);
        }
      
    }

    void OnDisable()
    {
        ThisTF.DOKill();

        ThisTF.localEulerAngles = InitV3;
    }
}
