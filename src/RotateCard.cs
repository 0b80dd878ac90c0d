/*
 * Loads reward-card layouts from the "jgfp" XML resource into the static rotateCardsData array,
 * one record per child element. It then shows a randomly picked record on caller-supplied images
 * and texts. Awake uses the array-based reader, and ReadRotateCardData is a dictionary-based
 * alternative over the same XML.
 */
using UnityEngine;
using System.Security;
using Mono.Xml;
using System.Collections.Generic;
using System;
using UnityEngine.UI;

[Serializable]
public class RotateCardsData
{
	/// <summary>
	/// Filled only by ReadRotateCardData.
	/// </summary>
	public Dictionary<string, int> CardsData = new Dictionary<string, int>();
	/// <summary>
	/// Filled only by ReadRotateCardData_Struct, with nine card slots per record.
	/// </summary>
	public CardData[] cardData = new CardData[9];
}

public class RotateCard : MonoBehaviour {

	public static RotateCardsData[] rotateCardsData;
	public static RotateCard self;
	void Awake ()
	{
		self = this;
		ReadRotateCardData_Struct();
	}

	public void ReadRotateCardData_Struct()
	{
		SecurityParser parser = new SecurityParser();
		parser.LoadXml(Resources.Load("jgfp").ToString());
		SecurityElement e = parser.ToXml();
		rotateCardsData = new RotateCardsData[e.Children.Count];
		for(int i=0; i<rotateCardsData.Length; i++)
		{
			rotateCardsData[i] = new RotateCardsData();
		}
		// p advances for every child, including ones not tagged pet, so rotateCardsData[p] matches
		// the child's position.
		int p = 0;
		foreach(SecurityElement one in e.Children)
		{
			if(one.Tag == "pet")
			{
				// Reads card1 up to card(Count - 1); each value is "name,number", so "coin,100"
				// becomes key NameValue.coin with value 100.
				for(int i = 1;i < one.Attributes.Count;i++)
				{
					
					string[] l = one.Attribute("card" + i).Split(','); 
					rotateCardsData[p].cardData[i - 1].key = (NameValue)Enum.Parse(typeof(NameValue),l[0]);
					rotateCardsData[p].cardData[i - 1].value = int.Parse(l[1]);
				}
			}
			p++;
		}
	}
	public void ReadRotateCardData()
	{
		SecurityParser parser = new SecurityParser();
		parser.LoadXml(Resources.Load("jgfp").ToString());
		SecurityElement e = parser.ToXml();
		rotateCardsData = new RotateCardsData[e.Children.Count];
		for(int i=0; i<rotateCardsData.Length; i++)
		{
			rotateCardsData[i] = new RotateCardsData();
		}
		int p = 0;
		foreach(SecurityElement one in e.Children)
		{
			if(one.Tag == "pet")
			{
				int n = 0;
				for(int i = 1;i < one.Attributes.Count;i++)
				{

					string[] l = one.Attribute("card" + i).Split(',');
					// A running counter is appended to each name so repeated names stay distinct:
					// coin, key, coin become coin0, key1, coin2.
					rotateCardsData[p].CardsData.Add(l[0] + n++, int.Parse(l[1]));
				}
			}
            p++;
		}
	}
	void DeBug()
	{
		foreach(var item in rotateCardsData[0].CardsData)
		{
			Debug.Log(item.Key + "/" + item.Value);
		}
	}

 	public void AnalyzeCardsData(Image[] image , Sprite[] sprite , Text[] text)
    {
		// Picks a record index from 0 to 499, so the XML must hold at least 500 records, and image
		// and text need one entry per card slot.
		int r = UnityEngine.Random.Range(0, 500);
		Debug.Log(r);
		for (int i = 0; i < rotateCardsData[r].cardData.Length; i++)
		{
			switch (rotateCardsData[r].cardData[i].key)
			{
				case NameValue.coin:
				case NameValue.key:
					// Coin and key use the sprite at their enum value and show their amount.
					image[i].sprite = sprite[(int)rotateCardsData[r].cardData[i].key];
					image[i].SetNativeSize();
					text[i].text = rotateCardsData[r].cardData[i].value.ToString();
					text[i].gameObject.SetActive(true);
					break;

				case NameValue.multiple:
					// Multipliers 2, 3, 5, 10, 15 and 20 use the sprite at the enum value plus 0
					// to 5; other values leave the image unchanged, and the amount text is hidden.
					switch (rotateCardsData[r].cardData[i].value)
					{
						case 2:
							image[i].sprite = sprite[(int)rotateCardsData[r].cardData[i].key];
							break;

						case 3:
							image[i].sprite = sprite[(int)rotateCardsData[r].cardData[i].key + 1];
							break;

						case 5:
							image[i].sprite = sprite[(int)rotateCardsData[r].cardData[i].key + 2];
							break;

						case 10:
							image[i].sprite = sprite[(int)rotateCardsData[r].cardData[i].key + 3];
							break;

						case 15:
							image[i].sprite = sprite[(int)rotateCardsData[r].cardData[i].key + 4];
							break;

						case 20:
							image[i].sprite = sprite[(int)rotateCardsData[r].cardData[i].key + 5];
							break;
					}
					text[i].gameObject.SetActive(false);
					break;
			}
		}
		
	}
}
