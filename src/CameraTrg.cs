/*
 * When a Player-tagged collider enters, the main camera's local position and rotation are tweened
 * to the values set here over one second.
 */
using UnityEngine;
using DG.Tweening;

public class CameraTrg : MonoBehaviour
{

		public Vector3 localPosition;
		public Vector3 localrotation;

		void OnTriggerEnter (Collider other)
		{
				if (other.CompareTag ("Player")) {

						CameraFollow.follow.mainCamera.transform.DOLocalMove (localPosition, 1);
						CameraFollow.follow.mainCamera.transform.DOLocalRotate (localrotation, 1);
				
				}
		}



}
