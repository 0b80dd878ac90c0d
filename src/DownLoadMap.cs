/*
 * Downloads an update package through the WWW cache and writes its progress into a shared tip
 * text. On success the next version becomes the current one and is stored in PlayerPrefs. Either
 * way the coroutine schedules hiding the tip after two seconds and deactivates the object.
 */
using UnityEngine;
using System.Collections;

public class DownLoadMap : MonoBehaviour
{
	public WWW downloadWWW;

	void Start ()
	{
		SetDataUpdate();
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (downloadWWW != null)
		{
			if(downloadWWW.error != null)
			{
				NormalInterface.self.tip.text = "下载更新包失败";
				Invoke("SetFalse",2);
			
			}else
			{
				NormalInterface.self.tip.text = "更新包正在下载中..."+(int)(downloadWWW.progress * 100) + "%";
			}
		}
	}
    public void SetDataUpdate()
	{
		// The null check keeps a second call from starting another download while one is still
		// running.
		if(downloadWWW == null)
		StartCoroutine(StartUpdate());
	}
	IEnumerator StartUpdate()
	{
		downloadWWW = WWW.LoadFromCacheOrDownload(Data.Self.address,Data.Self.nextVersion);
		NormalInterface.self.tip.text = "更新包正在下载中......";
		yield return downloadWWW;
		if (downloadWWW.error == null)
		{
			
			Data.Self.curVersion = Data.Self.nextVersion;
			NormalInterface.self.tip.text = "下载更新包成功";
			PlayerPrefs.SetInt("curVersion",Data.Self.curVersion);
			Invoke("SetFalse",2);
			
		}
		else
		{
			NormalInterface.self.tip.text = "下载更新包失败";
			Invoke("SetFalse",2);
		}
		// Clearing the field stops Update from reporting and lets a later SetDataUpdate start a
		// fresh download.
		downloadWWW = null;
		gameObject.SetActive(false);
	}
	void SetFalse()
	{
		NormalInterface.self.tip.gameObject.SetActive(false);
	}
}
