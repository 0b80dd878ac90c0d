/*
 * Deals damage to the current player on a timer while the player is within distance of this
 * object, and deactivates itself once that player is dead.
 */
using UnityEngine;

public class AoeDamage : MonoBehaviour 
{

    private int damage;
    public float distance;
    private float t;
    public bool once;//是否是单次伤害

	// Use this for initialization
	void Start () 
	{
	    t = 0f;
	}

	// Update is called once per frame
	void Update ()
	{
	    if (null != PlayerManager.playmanager.curPlay && PlayerManager.playmanager.curPlay._StateEnum == Player.StateEnum.Dead)
	    {
	        gameObject.SetActive(false);
	    }
	    // A t at or below zero means a hit is due. Instatiates sets t to 0, so the next frame
	    // checks range and may deal damage.
	    if (t <= 0f && null != PlayerManager.playmanager.curPlay)
	    {

	        //判断与玩家直接的距离
	        if (Vector3.Distance(transform.position,
	            PlayerManager.playmanager.curPlay.ThisTF.position) < distance)
	        {
	            PlayerManager.playmanager.curPlay.SetReceiveAttack(damage,Vector3.zero,false);
	        }
	        if (!once)
	        {
	            // Repeating zones wait 3 seconds between checks. Single-use zones set t to
	            // float.MaxValue, so the countdown effectively never reaches zero again.
	            t = 3f;
	        }			
	        else
	        {
	            t = float.MaxValue;
	        }
	    }
	    else
	    {
	        t -= Time.deltaTime;
		}
	}

    public void Instatiates(int damages)
    {
        damage = damages;
        t = 0f;
    }


}
