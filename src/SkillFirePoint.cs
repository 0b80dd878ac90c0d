/*
 * A timed skill that spawns BulletObj from its fire points every FireCd seconds until Time runs
 * out, then deactivates itself. OnEnable resets both countdowns, so each activation replays the
 * pattern.
 */
using UnityEngine;
using System;

/// <summary>
/// 发射点发射
/// </summary>
public class SkillFirePoint : Skill {
	#region 参数
	public float Time;
	private float CurTime;
	public float FireCd;					//发射时间与发射时间
	private float CurFireCd;                //发射时间与发射时间
	public bool IsRandomFire;				//随机发射中的一个
	
	public Transform[] FirePointTFs;		//发射点
	public GameObject BulletObj;            //子弹

	#endregion
	
	#region Private Functions
	private void Awake() {
		
		
	}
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
			// CurFireCd starts at FireCd, so the first volley comes after one interval. With
			// FireCd 0.5 and Time 2, volleys land roughly every half second across the two
			// seconds.
			if (CurFireCd<=0)
			{
				if (IsRandomFire)
				{
					int index = UnityEngine.Random.Range(0,FirePointTFs.Length);
					// Only the fire point's yaw is kept, so bullets leave level.
					UIManager.Self.pool.Spawn(BulletObj,FirePointTFs[index].position,Quaternion.Euler(0,FirePointTFs[index].eulerAngles.y,0));
				}else
				{
					for (int i = 0; i < FirePointTFs.Length; i++)
					{
						UIManager.Self.pool.Spawn(BulletObj, FirePointTFs[i].position,Quaternion.Euler(0,FirePointTFs[i].eulerAngles.y,0));
					}
				}
				CurFireCd = FireCd;
			}
		}else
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
