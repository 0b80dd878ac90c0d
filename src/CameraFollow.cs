/*
 * Camera rig that eases toward the current player each frame, clamped to MinX..MaxX on x and
 * MinY..MaxY on z. It also plays short DOTween effects: a shake, a forward push, a field-of-view
 * pulse and a return to the saved local position. willfollow is shared between Update and the push
 * effect, which turns following off while its tween runs. Following waits until Data.GameRun is
 * true.
 */
using SkillModeVariable;
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class CameraFollow : MonoBehaviour 
{
    /// <summary>
    /// Set in Awake, so other scripts can reach the most recently awakened instance.
    /// </summary>
    public static CameraFollow follow;
    public GameObject mainCamera;

    public bool willfollow;//能否跟随

    [System.Serializable]
    public class CameraClass 
    {
        public Transform TF;
        public bool IsLimitMove;
        [System.NonSerialized]
        public float LocalY;
    }

    private Transform ThisTF;

    //左右前后边界
    public GameObject left;
    public GameObject right;
    public GameObject front;
    public GameObject back;

    /// <summary>
    /// X轴的最大
    /// </summary>
    public float MaxX;
    /// <summary>
    ///  X轴的最小
    /// </summary>
    public float MinX;
    /// <summary>
    /// Z轴的最大
    /// </summary>
    public float MaxY;
    /// <summary>
    /// Z轴的最小
    /// </summary>
    public float MinY;
    /// <summary>
    /// 玩家朝向的X轴的最小值
    /// </summary>
    public float MinplayerPtX;
    /// <summary>
    /// 玩家朝向的X轴的最大值
    /// </summary>
    public float MaxplayerPtX;
    /// <summary>
    /// 玩家朝向的Z轴的最小值
    /// </summary>
    public float MinplayerPtY;
    /// <summary>
    /// 玩家朝向的Z轴的最大值
    /// </summary>
    public float MaxplayerPtY;

    /// <summary>
    /// 是否限制在最大最小的范围
    /// </summary>
    public bool limitarrange;
    
    /// <summary>
    /// 天空盒
    /// </summary>
    public GameObject Sky;
    
    private Vector3 localP;

    private Vector3 PlayerV3;
    private Vector2 firstFg;
    private Vector2 laterFg;
    private float startLenth;

    private void Awake()
    {
        follow = this;
        ThisTF = transform;
    }
    
	// Use this for initialization
	void Start () 
    {
        willfollow = true;
    }

    void OnEnable()
    {
        // Saves the main camera's local position each time the rig is enabled; cameraRest tweens
        // back to this position.
        localP = Camera.main.transform.localPosition;
    }

    /// <summary>
    ///分镜回归镜头 
    /// </summary>
    public void cameraRest()
    {
        Camera.main.transform.DOLocalMove(localP, 0.4f);
    }
    

	// Update is called once per frame
	void Update () 
    {
        if (!(Data.GameRun))
        {
            return;
        }


        if (PlayerManager.playmanager.curPlay)
        {
            if (willfollow)
            {
                // Target x and z come from the player's bip transform, clamped to the limits: MinX
                // -10, MaxX 10 and bip x 15 give 10. Target y follows the player root. With a
                // factor of 30 * deltaTime, the rig moves halfway each frame at 60 fps; at a
                // deltaTime of 1/30 or more, Lerp clamps the factor to 1 and the rig snaps.
                ThisTF.position = Vector3.Lerp(transform.position, new Vector3(Mathf.Min(MaxX, Mathf.Max(MinX, PlayerManager.playmanager.curPlay.bip.position.x)), PlayerManager.playmanager.curPlay.ThisTF.position.y, Mathf.Min(MaxY, Mathf.Max(MinY, PlayerManager.playmanager.curPlay.bip.position.z))), 30 * Time.deltaTime);
            }

        }
    }
    /// <summary>
    /// 设置摄像机能移动的最大范围
    /// </summary>
    /// <param name="theTF"></param>
    private void SetLimitMoveMaxRange(Transform theTF)
    {
        // Clamps the given transform to x in -50..50 and z in -203..70, using the shared
        // LimitMoveV3 and IsLimitMove fields. The position is written back only when a limit was
        // hit, and y is never changed.
        LimitMoveV3 = theTF.position;
        IsLimitMove = false;

        //限制X轴
        if (LimitMoveV3.x > 50)
        {
            LimitMoveV3.x = 50;
            IsLimitMove = true;
        }
        else if (LimitMoveV3.x < -50)
        {
            LimitMoveV3.x = -50;
            IsLimitMove = true;
        }

        //限制Z轴
        if (LimitMoveV3.z > 70)
        {
            LimitMoveV3.z = 70;
            IsLimitMove = true;
        }
        else if (LimitMoveV3.z < -203)
        {
            LimitMoveV3.z = -203;
            IsLimitMove = true;
        }

        //设置相机位置
        if (IsLimitMove)
        {
            theTF.position = LimitMoveV3;
        }
    }


    private bool IsLimitMove;
    private Vector3 LimitMoveV3;

    /// <summary>
    /// 相机振动
    /// </summary>
    /// <param name="move"></param>
    private bool isShark = false;
    public void cameraShark(Vector3 move)
    {
        // isShark blocks a new shake until the current 0.15-second shake completes.
        if (!isShark)
        {
            isShark = true;
            mainCamera.transform.DOShakePosition(0.15f, 1.1f,10).OnComplete(()=>{isShark=false;});
        }
    }


    /// <summary>
    /// 相机向下面
    /// </summary>
    /// <param name="move"></param>
    public void cameraDown(int i,Vector3 move)
    {
        // The push is skipped while the player is in the Skill state.
        if (PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Skill)
        {
            return;
        }
        StartCoroutine(delay(i));
    }

    IEnumerator delay(int i)
    {
        yield return new WaitForSeconds(PlayerManager.playmanager.curPlay._Attacks[i].delay);
        if (willfollow)
        {
            willfollow=false;
            // Four yoyo loops end back at the start point. Following stays off until they
            // complete, so Update does not pull against the tween. If following is already off
            // when the attack's delay ends, no push happens.
            ThisTF.DOMove(ThisTF.position + Vector3.forward * PlayerManager.playmanager.curPlay._Attacks[i].cameraSharkscale, PlayerManager.playmanager.curPlay._Attacks[i].cameraSharkSpeed).SetLoops(4, LoopType.Yoyo).OnComplete(() => { willfollow = true; });
        }
    }

    bool willNear=false;
    public void cameraNear()
    {
        if (!willNear)
        {
            willNear = true;
            // Two yoyo loops zoom the field of view to 27 and back; willNear blocks a restart
            // until the pulse is done.
            Camera.main.DOFieldOfView(27, 0.1f).SetLoops(2, LoopType.Yoyo).OnComplete(() => { willNear = false; });
        }
    }
}
