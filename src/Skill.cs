/*
 * Inspector data for one skill, with no logic of its own.
 */
using UnityEngine;

public class Skill : MonoBehaviour
{

		public int Id;
		public int AnimatorI;
		public bool IsStandRelease;
		public float SkillCd;
		public int CostMp;
		public int CostMpUpWithLevel;

}
