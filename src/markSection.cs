/*
 * A plain data record for one mark segment, with its intensity, lastIndex, position, normal,
 * tangent, and left and right points.
 */
using UnityEngine;

[RequireComponent (typeof (MeshFilter)) ]
[RequireComponent (typeof (MeshRenderer)) ]
public class markSection {
    public float intensity;
    public int lastIndex;

    public Vector3 pos = Vector3.zero;
    public Vector3 normal = Vector3.zero;
    public Vector4 tangent = Vector4.zero;

    public Vector3 posl = Vector3.zero;
    public Vector3 posr = Vector3.zero;
}
