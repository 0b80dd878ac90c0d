/*
 * Shows a memory readout with the legacy GUI. Each frame Update converts the Profiler's byte
 * counts to megabytes and builds the strings, and OnGUI draws them on one label.
 */
using UnityEngine;

public class GameMessage : MonoBehaviour {
	/// <summary>
	/// The bytes-per-megabyte divisor: 1024*1024 = 1048576.
	/// </summary>
	public const float m_MBSize = 1024.0f*1024.0f;
	public float mWidth;
	public float mHeights;
	public float mHeight;
	private string str1;
	private string str2;
	private string str3;
	private string str4;
	private string str5;
	private string str6;
	private string str7;
	private string str8;
	
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// These keep their fraction, so 1572864 bytes gives "1.5 MB".
		str4 = ((float)UnityEngine.Profiler.GetTotalAllocatedMemory()/m_MBSize)+" MB";
		str6 = ((float)UnityEngine.Profiler.GetTotalReservedMemory() / m_MBSize)+" MB";
		float m_useMemory = (float)UnityEngine.Profiler.GetTotalAllocatedMemory()/m_MBSize; 	//使用了多少内存
		float m_alloMemory = (float)UnityEngine.Profiler.GetTotalReservedMemory() / m_MBSize; //申请了多少内存
		float m_freeMemory = (float)UnityEngine.Profiler.GetTotalUnusedReservedMemory() / m_MBSize;//空闲了多少内存
		float mono_alloMemory = (float)UnityEngine.Profiler.GetMonoHeapSize() / m_MBSize; 		//runtime分配内存大小
		float mono_useMemory = (float)UnityEngine.Profiler.GetMonoUsedSize() / m_MBSize; 	//runtime使用内存大小
		
		// Whole megabytes, truncated, in the order allocated | reserved | unused reserved | Mono
		// heap | Mono used. For example, 1.5 MB prints as 1.
		str7 = ((int)m_useMemory)+" | "+((int)m_alloMemory)+" | "+((int)m_freeMemory)+" | "+((int)mono_alloMemory)+" | "+((int)mono_useMemory);

	}
	void OnGUI()
	{
		GUILayout.Label(str4+"  "+str6+"   "+str7);
	}
}
