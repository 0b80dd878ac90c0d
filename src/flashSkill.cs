/*
 * Runs a dash skill as a frame-driven sequence while the player and all enemies are paused.
 * OnEnable clamps the player inside the camera bounds, freezes movement, reads the current skill's
 * damage and sets arrive so that Update starts with point 0. Update moves the line object to each
 * movePoints entry in turn at five times normal speed and holds for animaTime after each arrival.
 * After the last point it restores normal time, applies four stun pulses to nearby enemies, deals
 * damage once, returns the player to Move and deactivates itself.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class flashSkill : MonoBehaviour
{
    public Transform[] movePoints;     //转移位置
    public GameObject line;         //射线
    public float t;               //射线转移速度
    Animator animator;          //动画状态机
    public float animaTime;       //动画相应时间
    public GameObject[] attackEffect; //攻击动画
    public int damage;              //每道伤
    public float distance;          //攻击距离
    public GameObject enemyEffect;  //敌人受到攻击效果
    bool willdoattack;             //开始攻击
    int count;                      //攻击次数
    bool arrive;                    //到达
    bool pause;
    float pauseTime;
    int arvPoint;
    Vector3 startPt;

    public Player play;
    public float avertime;
    float temptime=1;
    void Update()
    {
        if (!Data.GameRun)
        {
            return;
        }

        if (SettingInterface.self && SettingInterface.self.gameObject.activeSelf)
        {
            return;
        }

        // arrive is raised once per step: by OnEnable for point 0, and by the pause block below
        // after each hold. Both the tween and the hold use scaled time, so at timeScale 5 they
        // pass five times faster in real time.
        if (arrive)
        {
            Time.timeScale = 5;
            if (arvPoint < movePoints.Length)
            {

                arrive = false;
                line.transform.rotation = Quaternion.LookRotation((movePoints[arvPoint].position - line.transform.position));
                line.transform.DOMove(movePoints[arvPoint].position, t).OnComplete(() => //刺痛
                {
                    // Clips cycle through four names, so point 5 plays LineAttack1.
                    animator.Play("LineAttack" + arvPoint % 4);
                    play.tt.frame = 10;
                    pause = true;
                    for (int i = 0; i < attackEffect.Length; i++)
                    {
                        UIManager.Self.pool.Spawn(attackEffect[i], PlayerManager.playmanager.curPlay.bodyCenter.position, Quaternion.identity);
                    }
                });
            }
            else //结束
            {
                Time.timeScale = 1;
                line.transform.localPosition = Vector3.zero;
                line.transform.localEulerAngles = Vector3.zero;
                arrive = false;
                pause = false;
                Enemy.pause = false;
                willdoattack = true;
            }
        }

        if (willdoattack)//可以开始攻击
        {
            if (count < 4)
            {
                // temptime starts at 1, so the first pulse fires at once and each later one fires
                // after more than 0.3 s. Count runs 0 to 3 for four pulses, and temptime is reset
                // to 1 for the next use.
                if (temptime > 0.3f)
                {
                    for (int i = 0; i < Data.Self._Enemys.Count; i++)
                    {
                        Enemy TempEnemy = Data.Self._Enemys[i];
                        if (Vector3.Distance(play.ThisTF.position, TempEnemy.ThisTF.position) <= distance&&TempEnemy._StateEnum!=Enemy.StateEnum.Defense)
                        {
                            TempEnemy._StateEnum = Enemy.StateEnum.Idle;
                            UIManager.Self.pool.Spawn(enemyEffect, TempEnemy.bodyCenter.position, Quaternion.identity).SetParent(TempEnemy.bodyCenter);
                            TempEnemy._Animator.Play("LineHurt", -1, 0);
                        }
                    }
                    temptime = 0;
                    count++;
                }
                else
                {
                    temptime += Time.deltaTime;
                }
                
            }
            else
            {
                temptime = 1;
                willdoattack = false;
            }
        }
        else
        {
            // Once four pulses are done and willdoattack has cleared, damage lands on the next
            // frame on every non-defending enemy in range.
            if (count > 3)
            {
                for (int i = 0; i < Data.Self._Enemys.Count; i++)
                {
                    Enemy TempEnemy = Data.Self._Enemys[i];
                    if (play.GetDistanceDisBody(TempEnemy.ThisTF, TempEnemy.BodyRadius) <= distance&&TempEnemy._StateEnum!=Enemy.StateEnum.Defense)
                    {
                        // The direction is multiplied by 0, so a zero vector is passed.
                        TempEnemy.SetReceiveAttack(damage,(TempEnemy.gameObject.transform.position-this.transform.position)*0, EnemyHurtType.normalHurt, 0, false);
                    }
                }
                play.tt.enabled = false;
                animator.Play("Move");
                play._StateEnum = Player.StateEnum.Move;
                play.pause = false;
                Data.GameRun = true;
                count = 0;
                gameObject.SetActive(false);
                CameraFollow.follow.willfollow = true;
            }
        }

                // Each hold lasts animaTime of scaled time, then advances arvPoint and hands
                // control back to the arrive branch.
                if (pause)
                {
                    if (pauseTime > animaTime)
                    {
                        pause = false;
                        pauseTime = 0;

                        arrive = true;
                        arvPoint++;
                        play.tt.frame = 1;

                    }
                    else
                    {
                        pauseTime += Time.deltaTime;
                    }
                }
    }

    
    void OnEnable()
    {
        willdoattack = false;
        startPt = play.ThisTF.position;

        // x is clamped between MinplayerPtX and MaxplayerPtX, and z between MinplayerPtY and
        // MaxplayerPtY, so the dash starts inside the camera range.
        if (play.ThisTF.position.x > CameraFollow.follow.MaxplayerPtX)
        {
            play.ThisTF.position = new Vector3(CameraFollow.follow.MaxplayerPtX, play.ThisTF.position.y, play.ThisTF.position.z);
        }
        else if (play.ThisTF.position.x < CameraFollow.follow.MinplayerPtX)
        {
            play.ThisTF.position = new Vector3(CameraFollow.follow.MinplayerPtX, play.ThisTF.position.y, play.ThisTF.position.z);
        }
        if (play.ThisTF.position.z > CameraFollow.follow.MaxplayerPtY)
        {
            play.ThisTF.position = new Vector3(play.ThisTF.position.x, play.ThisTF.position.y, CameraFollow.follow.MaxplayerPtY);
        }
        else if (play.ThisTF.position.z < CameraFollow.follow.MinplayerPtY)
        {
            play.ThisTF.position = new Vector3(play.ThisTF.position.x, play.ThisTF.position.y, CameraFollow.follow.MinplayerPtY);
        }



        play.pause = true;
        // Velocity is cleared while the body is non-kinematic, then the body is made kinematic
        // again so physics no longer moves the player.
        play.GetComponent<Rigidbody>().isKinematic = false;
        play.GetComponent<Rigidbody>().velocity = Vector3.zero;
        play.GetComponent<Rigidbody>().isKinematic = true;
        Enemy.pause = true;
        damage = play._playSkill[play.CurSkillI].damage;
        CameraFollow.follow.willfollow = false;
        Vector3 a = (movePoints[0].position - line.transform.position);
        // Only the first aim is flattened to the ground plane; later aims in Update keep the full
        // direction.
        a.y=0;
        line.transform.rotation = Quaternion.LookRotation(a);
        animator = play.GetComponentInChildren<Animator>();
        animator.Play("LineAct",-1,1);
        play.tt.enabled = true;
        arrive = true;
        arvPoint = 0;
    }

    IEnumerator attack()
    {
        // Timed variant: three stun passes spaced by avertime, using each enemy's recorded
        // distance to the player, followed by the same damage and cleanup as Update.
        for (int j = 0; j < 3; j++)
        {
            for (int i = 0; i < Data.Self._Enemys.Count; i++)
            {
                Enemy TempEnemy = Data.Self._Enemys[i];
                if (TempEnemy.distanceToPly.ContainsKey(play.gameObject) && TempEnemy.distanceToPly[play.gameObject] <= distance&&TempEnemy._StateEnum!=Enemy.StateEnum.Defense)
                {
                    TempEnemy._StateEnum = Enemy.StateEnum.Idle;
                    UIManager.Self.pool.Spawn(enemyEffect, TempEnemy.bodyCenter.position, Quaternion.identity).SetParent(TempEnemy.bodyCenter);
                    TempEnemy._Animator.Play("LineHurt", -1, 0);
                }
            }
            yield return new WaitForSeconds(avertime);
        }
        for (int i = 0; i < Data.Self._Enemys.Count; i++)
        {
            Enemy TempEnemy = Data.Self._Enemys[i];
            if (play.GetDistanceDisBody(TempEnemy.ThisTF, TempEnemy.BodyRadius) <= distance&&TempEnemy._StateEnum!=Enemy.StateEnum.Defense)
            {
                TempEnemy.SetReceiveAttack(damage, (TempEnemy.gameObject.transform.position - this.transform.position) * 0, EnemyHurtType.normalHurt, 0, false);
            }
        }
        play.tt.enabled = false;
        animator.Play("Move");
        play._StateEnum = Player.StateEnum.Move;
        play.pause = false;
        gameObject.SetActive(false);
        CameraFollow.follow.willfollow = true;
    }
}
