/*
 * Pet level-up panel. Feeding spends whole portions of pet food worth 300 exp each, rolls surplus
 * exp into levels up to maxlevel, and saves level, exp and remaining food. OnEnable reads the pet
 * chosen through static PetId, and Exit refreshes PetInterface.
 */
using UnityEngine;
using DG.Tweening;

public class PetLvUpFace : MonoBehaviour
{
	public UnityEngine.UI.Image PetName;
	public Sprite[] PetNameImg;
	public UnityEngine.UI.Text Level;
	public UnityEngine.UI.Slider ExpValue;
	public UnityEngine.UI.Text PetFoodNum;
	private int petfood;
	private int lv;

	private int Exp;
	public static int PetId;
	public GameObject MaxLevelImg;
	private PetData pet = new PetData();

	private int need;
	public UnityEngine.UI.Text NeedNum;

	void OnEnable()
	{
		pet = Loading.pet[PetId];

		petfood = PlayerPrefs.GetInt("PetFood");
		lv = Loading.ReadLevel(pet.name);
		Exp = Loading.ReadEXP(pet.name);

		UpdateShow();

	}
	void UpdateShow()
	{

		if (lv >= pet.maxlevel)
		{
			MaxLevelImg.SetActive(true);
		}
		else
		{
			MaxLevelImg.SetActive(false);

		}

		// The bar shows the progress towards the next level; a level-up below fills it first.
		ExpValue.value = (float)Exp / (float)(pet.exp + lv * pet.addexp);
		// Each pass spends the threshold pet.exp + lv * pet.addexp. For example, exp 500, addexp
		// 100, lv 2 and Exp 800 give a threshold of 700 and leave 100 at level 3. Reaching
		// maxlevel discards the leftover exp.
		while (Exp >= pet.exp + lv * pet.addexp && lv < pet.maxlevel)
		{
			Exp -= (pet.exp + lv * pet.addexp);
			lv++;
			if (lv >= pet.maxlevel)
			{
				MaxLevelImg.SetActive(true);
				Exp = 0;

			}

			DOTween.Kill(ExpValue);
			ExpValue.DOValue(1, 0.3f).OnComplete(() =>
				{
					ExpValue.value = (float)Exp / (float)(pet.exp + lv * pet.addexp);
				});
		}


		PetName.sprite = PetNameImg[PetId];
		PetFoodNum.text = petfood.ToString();
		Level.text = lv.ToString();

		// Portions needed, with integer division: lv 2 and Exp 100 give (3000 - 500 - 100) / 300 +
		// 1 = 9.
		need = ((lv + 1) * 1000 - 500 - Exp) / 300 + 1;
		NeedNum.text = need.ToString();



	}
	public void ButtLvUp()
	{
		// At max level no food is spent.
		if (lv >= pet.maxlevel)
			return;
		if (petfood >= need)
		{
			petfood -= need;
			// Each portion adds 300 exp, and UpdateShow converts it to levels before the values
			// are saved.
			Exp += need * 300;
			UpdateShow();
			Loading.SaveLevel(pet.name, lv);
			Loading.SaveEXP(pet.name, Exp);
			PlayerPrefs.SetInt("PetFood", petfood);
		}
		else
		{
			Debug.Log("maimaimai");
			PopWindow.Tips = "宠物口粮不足！进行战斗可获得大量宠物口粮";
			PopWindow.PayPoint = -1;
			UIManager.Self.PopWindow.SetActive(true);
		}
	}
	public void Exit()
	{
		PetInterface.self.UpdateButt(PetId);
		PetInterface.self.UpdateLV();

		this.gameObject.SetActive(false);
	}

}

/// <summary>
/// Plain holder for a name, a second name, an amount and a count, each starting empty or zero.
/// </summary>
class Info_PayPoint
{
	public string name = string.Empty;
	public string EName = string.Empty;
	public float money = 0;
	public int num = 0;

	public Info_PayPoint()
	{
	}
}
