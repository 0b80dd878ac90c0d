/*
 * Draws an integer with the digit images in NumImage in the chosen color by calling
 * UIManager.SetImageNumber, which hides leading zeros.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINumber : MonoBehaviour
{
    Vector3 TFScreenPosition;
    Vector3 TFWorldPosition;

    public Image[] NumImage;
    public UIManager.NumSpriteEnum color;
    public Animator _Animator;
    void Awake()
    {
        _Animator = GetComponentInChildren<Animator>();
    }
    void OnEnable()
    {
    }

    public void SetImaNum(int num)
    {
        UIManager.Self.SetImageNumber(num, NumImage, color, false, false);
    }
}
