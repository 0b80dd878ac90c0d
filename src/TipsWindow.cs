/*
 * Shows short toast messages spawned from Data.Self.UiPool. CreatTips first collapses the newest
 * toast, if any, and then spawns a new one with the text. The new toast is appended to tipsList,
 * and DestroyTips shrinks and hides it two seconds later. tipsList is only ever appended to, so
 * the index handed to each coroutine keeps pointing at its own toast.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using DG.Tweening;



public class TipsWindow :MonoBehaviour {

		
		/// <summary>
		/// Returns the instance set in Awake, or finds one in the scene if none is set yet.
		/// </summary>
		public static TipsWindow Instances
		{
			get
			{
				if (self == null)
				{
					self = FindObjectOfType(typeof(TipsWindow)) as TipsWindow;
				}
				return self;
			}
		}
		
		public Text tips;
        private List<GameObject> tipsList = new List<GameObject>();
		public static string tipsString;
        public GameObject gameTips;

		
		void Awake()
		{		
			self = this;		
			
		}


        void OnEnable()
        {
          
        }

        public static TipsWindow self;



		
		public void CreatTips (string s)
		{
		    // DOKill stops any tween already running on the newest toast. It is then squashed to
		    // zero height in 0.1 s before the new one appears.
		    if (tipsList.Count > 0)
		    {
                tipsList[tipsList.Count - 1].transform.DOKill();
                tipsList[tipsList.Count - 1].transform.DOScaleY(0,0.1f).OnComplete(() =>
                {

                    // This callback runs before the Add below, so Count - 1 still names the old
                    // newest toast.
                    tipsList[tipsList.Count - 1].SetActive(false);
                    GameObject tipsi;
                    tipsi = Data.Self.UiPool.Spawn(gameTips, gameTips.transform.position, Quaternion.identity).gameObject;
                    tipsi.transform.FindChild("Text").GetComponent<Text>().text = s;
                    tipsi.SetActive(true);
                    tipsList.Add(tipsi);
                    // The index is taken right after Add, so it is the position of the toast just
                    // spawned.
                    int num = tipsList.Count - 1;
                    StartCoroutine(DestroyTips(num));
                });

            }
            else
            {
                GameObject tips;
                tips = Data.Self.UiPool.Spawn(gameTips, gameTips.transform.position, Quaternion.identity).gameObject;
                tips.transform.FindChild("Text").GetComponent<Text>().text = s;
                tips.SetActive(true);
                tipsList.Add(tips);
                int num = tipsList.Count - 1;
                StartCoroutine(DestroyTips(num));
            }
            
 
		}

        /// <summary>
        /// Waits 2 seconds, shrinks the toast's Y scale to zero over 0.3 s, then deactivates it.
        /// </summary>
        IEnumerator DestroyTips(int n)
        {
            yield return new WaitForSeconds(2f);
            tipsList[n].transform.DOScaleY(0, 0.3f).OnComplete(() =>
            {
                tipsList[n].SetActive(false);
            });

        }


	
}
