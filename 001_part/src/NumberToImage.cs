using UnityEngine;

/// <summary>
/// Draws the number in its object's Text as digit images.
/// </summary>
public class NumberToImage : MonoBehaviour
{
    public void SetNum2Image()
    {
    }
}
