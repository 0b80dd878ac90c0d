/*
 * Plays a sequence of reward popups chosen by the static select code, which SetN turns into a list
 * of GetS indices. OnEnable shows the first popup, and each Click hides the current one and shows
 * the next. After the last popup the window closes and may open tutorial step 16, at most once.
 */
using UnityEngine;

public class GetWindow : MonoBehaviour {

	public GameObject[] GetS;
	/// <summary>
	/// Read by OnEnable on each enable, so it must be set before the window becomes active.
	/// </summary>
	public static int select;
	/// <summary>
	/// Number of entries of n already shown, so n[num - 1] is the visible popup.
	/// </summary>
	private int num;
	private int[] n;

	public AudioClip getVip;
	public AudioClip getSuG;
	public AudioClip getFB;
	public static int isPlay;

	void OnEnable()
	{
		num = 0;
		n = SetN (select);
		// A code SetN does not handle yields {-1}, and then nothing is shown.
		if (n [0] >= 0)
			GetS [n [num++]].SetActive (true);
	}

	public void Click ()
	{
		// With select 19, n is {4,9,14,15,16}. OnEnable shows GetS[4] and sets num to 1. Each
		// Click hides n[num - 1] and shows the next entry, and the fifth Click finds num equal to
		// 5 and closes.
		GetS [n [num - 1]].SetActive (false);
		if (num >= n.Length) 
		{
			gameObject.SetActive (false);
			// Starts tutorial step 16 only when PlayTimes is 6 and the figure face is open, then
			// sets pass16 so it fires once.
			if(PlayerPrefs.GetInt("PlayTimes") == 6 && MainUI.self.FigureFace.activeSelf && PlayerPrefs.GetInt("pass16") == 0){
				Teach.num = 16;
				UIManager.Self.Teach.SetActive (true);
				PlayerPrefs.SetInt("pass16", 1);
			}
		}
		else
			GetS [n [num++]].SetActive (true);
	}

	int[] SetN (int select)
	{
		// Default for unknown codes. Codes 50 to 64 map to the same popups as 1 to 15, and some
		// codes share lists: 44 and 69 both show GetS[49]. Multi-entry lists play in array order.
		int[] a = {-1};
			switch (select)
			{
			case 1:
				// new int[1] is {0}, the first popup.
				a = new int[1];
				break;
			case 2:
				a = new int[]{1};
				break;
			case 3:
				a = new int[]{2};
				break;
			case 4:
				a = new int[]{3};
				break;
			case 5:
				a = new int[]{4};
				break;
			case 6:
				a = new int[]{5};
				break;
			case 7:
				a = new int[]{6};
				break;
			case 8:
				a = new int[]{7};
				break;
			case 9:
				a = new int[]{8};
				break;
			case 10:
				a = new int[]{9};
				break;
			case 11:
				a = new int[]{10};
				break;
			case 12:
				a = new int[]{11};
				break;
			case 13:
				a = new int[]{12};
				break;
			case 14:
				a = new int[]{13};
				break;
			case 15:
				a = new int[]{14};
				break;
			case 16:
				a = new int[]{15};
				break;
			case 17:
				a = new int[]{16};
				break;
			case 18:
				a = new int[]{17};
				break;
			case 19:
				a = new int[]{4,9,14,15,16};
				break;
			case 20:
				a = new int[]{10,18,19};
				break;
			case 21:
				a = new int[]{21};
				break;
			case 22:
				a = new int[]{22};
				break;
			case 23:
				a = new int[]{23};
				break;
			case 24:
				a = new int[]{24};
				break;
			case 25:
				a = new int[]{20};
				break;
			case 26:
				a = new int[]{25,26};
				break;
			case 27:
				a = new int[]{27,30,33};
				break;
			case 28:
				a = new int[]{28,31,34};
				break;
			case 29:
				a = new int[]{29,32,35};
				break;
			case 30:
				a = new int[]{36};
				break;
			case 31:
				a = new int[]{37};
				break;
			case 32:
				a = new int[]{38};
				break;
			case 33:
				a = new int[]{39};
				break;
			case 34:
				a = new int[]{37,40,44};
				break;
			case 35:
				a = new int[]{38,39,45};
				break;
			case 36:
				a = new int[]{40,44};
				break;
			case 37:
				a = new int[]{42,46};
				break;
			case 38:
				a = new int[]{42,45};
				break;
			case 39:
				a = new int[]{42,47};
				break;
			case 40:
				a = new int[]{42,45};
				break;
			case 41:
				a = new int[]{43,48};
				break;
			case 42:
				a = new int[]{51};
				break;
			case 43:
				a = new int[]{52};
				break;
			case 44:
				a = new int[]{49};
				break;
			case 45:
				a = new int[]{50};
				break;
			case 46:
				a = new int[]{53,54,55};
				break;
			case 47:
				a = new int[]{56,57,58};
				break;
			case 48:
				a = new int[]{4,9,14,49,50};
				break;
			case 49:
				a = new int[]{15,16,51,52};
				break;
			case 50:
				a = new int[1];
				break;
			case 51:
				a = new int[]{1};
				break;
			case 52:
				a = new int[]{2};
				break;
			case 53:
				a = new int[]{3};
				break;
			case 54:
				a = new int[]{4};
				break;
			case 55:
				a = new int[]{5};
				break;
			case 56:
				a = new int[]{6};
				break;
			case 57:
				a = new int[]{7};
				break;
			case 58:
				a = new int[]{8};
				break;
			case 59:
				a = new int[]{9};
				break;
			case 60:
				a = new int[]{10};
				break;
			case 61:
				a = new int[]{11};
				break;
			case 62:
				a = new int[]{12};
				break;
			case 63:
				a = new int[]{13};
				break;
			case 64:
				a = new int[]{14};
				break;
			case 65:
				a = new int[]{59};
				break;
			case 66:
				a = new int[]{60};
				break;
			case 67:
				a = new int[]{61};
				break;
			case 68:
				a = new int[]{62};
				break;
			case 69:
				a = new int[]{49};
				break;
			case 70:
				a = new int[]{63};
				break;
			case 71:
				a = new int[]{64};
				break;
			case 72:
				a = new int[]{65};
				break;
			case 73:
				a = new int[]{66};
				break;
			case 74:
				a = new int[]{50};
				break;
			}

		return a;
	}
}
