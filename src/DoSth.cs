/*
 * Plays a set of DOTween animations on one object each time it is enabled: scale, local move,
 * Image alpha fade, local rotation and a linear local path. Each effect has its own flag. OnEnable
 * checks the flags in turn and, for each one that is set, snaps the transform or Image to the
 * start value and starts a tween toward the end value, so several effects can run at once. Looping
 * effects repeat with their chosen LoopType. OnDisable kills the tweens, so the next enable
 * restarts every effect from its start value.
 */
using UnityEngine;
using BRARIRA;
using UnityEngine.UI;
using DG.Tweening;
/// <summary>
/// 单个物体做动画
/// </summary>
public class DoSth : MonoBehaviour
{
    /// <summary>
    /// Loop count for the rotation tween only; -1 makes DOTween repeat without end, and a positive
    /// value plays that many cycles. Scale, move and fade loops always use -1, and the path uses
    /// pathList.PTimes.
    /// </summary>
    [VisibilityWithBoolAttribute("doRotate", true)]
    public int RTimes = -1;

    #region ScaleValue
    /// <summary>
    /// 缩放
    /// </summary>
    public bool doScale;
    /// <summary>
    /// 缩放循环
    /// </summary>
    [VisibilityWithBoolAttribute("doScale", true)]
    public bool ScaleLoop;
    /// <summary>
    /// 缩放循环类型
    /// </summary>
    [VisibilityWithBoolAttribute("doScale", true)]
    public LoopType SacleType;
    /// <summary>
    /// 初始缩放大小
    /// </summary>
    [VisibilityWithBoolAttribute("doScale", true)]
    public Vector3 startScale;
    /// <summary>
    /// 结束缩放大小
    /// </summary>
    [VisibilityWithBoolAttribute("doScale", true)]
    public Vector3 endScale;
    /// <summary>
    /// 缩放总时间
    /// </summary>
    [VisibilityWithBoolAttribute("doScale", true)]
    public float Slife;
    #endregion
    /// <summary>
    /// 移动
    /// </summary>
    public bool doMove;
    /// <summary>
    /// 移动循环
    /// </summary>
    [VisibilityWithBoolAttribute("doMove", true)]
    public bool MoveLoop;
    /// <summary>
    /// 位置移动循环类型
    /// </summary>
    [VisibilityWithBoolAttribute("doMove", true)]
    public LoopType MoveType;
    /// <summary>
    /// 起始点
    /// </summary>
    [VisibilityWithBoolAttribute("doMove", true)]
    public Vector3 startPos;
    /// <summary>
    /// 结束点
    /// </summary>
    [VisibilityWithBoolAttribute("doMove", true)]
    public Vector3 endPos;
    /// <summary>
    /// 移动总时间
    /// </summary>
    [VisibilityWithBoolAttribute("doMove", true)]
    public float Mlife;
    /// <summary>
    /// 淡入淡出
    /// </summary>
    public bool doFade;
    /// <summary>
    /// 淡入淡出
    /// </summary>
    [VisibilityWithBoolAttribute("doFade", true)]
    public bool FadeLoop;
    /// <summary>
    /// 淡入淡出循环类型
    /// </summary>
    [VisibilityWithBoolAttribute("doFade", true)]
    public LoopType FadeType;
    /// <summary>
    /// 起始强度
    /// </summary>
    [VisibilityWithBoolAttribute("doFade", true)]
    public float startFade;
    /// <summary>
    /// 结束强度
    /// </summary>
    [VisibilityWithBoolAttribute("doFade", true)]
    public float endFade;
    /// <summary>
    /// 总时间
    /// </summary>
    [VisibilityWithBoolAttribute("doFade", true)]
    public float Flife;
    /// <summary>
    /// 旋转
    /// </summary>
    public bool doRotate;
    /// <summary>
    /// 旋转
    /// </summary>
    [VisibilityWithBoolAttribute("doRotate", true)]
    public bool RotateLoop;
    /// <summary>
    /// 旋转方式
    /// </summary>
    [VisibilityWithBoolAttribute("doRotate", true)]
    public RotateMode RotateMode;
    /// <summary>
    /// 旋转循环方式
    /// </summary>
    [VisibilityWithBoolAttribute("doRotate", true)]
    public LoopType RotateType;
    /// <summary>
    /// 起始角度
    /// </summary>
    [VisibilityWithBoolAttribute("doRotate", true)]
    public Vector3 StartRotate;
    /// <summary>
    /// 结束角度
    /// </summary>
    [VisibilityWithBoolAttribute("doRotate", true)]
    public Vector3 EndRotate;
    /// <summary>
    /// 总时间
    /// </summary>
    [VisibilityWithBoolAttribute("doRotate", true)]
    public float Rlife;
    /// <summary>
    /// 路径动画
    /// </summary>
    public bool doPath;
    /// <summary>
    ///路径动画脚本
    /// </summary>
    [VisibilityWithBoolAttribute("doPath", true)]
    public PathList pathList;


