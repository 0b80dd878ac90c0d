using UnityEngine;
using DG.Tweening;
using System.Collections;

/// <summary>
/// Tweens the RectTransform's anchored position to GoalV3 after a delay and snaps back to the start
/// when disabled.
/// </summary>
public class DoMoveRect : MonoBehaviour
{

	private RectTransform ThisTF;
	public float Time = 1;

	private Vector3 InitV3;
	public Vector3 GoalV3;
	public bool IsLoop;
	public LoopType loopType;

	public bool isUnscaled;

	public float delay;

	void Awake() {
		ThisTF = transform.GetComponent <RectTransform>();
		// Captured once in Awake, so the reset on disable always returns to the position the
		// object first had.
		InitV3 = ThisTF.anchoredPosition3D;
	}

	void OnEnable()
	{
		StartCoroutine(domove());
	}
	void OnDisable()
	{
		// DOKill(false) stops the tween without completing it, then the position is forced back by
		// hand.
		ThisTF.DOKill(false);
		ThisTF.anchoredPosition3D = InitV3;
	}
	IEnumerator domove()
	{
		// WaitForSeconds uses scaled time, so with isUnscaled the tween's own delay, which runs on
		// unscaled time too, takes its place and the move starts while timeScale is 0.
		yield return new WaitForSeconds(isUnscaled ? 0 : delay);
		Tweener t = ThisTF.DOAnchorPos3D(GoalV3 , Time, false).SetEase(DG.Tweening.Ease.Linear);
		if (IsLoop){
			// -1 means loop forever.
			t.SetLoops(-1,loopType);
		}
		if(isUnscaled)
		{
			t.SetUpdate(true);
			t.SetDelay(delay);
		}
	}
}
