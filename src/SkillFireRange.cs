/*
 * A timed skill that drops BulletObj every FireCd seconds for Time seconds and then deactivates
 * itself. Drops are centred on the owning Host or on its attack target. OnEnable resets both
 * countdowns.
 */
using UnityEngine;
using System;

public class SkillFireRange : Skill {
	#region 参数
	public Host HostScript;				//拥有者
	
	public float Time;
	private float CurTime;
	
	public float FireCd;						//范围发射间隔
	private float CurFireCd;					//范围发射间隔
	
	public bool IsFirePointSelf;				//范围中心点是自己还是目标
	public float Range;							//发射范围
	public float FireHeight;

	public GameObject BulletObj; 				//技能物体
	#endregion
	#region Private Functions
	private void OnEnable() {
		CurTime = Time;
		CurFireCd = FireCd;
	}
	private void Start() {
		
		
	}
	private void Update() 
	{
		if (CurTime>=0)
		{
			if (CurFireCd <= 0)
			{
				if(IsFirePointSelf)
				{
					// A positive Range scatters x and z within a square of half-width Range and
					// sets y to the fixed FireHeight. For example, Range 3 puts each axis up to 3
					// units off the centre.
					if(Range>0)
					{
						Vector3 pos = HostScript.ThisTF.position;
						pos.x += UnityEngine.Random.Range(-Range, Range);
						pos.z += UnityEngine.Random.Range(-Range, Range);
						pos.y = FireHeight;
						UIManager.Self.pool.Spawn (BulletObj,pos , Quaternion.identity);
					}else
					{
						UIManager.Self.pool.Spawn (BulletObj, HostScript.ThisTF.position, Quaternion.identity);
					}
				}else
				{
					// With no target nothing spawns for that interval, yet the cooldown still
					// resets below.
					if(HostScript.AttackTargetTF)
					{
						if(Range >0)
						{
							Vector3 pos = HostScript.AttackTargetTF.position;
							pos.x += UnityEngine.Random.Range(-Range, Range);
							pos.z += UnityEngine.Random.Range(-Range, Range);
							pos.y = FireHeight;
							UIManager.Self.pool.Spawn (BulletObj, pos, Quaternion.identity);
						}else
						{
							// Without scatter the spawn sits one unit past the target along the
							// host's facing, at the target's height.
							UIManager.Self.pool.Spawn (BulletObj, HostScript.AttackTargetTF.position + HostScript.ThisTF.forward, Quaternion.identity);
							
						}
					}
				}
				CurFireCd = FireCd;
			}
			
		}
		else
		{
			gameObject.SetActive(false);
		}
		CurFireCd -= Tool.DeltaTime;
		CurTime -= Tool.DeltaTime;
		
	}
	#endregion
	#region Public Functions
	#endregion
}
