using UnityEngine;

/// <summary>
/// Scrolls the line's texture by speed per second.
/// </summary>
public class UVAnimation : MonoBehaviour {
    LineRenderer line;
    public float xSpeed;//偏移速度
    public float ySpeed;//偏移速度
    float x;
    float y;

	// Use this for initialization
	void Start ()
    {
        line = GetComponent<LineRenderer>();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Reading material makes Unity create a per-object material copy.
        line.material.mainTextureOffset = new Vector2(x, y);
        x += xSpeed * Time.deltaTime;
        y += ySpeed*Time.deltaTime;
	}
}
