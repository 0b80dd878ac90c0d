/*
 * Holds static helpers and a per-frame copy of Unity timing, which scripts read through
 * Tool.DeltaTime instead of Time.deltaTime. The copy only updates while an active Tool component
 * exists.
 */
using UnityEngine;
using System;
using System.Collections;

/// <summary>
/// 工具类中静态实现
/// </summary>
public class Tool : MonoBehaviour
{
	#region 静态成员
	public static float DeltaTime;
	public static float UnscaledDeltaTime;
	public static float FrameCount;
	#endregion

	#region 静态函数
	/// <summary>延迟动作</summary>
	/// <param name="action">动作</param>
	/// <param name="delayTime">延迟时间（秒）</param>
	public static IEnumerator GetDelay(Action action, float delayTime)
	{
		// Run it with StartCoroutine. The wait uses scaled time, so a timeScale of 0 holds the
		// action back.
		yield return new WaitForSeconds(delayTime);
		action();
	}
	/// <summary>
	/// 效率检测 委托
	/// </summary>
	/// <param name="action">委托</param>
	/// <param name="Num">次数</param>
	public static void SetCheckEfficiency(Action action , int Num )
	{
		float before = Time.realtimeSinceStartup;
		for (int i = 0; i < Num; i++) {
			action ();
		}
		print ("效率检测"+(Time.realtimeSinceStartup - before));
	}
	/// <summary>
	/// 效率检测
	/// </summary>
	/// <param name="action">委托</param>
	public static void SetCheckEfficiency(Action action)
	{
		float before = Time.realtimeSinceStartup;
		// This overload always calls the action a million times and prints the elapsed real
		// seconds.
		for (int i = 0; i < 1000000; i++) {
			action ();
		}
		print ("效率检测"+(Time.realtimeSinceStartup - before));
	}
	#endregion

	#region Unity函数
	void Update()
	{
		DeltaTime = Time.deltaTime;
		UnscaledDeltaTime = Time.unscaledDeltaTime;
		FrameCount = Time.frameCount;
	}

	#endregion
}
