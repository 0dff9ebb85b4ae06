using UnityEngine;

/// <summary>
/// Marks a HUD skill button as the props (item) button; UIButtonSkill looks it up on its own object.
/// </summary>
public class UIButtonGate : MonoBehaviour
{
}
