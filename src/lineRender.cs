using UnityEngine;

/// <summary>
/// Holds a LineRenderer field but does nothing.
/// </summary>
public class lineRender : MonoBehaviour
{
    LineRenderer line;
    void Start()
    {
    }
    // Update is called once per frame
    void Update()
    {
    }
}
