/*
 * Runs a simpler tutorial pointer. On enable, it clones the element of step[num] under itself and
 * moves the single shared Finger onto the clone. Clicking the clone closes the tutorial and
 * destroys the clone. The clone must carry both an Image and a Button.
 */
using UnityEngine;
using UnityEngine.UI;


[System.Serializable]
public class Steps
{
    public Transform Sth;
}

public class UITeach : MonoBehaviour
{
    public Transform Finger;
    public Steps[] step;
    public static UITeach self;
    public static int num;
    void OnEnable()
    {
        self = this;
        TeachNum(num);

    }
    public void TeachNum(int num)
    {

        Transform trans = Instantiate(step[num].Sth, step[num].Sth.position, Quaternion.identity) as Transform;
        trans.SetParent(transform);
        trans.localScale = Vector3.one;
        trans.GetComponent<Image>().SetNativeSize();

        // Finger is reparented rather than copied, so only one clone can hold it at a time.
        Finger.SetParent(trans);
        Finger.localScale = Vector3.one;
        Finger.localPosition = Vector3.zero;

        trans.GetComponent<Button>().onClick.AddListener(() =>
        {
            gameObject.SetActive(false);
            // Detaching the children before Destroy lets Finger outlive the clone.
            trans.DetachChildren();
            Destroy(trans.gameObject);
        });
    }
}
