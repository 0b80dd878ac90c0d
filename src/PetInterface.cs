/*
 * Shows four pets with their level and attack, darkens every pet except the selected one, and lets
 * the player set which owned pet to use, kept in PlayerPrefs under "PlayPet". Pet data comes from
 * Loading.pet, and ownership and level come from Loading lookups by pet name. Levelling is handed
 * to PetLvUpFace through its static PetId, and that panel calls UpdateButt and UpdateLV on exit.
 */
using UnityEngine;


public class PetInterface : MonoBehaviour
{
	public UnityEngine.UI.Text[] LVText;
	public UnityEngine.UI.Text[] AttackText;
	public Animator[] PetAni;

	public static PetInterface self;

	private int PlayPetId;
	private int SelectPet;

	public GameObject[] BlackImg;
	public GameObject BtnFeeding, MaxLv, NotGet;

	public GameObject[] BtnPlay;
	public GameObject[] BtnbePlay;
	public Transform[] Pet;

	private PetData[] pet = new PetData[4];

	void OnEnable()
	{
		self = this;

		pet = Loading.pet;

		UpdateLV();

		PlayPetId = PlayerPrefs.GetInt("PlayPet");

		// A negative stored value means no pet is set, so only the first pet is highlighted. A
		// missing key reads as 0, which sets pet 0.
		if (PlayerPrefs.GetInt("PlayPet") >= 0)
		{


			Play(PlayPetId);

			DeBlack(PlayPetId);
		}
		else
		{
			DeBlack(0);

		}

		for (int i = 0; i < 4; i++)
		{
			if (Loading.ReadisBuy(pet[i].name) && PlayPetId != i)
			{
				BtnPlay[i].SetActive(true);
			}
			else
			{
				BtnPlay[i].SetActive(false);
			}
		}


	}
	void OnDisable()
	{

	}
	public void DeBlack(int num)
	{

		for (int i = 0; i < 4; i++)
		{
			if (i == num)
			{
				BlackImg[i].SetActive(false);
				PetAni[i].Play("1");

			}
			else
			{
				PetAni[i].Play("0");
				BlackImg[i].SetActive(true);
			}
		}
		SelectPet = num;
		UpdateButt(num);
	}
	public void UpdateLV()
	{
		for (int i = 0; i < pet.Length; i++)
		{
			LVText[i].text = Loading.ReadLevel(pet[i].name).ToString();
			// Attack grows linearly: base 50, addattack 5 and level 3 give 65.
			AttackText[i].text = (pet[i].attack + pet[i].addattack * Loading.ReadLevel(pet[i].name)).ToString();
		}
	}
	public void LevelUp()
	{
		PetLvUpFace.PetId = SelectPet;
		MainUI.self.PetLvUpFace.SetActive(true);
	}
	public void UpdateButt(int num)
	{
		if (!Loading.ReadisBuy(pet[num].name))
		{
			NotGet.SetActive(true);
			BtnFeeding.SetActive(false);
			MaxLv.SetActive(false);
		}
		else if (Loading.ReadLevel(pet[num].name) >= pet[num].maxlevel)
		{
			NotGet.SetActive(false);
			BtnFeeding.SetActive(false);
			MaxLv.SetActive(true);
		}
		else
		{
			NotGet.SetActive(false);
			BtnFeeding.SetActive(true);
			MaxLv.SetActive(false);
		}

	}
	public void Play(int num)
	{
		for (int i = 0; i < 4; i++)
		{
			if (i == num)
			{
				// Restores the previous pet's play button before marking the new one; -1 means no
				// previous pet.
				if (PlayPetId != -1)
				{
					BtnPlay[PlayPetId].SetActive(true);
					BtnbePlay[PlayPetId].SetActive(false);
				}
				BtnPlay[i].SetActive(false);
				BtnbePlay[i].SetActive(true);
			}
		}
		PlayPetId = num;
		PlayerPrefs.SetInt("PlayPet", PlayPetId);
	}
	public void mai()
	{
		for (int i = 0; i < 4; i++)
		{
			Loading.SaveIsBuy(pet[i].name, true);

			UpdateButt(i);
			BtnPlay[i].SetActive(true);
		}
	}
	public void onDrag(int num)
	{

		// Spins the model about its own vertical axis by 10 degrees per unit of horizontal mouse
		// movement, reversed.
		Pet[num].RotateAround(Pet[num].position, Vector3.up, -Input.GetAxis("Mouse X") * 10);

	}
}
