/*
 * Plain data holders: a named span from Min to Max with a sprite and count, a UI entry's object,
 * image and label, and a name-count pair.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class ItemsRange
{
	public string name;
	public int Min;
	public int Max;
	public Sprite sprite;
	public int num;
}

[System.Serializable]
public class Goods
{
	public GameObject good;
	public Image GoodsImg;
	public Text GoodsText;
}

public class BoxData
{
	public string name;
	public int num;
}
