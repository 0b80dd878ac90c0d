using UnityEngine;

public class MyPhysics : MonoBehaviour {
	
	public Vector3 dir;
	public float force;
	public float drag;
	public int type;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Motion stops once force reaches zero or below. Force falls by drag per second, so force
		// 10 with drag 5 moves for 2 seconds.
		if (force>0)
		{
			transform.Translate(dir.normalized*force*Time.deltaTime);
			force-=drag*Time.deltaTime;
		}
	}
	public void myAddForce(Vector3 direct,float myforce)
	{
		dir=direct;
		force=myforce;
	}
}
