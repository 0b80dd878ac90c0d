/*
 * Field-only attribute, at most one per field, that stores a bool member's name and a flag; as a
 * PropertyAttribute, Unity property drawers can read both values.
 */
using UnityEngine;

namespace BRARIRA
{
    [System.AttributeUsage(System.AttributeTargets.Field, Inherited = true, AllowMultiple = false)]
    public class VisibilityWithBoolAttribute : PropertyAttribute
    {
        public string boolName;
        public bool isShowWithTrue;
        /// <summary>
        /// Neither argument is checked here, so a null or misspelled name is stored as given.
        /// </summary>
        public VisibilityWithBoolAttribute(string boolName,bool isShowWithTrue)
        {
            this.boolName = boolName;
            this.isShowWithTrue = isShowWithTrue;
        }
    }
}
