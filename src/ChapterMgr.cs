/*
 * Holds an array of objects assigned in the inspector and has no logic.
 */
using UnityEngine;

public class ChapterMgr : MonoBehaviour
{
		public Object[] objs;

}
