/*
 * Runs the tutorial overlay, driven by the static step index num. Callers set Teach.num and then
 * activate the object, and OnEnable shows that step through TeachNum. A step can show a portrait
 * dialogue, then clones its target element under the overlay with a pointing finger. Clicking the
 * clone removes it and either closes the overlay or, if num changed meanwhile, shows the new step.
 * Steps flagged DontShowButton instead hide the clone and the dark mask, and Update closes them on
 * clicks or Escape. Disabling the overlay resets num to 100.
 */
using UnityEngine;
using UnityEngine.UI;


    /// <summary>
    /// One step's setup. The attribute shows Dial and HeadImg in the inspector only when HaveDia is
    /// set. Sth is the UI element to copy, and a null Sth ends the tutorial at that step.
    /// </summary>
    [System.Serializable]
    public class TeachStep
    {
        public bool HaveDia;
        [BRARIRA.VisibilityWithBool("HaveDia", true)]
        public string Dial;
        [BRARIRA.VisibilityWithBool("HaveDia", true)]
        public Sprite HeadImg;
        public bool DontShowButton;
        public Transform Sth;
    }

    public class Teach : MonoBehaviour
    {
        public TeachStep[] Step;
        public Transform Finger;
        public static Teach self;
        /// <summary>
        /// Index into Step for the step to show. It is read in OnEnable, in the click handler and
        /// in Update.
        /// </summary>
        public static int num;
        public GameObject Meizi;
        public Image MeiziHead;
        public Text MeiziWords;
        public Image BlackS;
        /// <summary>
        /// Current clone of the step's target. The click handler and Update destroy it.
        /// </summary>
        Transform trans;
        /// <summary>
        /// Presses counted in Update. The step closes once this reaches 2.
        /// </summary>
        int dontShowButton;
        Transform finger1;
        void OnEnable()
        {
            self = this;
            TeachNum(num);

        }
        void OnDisable()
        {
            // After any close, num is 100, so callers must assign it again before the next
            // activation.
            num = 100;
        }

        public void TeachNum(int n)
        {           
            if (Step[n].HaveDia)
            {
                if (Step[n].HeadImg != null)
                {
                    MeiziHead.sprite = Step[n].HeadImg;
                }
                MeiziWords.text = Step[n].Dial;
                Meizi.SetActive(true);
            }
            // A null target closes the overlay at once, after any dialogue above has already been
            // activated.
            if (Step[n].Sth == null)
            {
                gameObject.SetActive(false);
                return;
            }
            // The clone is created at the original's world position and then parented to the
            // overlay, with its local scale reset to one.
            trans = Instantiate(Step[n].Sth, Step[n].Sth.position, Quaternion.identity) as Transform;
            trans.SetParent(transform);
            trans.localScale = Vector3.one;
            if (trans.GetComponent<Image>())
            {
                trans.GetComponent<Image>().SetNativeSize();
            }
            // A clone canvas with sorting order at most 30 is lifted to 35. For example 10 becomes
            // 35, while 40 stays 40.
            if (trans.GetComponent<Canvas>() && trans.GetComponent<Canvas>().sortingOrder <= 30)
            {
                trans.GetComponent<Canvas>().sortingOrder = 35;
            }
            trans.gameObject.SetActive(true);
            Transform finger = Instantiate(Finger, Finger.position, Quaternion.identity) as Transform;
            finger.SetParent(trans);
            finger.localScale = Vector3.one;
            finger.localPosition = Vector3.zero;
            if (!Step[n].DontShowButton)
            {
                finger.gameObject.SetActive(true);
            }
            // The handler captures n and compares it with num at click time. If they are equal,
            // the overlay closes. Otherwise the step now in num is shown. The clone must carry a
            // Button.
            trans.GetComponent<Button>().onClick.AddListener(() =>
            {
                Destroy(trans.gameObject);
                if (n == num)
                    gameObject.SetActive(false);
                else
                { TeachNum(num); }
            });

            // For these steps, a second finger copy goes directly under the overlay, and the clone
            // and black mask are hidden. The counter is reset for Update.
            if (Step[n].DontShowButton)
            {
                finger1 = Instantiate(finger, finger.position, Quaternion.identity) as Transform;
                finger1.SetParent(transform);
                finger1.localScale = Vector3.one;
                trans.gameObject.SetActive(false);
                BlackS.gameObject.SetActive(false);
                dontShowButton = 0;
            }
            else
            {
                BlackS.gameObject.SetActive(true);
            }




        }

        /// <summary>
        /// A step with dialogue needs two presses, adding 1 each. A step without dialogue needs one
        /// press, adding 2. At 2 the overlay is disabled and both the finger copy and the clone are
        /// destroyed.
        /// </summary>
        void Update()
        {
            if (Step[num].DontShowButton)
            {
                if (Input.GetMouseButtonDown(0) || Input.GetKeyDown(KeyCode.Escape))
                {
                    if (Step[num].HaveDia == true)
                    {
                        dontShowButton++;
                    }
                    else
                    {
                        dontShowButton += 2;
                    }


                    if (dontShowButton >= 2)
                    {
                        gameObject.SetActive(false);

                        if (finger1.gameObject)
                        {
                            Destroy(finger1.gameObject);
                        }
                        if (trans.gameObject)
                        {
                            Destroy(trans.gameObject);
                        }
                    }
                }
            }
        }
    
}
