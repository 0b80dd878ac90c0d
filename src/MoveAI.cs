/*
 * Drives a chaser toward Target on the horizontal plane and reports its progress to a UI slider.
 * It stops while the game is not running, while paused, or while the current player is paused, has
 * won or is in violent attack. Every tenth frame it recounts the active enemies in guarder and
 * drops the inactive ones, and it waits while any remain.
 */
using UnityEngine;

public class MoveAI : MonoBehaviour
{
    public float speed;
    public Transform center;
    public Transform Target;
    public Guarder guarder;
    private float distance;//两机体距离
    public bool pause;//暂停追逐飞机移动
    // Start is called before the first frame update
    void Start()
    {
    }
    private void OnEnable()
    {
        // Recaptured on each enable, this starting z gap is the full distance for the progress
        // ratio.
        distance = Target.position.z - transform.position.z;
    }
    // Update is called once per frame
    void Update()
    {
        if (!Data.GameRun)
            return;
        if (pause) return;//暂停

        if (PlayerManager.playmanager.curPlay && PlayerManager.playmanager.curPlay.pause)
            return;
        if (PlayerManager.playmanager.curPlay && (PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Win))
            return;

        if (PlayerManager.playmanager.curPlay && (PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.ViolentAttack))
        {
            return;
        }

        if (Tool.FrameCount % 10 == 0)
        {
            guarder.enemyenter = 0;
            for (int i = 0; i < guarder.enemy.Count; i++)
            {
                if (guarder.enemy[i].activeSelf)
                {
                    guarder.enemyenter++;
                }
                else
                {
                    guarder.enemy.RemoveAt(i);
                    // Stepping back keeps the element shifted into slot i from being skipped.
                    i--;
                }
            }
        }
        // Example: start gap 100, current gap 25 gives 1 - 0.25 = 0.75.
        FightUI.fighUI.PlanePos.value = 1 - (Target.position.z - transform.position.z) / distance;
        if (guarder.enemyenter > 0)//有无挡路敌人
        {
            return;
        }
        Vector3 vector3 = Target.position - transform.position;
        // Zeroing y keeps the turn level, so the chaser only yaws.
        vector3.y = 0;
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(vector3), 3 * Time.deltaTime);//旋转朝向
        
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
    }
}
