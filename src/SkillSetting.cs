/*
 * Declares an empty serializable class; it holds no fields or methods.
 */
using UnityEngine;

/// <summary>
/// Unity can serialize instances inline when used as a field.
/// </summary>
[System.Serializable]
public class SkillSetting{
	
	
	
	
}
