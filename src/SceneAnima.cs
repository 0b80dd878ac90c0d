/*
 * Drives a cutscene on Animator layer 0 while the camera keeps looking at target. At 80% of the
 * clip it freezes the animator, shows animatests[2] and resumes after 4 seconds. When the clip
 * ends, guide mode shows the start object directly. Otherwise a chosen animatests image is shown,
 * and dely swaps it for start after 2 seconds.
 */
using UnityEngine;
using System.Collections;

public class SceneAnima : MonoBehaviour
{
    public Transform target;
    public GameObject camera;
    public Animator animator;

    AnimatorStateInfo curanimainfo;

    public GameObject start;

    public int	guidepoint;
    public bool isguide;

    public bool	pause;

    public bool isshow_animatest;//是否共享剧情动态图
    public int	animatest; //哪段剧情

    // Use this for initialization
    void Start()
    {
     
    }

    IEnumerator startanima()//执行动画
    {

        yield return new WaitForSeconds(4);
		animator.speed = 1f;
		UIManager.Self.animatests[2].SetActive(false);
    }

	
	// Update is called once per frame
	void Update ()
	{
        camera.transform.LookAt(target.position);//朝向播放中心


		curanimainfo = animator.GetCurrentAnimatorStateInfo(0);//获取animator的状态层信息，0表示第一层


        //剧情笔仙的演出动画执行到80%时，暂停，播放相应的动画
		if(curanimainfo.normalizedTime>0.8f&&!pause)
		{
		    UIManager.Self.animatests[2].SetActive(true);
			animator.speed=0;
			// The pause flag makes this freeze happen only once. normalizedTime keeps its value
			// while speed is 0, so without the flag this branch would fire again every frame.
			pause=true;

		    StartCoroutine(startanima());

		}

	    


        if (isguide)//如果是新手指导
        {
            // Written every frame while isguide is set.
            Data.guideCount = guidepoint;
        }


        if (curanimainfo.normalizedTime >= 1.0f) 
        {

            if (!isguide)//普通流程
            {
                if (isshow_animatest)//是否需要播放动态图
                {
                    UIManager.Self.animatests[animatest].SetActive(true);
                    StartCoroutine(dely());//延迟显示开始按钮
                }
            }
            else
            {
                start.SetActive(true);//新手引导显示开始按钮
            }
       

        }

    }


    IEnumerator dely()//延迟显示开始按钮
    {
        yield return new WaitForSeconds(2);
        UIManager.Self.animatests[animatest].SetActive(false);
        start.SetActive(true);
        // Deactivating this object stops Update, which ends the end-of-clip checks.
        this.gameObject.SetActive(false);
    }

    void OnEnable()
    {

    }
}