    /// <summary>
    /// 返回初始位置
    /// </summary>
    private Vector3 startPath;
    /// <summary>
    /// 返回结束的位置
    /// </summary>
    private Vector3[] endPath;

    void OnEnable()
    {
        if (doScale)
        {
            Scale();
        }
        if (doMove)
        {
            Move();
        }
        if (doFade)
        {
            Fade();
        }
        if (doRotate)
        {

            Roate();
        }
        // The path points are copied from the localPosition of pathList's transforms at enable
        // time, so moving those transforms later doesn't change a running tween. endPath keeps the
        // order of EndPath, which is the order the object visits them.
        if (doPath)
        {
             startPath = pathList.StartPath.localPosition;
             endPath = new Vector3[pathList.EndPath.Length];
            for (int i = 0; i < endPath.Length; i++)
            {
                endPath[i] = pathList.EndPath[i].localPosition;
            }
            Path();
        }

    }

    #region ShortKey
    /// <summary>
    /// 缩放
    /// </summary>
    private void Scale()
    {

        // Snapping to startScale first makes each enable start from the same size, not from
        // wherever a killed tween left it.
        transform.localScale = startScale;
        if (ScaleLoop)
        {
            // -1 repeats forever; with LoopType.Yoyo the scale goes back and forth, with Restart
            // it jumps back to startScale each cycle.
            transform.DOScale(endScale, Slife).SetLoops(-1, SacleType);
        }
        else
        {
            transform.DOScale(endScale, Slife);
        }
    }
    /// <summary>
    /// 移动
    /// </summary>
    private void Move()
    {
        transform.localPosition = startPos;
        if (MoveLoop)
        {
            transform.DOLocalMove(endPos, Mlife).SetLoops(-1, MoveType);
        }
        else
        {
            transform.DOLocalMove(endPos, Mlife);
        }

    }

    /// <summary>
    /// 淡入淡出
    /// </summary>
    private void Fade()
    {
        // The colour is replaced by white with alpha startFade, so any tint on the Image is lost;
        // an Image is needed on this GameObject. For example, startFade 0 and endFade 1 fade in
        // from fully clear.
        GetComponent<Image>().color = new Color(1, 1, 1, startFade);
        if (FadeLoop)
        {
            GetComponent<Image>().DOFade(endFade, Flife).SetLoops(-1, FadeType);
        }
        else
        {
            GetComponent<Image>().DOFade(endFade, Flife);
        }
    }
    /// <summary>
    /// 旋转
    /// </summary>
    private void Roate()
    {
        transform.localEulerAngles = StartRotate;
        if (RotateLoop)
        {
            // Ease.Linear keeps the angular speed constant, so a Restart loop spinning from 0 to
            // 360 shows no slowdown at the seam.
            transform.DOLocalRotate(EndRotate, Rlife, RotateMode).SetEase(Ease.Linear).SetLoops(RTimes, RotateType);
        }
        else
        {
            transform.DOLocalRotate(EndRotate, Rlife, RotateMode).SetEase(Ease.Linear);
        }
    }

    /// <summary>
    /// 路径动画
    /// </summary>
    private void Path()
    {
        transform.localPosition = startPath;
        if (pathList.PathLoop)
        {
           
            // Loop count and type come from pathList, and PathType.Linear moves in straight
            // segments between the points in endPath order.
            transform.DOLocalPath(endPath, pathList.Plife, PathType.Linear).SetLoops(pathList.PTimes, pathList.PathType).SetEase(Ease.Linear);
        }
        else
        {
         
            transform.DOLocalPath(endPath, pathList.Plife, PathType.Linear).SetEase(Ease.Linear);
        }
    }
    #endregion
    void OnDisable()
    {
        // DOKill(false) stops the transform's tweens where they are, without jumping to their end
        // values.
        transform.DOKill(false);
        // The fade tween targets the Image, not the transform, so it has to be killed separately.
        if (transform.GetComponent<Image>())
            transform.GetComponent<Image>().DOKill();
    }
}
