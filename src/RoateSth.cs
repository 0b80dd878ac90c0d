/*
 * Drag-rotates the tagged object under the mouse-press point about world up, turning it by
 * horizontal mouse motion times speed.
 */
using UnityEngine;

public class RoateSth : MonoBehaviour {
	public Camera cam;
	public float speed=10;
	public string Tag;
	Ray ray;
	string tag;
	void OnMouseDown()
	{
		if (cam==null)
		{
			ray=Camera.main.ScreenPointToRay(Input.mousePosition);
		}
		else
		{
			ray=cam.ScreenPointToRay(Input.mousePosition);
		}
		if (Tag==string.Empty)
		{
			tag=gameObject.tag;
		}
		else
		{
			tag=Tag;
		}
	}
	void OnMouseDrag()
	{
		RaycastHit hitInfo;
		// Reuses the ray built at press time, so every drag frame tests what lay under the press
		// point.
		if (Physics.Raycast(ray,out hitInfo))
		{
			if (hitInfo.collider.CompareTag(tag))
			{
				hitInfo.collider.transform.RotateAround(hitInfo.collider.transform.position,Vector3.up,-Input.GetAxis("Mouse X")*speed);
			}
		}
	}
}
