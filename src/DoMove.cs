/*
 * Each time the object is enabled, it goes back to the local position recorded in Awake and tweens
 * to addLocalMoveV3 over time seconds. If isLoop is set, the tween repeats without end. Disabling
 * the object kills its tweens.
 */
using UnityEngine;
using DG.Tweening;

public class DoMove : MonoBehaviour
{
		Transform ThisTF;

		Vector3 InitLocalPositionV3;
		public Vector3 addLocalMoveV3;
		public float time = 1;
		public bool isLoop = false;
		public LoopType _looptype = LoopType.Yoyo;

		void Awake ()
		{

				ThisTF = transform;
		
				InitLocalPositionV3 = ThisTF.localPosition;
		}


		void OnEnable ()
		{
	
				ThisTF.localPosition = InitLocalPositionV3;
				Debug.Log (InitLocalPositionV3);
				// addLocalMoveV3 is an absolute local end position, not an offset from the start.
				Tweener tween = ThisTF.DOLocalMove (addLocalMoveV3, time);
	
				if (isLoop)
						tween.SetLoops (-1, _looptype);

		}
	
		void OnDisable ()
		{
				ThisTF.DOKill (false);
		}

}
