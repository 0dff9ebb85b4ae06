using UnityEngine;

/// <summary>
/// Drop & Drag container script simply sits on its own gameObject identifying it as a drop zone for DragDropItem scripts.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag & Drop Container")]
public class ZombiesDragDropContainer : MonoBehaviour
{
}
