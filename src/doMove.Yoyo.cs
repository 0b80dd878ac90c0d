using UnityEngine;
using DG.Tweening;

public class doMove : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Moves 1.5 units right and back every 0.2 s forever; the tween is never killed here.
    /// </summary>
    void OnEnable()
    {
       transform.DOLocalMoveX(transform.localPosition.x + 1.5f, 0.2f).SetLoops(-1, LoopType.Yoyo);
    }
}
