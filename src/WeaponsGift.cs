/*
 * Runs a weapon gift-pack window. OnEnable picks which buy children and exit button show from
 * Loading and AldeniaManager flags and plays sound 9. Update reveals the exit button near the
 * clip's end. BtnBuy logs the click, then either spends diamonds to unlock five weapons and
 * refresh other open screens, or opens the pay popup.
 */
using UnityEngine;
using System.Timers;
using UnityEngine.UI;
using DG.Tweening;

public class WeaponsGift : MonoBehaviour {

	public static WeaponsGift self;
	/// <summary>
	/// Searches the scene only while self is unset; OnEnable also assigns self.
	/// </summary>
	public static WeaponsGift Instance
	{
		get{
			if(self==null)
			{
				self=FindObjectOfType(typeof(WeaponsGift)) as WeaponsGift;
			}
			return self;
		}
	}

	public GameObject BtnExit;

	public Image cost;
	public Sprite costSprite;
	public Sprite costSprite20;

	public GameObject heiping;

	public GameObject[] BuyChild;
	void Awake () {
	
	}
	void OnEnable(){
		self=this;
		if(Loading.AutoOpenWindow){
			// With soundbananer set, exit stays hidden until Update sees playback near the clip's
			// end.
			if(AldeniaManager.soundbananer)
			{
				BtnExit.SetActive(false);
			}
			if(Loading.UUC)
			{
				BuyChild[0].SetActive(false);
				BuyChild[1].SetActive(false);
			}
			else
			{
				BuyChild[0].SetActive(true);
				BuyChild[1].SetActive(true);
			}

		}
		else
		{
			BuyChild[0].SetActive(false);
			BuyChild[1].SetActive(false);
		}
		AudioManager.self.Plays (9);




	}
	void Update(){
		if(Loading.AutoOpenWindow)
		{
			// Shows exit once playback is within 0.1 seconds of the clip length, e.g. at 4.9 s of
			// a 5 s clip.
			if(AldeniaManager.soundbananer&&audio.time>=(audio.clip.length-0.1f))
			{
				BtnExit.SetActive(true);
			}
		}
	}
	public void Exit()
	{
		gameObject.SetActive(false);
	}

	public void BtnBuy()
	{
		GetWindow.isPlay = 2;
		PageLog cc = new PageLog();
		cc.type = 2;
		cc.OriPage = "武器礼包界面";
		cc.GoalPage = "购买武器礼包按键";
		cc.remark = string.Empty;
		Logment.self.setPageGoto (cc);




		// When isGenerl is true, the purchase goes to PopWindow with pay point 35 instead.
		if(!Loading.isGenerl)
		{
			Debug.Log("武器礼包");
			// Nothing is saved or refreshed unless UseDiamond returns true.
			if(TopInterface.self.UseDiamond(1500,155,-9999,41,"1_155_0_0_"+FigureInterface.AtmLevel.ToString()+"_-9999"))
			{
				Loading.SaveIsBuy("荣耀宽刃",true);
				Loading.SaveIsBuy("荣耀手环",true);
				Loading.SaveIsBuy("荣耀双刃",true);
				Loading.SaveIsBuy("荣耀长枪",true);
				Loading.SaveIsBuy("荣耀双爪",true);
				PlayerPrefs.SetString("WeaponsGift","true");
				
				if(MainUI.self.FigureFace.activeSelf)
				{
					FigureInterface.self.btnWeaponGift.SetActive(false);
				}
				if(FigureInterface.self!=null)
				{
					FigureInterface.self.ButtLevelup.SetActive(true);
					FigureInterface.self.ButtBuy.SetActive(false);
					FigureInterface.self.BtnStartGame.SetActive(true);
					for(int i=0;i<FigureInterface.self.Rmb.Length;i++)
					{
						FigureInterface.self.Rmb[i].SetActive(false);
					}
					// Rmb is indexed by atm.id minus one, so ids start at 1.
					FigureInterface.self.Rmb[FigureInterface.atm.id-1].SetActive(true);
					
				}
				if(WeaponInterface.self!=null)
				{
					WeaponInterface.self.UpdateBtn();
				}
				if(TopInterface.self!=null)
				{
					TopInterface.self.UpdateDiamond();
					TopInterface.self.supergift0.SetActive(false);
					TopInterface.self.supergift1.SetActive(false);
				}
				if(FailUI.self!=null)
				{
					FailUI.self.supgift.SetActive(false);
				}
				if(Cover.self!=null)
				{
					Cover.self.SuperG.SetActive(false);
				}
				Exit();
				GetWindow.select = 49;
				UIManager.Self.GetWindow.SetActive(true);
			}
		}
		else
		{
			PopWindow.PayPoint = 35;
			UIManager.Self.PopWindow.SetActive(true);
		}
	}
	void OnDisable()
	{
		AudioManager.self.Stops ();
		GetComponent<DoSth> ().enabled = false;
	}
	void Start () {
	
	}
}
