/*
 * Exposes one sliced background sprite as a public field for the scene or other code to assign.
 */
using UnityEngine;

public class UIBackgroundInfo : MonoBehaviour {

	public UISlicedSprite m_background;
}
