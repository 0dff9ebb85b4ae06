/*
 * Exposes the transform of the last awakened instance through static root.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Examples/Drag & Drop Root")]
public class ZombiesDragDropRoot : MonoBehaviour
{
	static public Transform root;

	void Awake () { root = transform; }
}
