/*
 * On enable, loads an asset bundle from PathURL, cached and keyed by Data.Self.nextVersion, then
 * instantiates its asset named "Scene".
 */
using UnityEngine;
using System.Collections;

public class DownloadPrefab : MonoBehaviour
{

		public string PathURL;

		void OnEnable ()
		{
	
				Debug.Log (gameObject.name);
				StartCoroutine (LoadMainGameObject (PathURL));
		}
	
		IEnumerator LoadMainGameObject (string path)
		{
				WWW bundle = WWW.LoadFromCacheOrDownload (PathURL, Data.Self.nextVersion);
				yield return bundle;
				Object mainScene = bundle.assetBundle.Load ("Scene");
				Instantiate (mainScene);
				// Unload(false) frees the bundle but keeps the loaded asset and the new instance
				// alive.
				bundle.assetBundle.Unload (false);
		}

		/// <summary>
		/// Plain download with no cache or version check.
		/// </summary>
		IEnumerator LoadALLGameObject (string path)
		{

				WWW bundle =new WWW (path);
				yield return bundle;
				Object mainScene = bundle.assetBundle.Load ("Scene");
				yield return Instantiate (mainScene);

				bundle.assetBundle.Unload (false);
		}
}
