/*
 * Value gift-pack window: Buy fills a page-log record and opens the pay popup with pay point 200,
 * and Exit hides the window.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class bargainGiftface : MonoBehaviour {
	public Transform ButtBuy;
	public GameObject BtnExit;
	public bargainGiftface () {
	
	}
	void Awake () {
	
	}

	void OnEnable(){
	}
	public void Buy(){
		PageLog cc = new PageLog();
		cc.type = 2;
		cc.OriPage = "超值礼包界面";
		cc.GoalPage = "购买超值礼包按键";
		cc.remark = string.Empty;
		PopWindow.PayPoint = 200;
		UIManager.Self.PopWindow.SetActive(true);
	}
	public void Exit()
	{
		gameObject.SetActive(false);
	}
	void Update () {
	
	}
	void OnDisable(){
	}
}
