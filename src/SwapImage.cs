/*
 * Shows one of two pay images, chosen by Loading.isGenerl, and hides the other when the object
 * wakes.
 */
using UnityEngine;

public class SwapImage : MonoBehaviour {
    public GameObject[] PayImage;
    void Awake() {
        if (Loading.isGenerl) {
            PayImage[0].SetActive(true);
            PayImage[1].SetActive(false);
        } else {
            PayImage[0].SetActive(false);
            PayImage[1].SetActive(true);
        }
    }
}
