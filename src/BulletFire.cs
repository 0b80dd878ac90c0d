using UnityEngine;

/// <summary>
/// Holds the firing points for bullets; the empty Start and Update do nothing.
/// </summary>
public class BulletFire : MonoBehaviour
{
    // Start is called before the first frame update
    public Transform[] points;
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
