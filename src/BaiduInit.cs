/*
 * On Android, Awake hands the current Unity activity to a Java SDK class's static init, and Pause
 * forwards to that class; on other platforms the class stays null, so Pause does nothing.
 */
using UnityEngine;

/// <summary>
/// 初始化百度SDK
/// </summary>
public class BaiduInit : MonoBehaviour {
	public static BaiduInit instance;
	AndroidJavaClass mJavaClass;
	void Start () {

	}

	void Awake(){
		// Each later Awake replaces this shared reference.
		instance = this;
		Initialize ();
	}

	// Update is called once per frame
	void Update () {
	}

	public void Initialize(){
		if (Application.platform == RuntimePlatform.Android) {
			Debug.Log("Baiduint Initialize");
			mJavaClass = new AndroidJavaClass ("com.letang.baidusdk.api.BaiDuSDKAPI");
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
			{
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					mJavaClass.CallStatic ("init", jo ,true);
				}
			}
		}
	}

	public void Pause(){
		// Null before Initialize runs or off Android.
		if (mJavaClass == null) {
			return;
		}
		mJavaClass.CallStatic ("gamePause");
	}
}
