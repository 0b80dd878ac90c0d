using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Draws the number in its object's Text as digit images, one image a digit from the left; the
/// images past the number's length are hidden.
/// </summary>
public class NumberToImage : MonoBehaviour
{
    public Sprite[] numbers = new Sprite[10];//0-9
    public Image[] images;

    public void SetNum2Image()
    {
        string number = GetComponent<Text>().text;
        for (int i = 0; i < images.Length; i++)
        {
            if (i < number.Length && char.IsDigit(number[i]))
            {
                images[i].sprite = numbers[number[i] - '0'];
                images[i].gameObject.SetActive(true);
            }
            else
            {
                images[i].gameObject.SetActive(false);
            }
        }
    }
}
