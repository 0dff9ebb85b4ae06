/*
 * Empty MonoBehaviour component with only an explicit parameterless constructor.
 */
using UnityEngine;

public class DebugHudMessage : MonoBehaviour
{
    public DebugHudMessage()
    {
    }
}
