/*
 * Runs an enemy's repeated charge attack while the enemy is in its Skill state. Each charge waits
 * rushPretime seconds in a wind-up, then moves the enemy forward at speed for about t seconds and
 * re-aims it at the player, until rushcount charges are done. OnEnable starts the sequence and
 * Update advances it each frame. Every exit path hides the wind-up indicator, deactivates this
 * object and picks a random next skill index.
 */
using UnityEngine;

public class CrashSKill : MonoBehaviour
{
    public Enemy enemy;
    public float t;
    public int rushcount;
    private int currush;
    private Transform target;
    public float speed;
    private float temprun;
    public test trace;
    public GameObject rusheffect;
    private float delayTime;
    public GameObject rush;
    public float rushPretime;
    private float currushpre;
    private bool isRush;
    public GameObject skillshowPre;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Distance is refreshed only when the frame count is a multiple of 10, so it can be up to
        // nine frames stale.
        if (Tool.FrameCount % 10 == 0)
        {
            enemy.distance = Vector3.Distance(enemy.ThisTF.position, PlayerManager.playmanager.curPlay.ThisTF.position);
        }

        // There is no return after this block, so the Skill-state check below still runs in the
        // same frame.
        if (PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Dead)
        {
            enemy.skillrest();
            skillshowPre.SetActive(false);
            gameObject.SetActive(false);
            enemy.CurSkillI = Random.Range(0, enemy.skills.Length);
        }

        // If something outside this script moved the enemy out of Skill, the animator speed, pause
        // flag, collider and tracking are restored before deactivating.
        if (enemy._StateEnum != Enemy.StateEnum.Skill)
        {
            enemy._Animator.speed = 1;
            enemy.siglepause = false;
            enemy.GetComponent<Collider>().enabled = true;
            trace.enabled = false;
            rush.SetActive(false);
            gameObject.SetActive(false);
            skillshowPre.SetActive(false);
            enemy.CurSkillI = Random.Range(0, enemy.skills.Length);
        }
        else
        {
            if (currush < rushcount)
            {
                // During the wind-up, currushpre accumulates until it reaches rushPretime. The
                // charge then starts with the Crash animation played from its beginning.
                if (!isRush)
                {
                    if (currushpre < rushPretime)
                    {
                        currushpre += Time.deltaTime;
                    }
                    else
                    {
                        skillshowPre.SetActive(false);
                        rush.SetActive(true);
                        enemy._Animator.Play("Crash", -1, 0);
                        currushpre = 0;
                        isRush = true;
                    }
                }
                else
                {
                    // Because of the <=, the check passes one frame more than t alone suggests.
                    // With t = 0.5 at 60 fps, temprun takes the values 0, 1/60 … 30/60, giving
                    // about 31 frames of movement.
                    if (temprun <= t)
                    {
                        temprun += Time.deltaTime;
                        enemy.transform.Translate(Vector3.forward * speed * Time.deltaTime);
                    }
                    else
                    {
                        isRush = false;
                        currush++;
                        temprun = 0;
                        enemy._Animator.Play("crashPre", -1, 0);
                        // This aims the enemy at the player for the next wind-up. Zeroing y keeps
                        // the rotation level, so the enemy only turns around the vertical axis.
                        Vector3 diff = PlayerManager.playmanager.curPlay.ThisTF.position - enemy.ThisTF.position;
                        diff.y = 0;
                        enemy.transform.rotation = Quaternion.LookRotation(diff);
                        skillshowPre.SetActive(true);
                        rush.SetActive(false);
                    }
                }
            }
            else
            {
                // All charges are finished, so the enemy is restored as in the non-Skill branch,
                // with skillrest also called.
                enemy._Animator.speed = 1;
                enemy.siglepause = false;
                enemy.GetComponent<Collider>().enabled = true;
                trace.enabled = false;
                rush.SetActive(false);
                enemy.skillrest();
                gameObject.SetActive(false);
                skillshowPre.SetActive(false);
                enemy.CurSkillI = Random.Range(0, enemy.skills.Length);
            }
        }
    }

    /// <summary>
    /// currushpre, temprun and isRush are reset here too, so a charge cut off by a state change
    /// does not carry over into the next use.
    /// </summary>
    void OnEnable()
    {
        skillshowPre.SetActive(true);
        enemy._Animator.speed = 1;
        delayTime = 0;
        currush = 0;
        currushpre = 0;
        temprun = 0;
        isRush = false;

        Vector3 diff = PlayerManager.playmanager.curPlay.ThisTF.position - enemy.ThisTF.position;
        diff.y = 0;
        enemy.transform.rotation = Quaternion.LookRotation(diff);

        // The enemy's collider stays off until one of Update's exit paths re-enables it.
        enemy.GetComponent<Collider>().enabled = false;
        trace.enabled = true;
        UIManager.Self.pool.Spawn(rusheffect, this.transform.position, Quaternion.identity);

        enemy._Animator.Play("crashPre", -1, 0);
        enemy.siglepause = true;
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            // Damage and force come from the currently selected skill entry. The push follows this
            // object's forward direction.
            PlayerManager.playmanager.curPlay.SetReceiveAttack(enemy.skills[enemy.CurSkillI].damage, this.transform.forward * enemy.skills[enemy.CurSkillI].force, false);
        }
    }
}
