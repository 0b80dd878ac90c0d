/*
 * Provides a date string for other code, preferring one fetched from a time web page over the
 * local clock. UpdateStandardTime clears the success flag and downloads synchronously. Success
 * fills the static time and sets GetTimeSuccess, while failure shows a tip.
 */
using UnityEngine;
using System;
using System.Text.RegularExpressions;
public class StandardTime : MonoBehaviour 
{
	public static StandardTime self;

	private string timeUrl = "http://time.tianqi.com/beijing";
	private WWW www;
	public static string time;
	public static bool GetTimeSuccess;
	
	public static StandardTime Instances
	{
		get 
		{
			if (self == null) 
			{
				self = FindObjectOfType(typeof(StandardTime)) as StandardTime;
			}
			return self;
		}
	}
	
	void Awake()
	{
		self = this;
	}
	
	public string GetStandardTime()
	{
		// Falls back to the local date as yyyyMMdd only when no fetched value exists yet.
		if (string.IsNullOrEmpty(time))
		{
			time = System.DateTime.Now.ToString("yyyyMMdd");
		}

		return time;
	}

	//刷新时间
	public void UpdateStandardTime()
	{
		GetTimeSuccess = false;
		GetTime();
	}
	
	//得到时间
	void GetTime()
	{
		www = new WWW(timeUrl);
		float startTime = Time.realtimeSinceStartup;//计算时间
		// Busy-waits on the main thread, freezing the game for up to 3 seconds before giving up.
		while (!www.isDone) 
		{
			if ((Time.realtimeSinceStartup - startTime) > 3f) 
			{
				TipsWindow.Instances.CreatTips("连接网络超时，请重新尝试！");
				www.Dispose();
				return;
			}
		}
		if (www.error != null) 
		{
			TipsWindow.Instances.CreatTips("获取时间失败，请重新尝试！");
			return;
		}
		SpliitString(www);
	}
	
	public void SpliitString (WWW www)
	{
		#region 使用正则分隔有空格有注释的string方式
		// Joins the first three digit runs that end in ';' without their semicolons, e.g. "7;",
		// "15;", "3;" give "7153"; fewer than three matches throws.
		string pattern = "[0-9]{1,};";
		Regex rx = new Regex(pattern);
		MatchCollection mc =  rx.Matches(www.text);
		time = string.Format("{0}{1}{2}", mc[0].Value.TrimEnd(';'), mc[1].Value.TrimEnd(';'), mc[2].Value.TrimEnd(';'));
		GetTimeSuccess = true;
		#endregion
	}
}
