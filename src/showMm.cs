/*
 * Each GUI pass labels total allocated memory from the Profiler, divided by 1048576 to show whole
 * mebibytes.
 */
using UnityEngine;

public class showMm : MonoBehaviour
{
    private string systemMemorySize;

    private string graphicsMemorySize = "GetTotalAllocatedMemory";

    void OnGUI()
    {
        systemMemorySize = (Profiler.GetTotalAllocatedMemory() / 1048576).ToString();

        GUILayout.Label(graphicsMemorySize + "   " + systemMemorySize);
    }
}
