using UnityEngine;

/// <summary>
/// Camera settings of the game configuration: how near an enemy must come for the battle camera
/// to zoom in (TopviewCamera).
/// </summary>
public class CameraDataInfo : MonoBehaviour
{
    [System.Serializable]
    public class ZoomData
    {
        public float distanceToCombatZoom;
    }

    public ZoomData m_ZoomData = new ZoomData();
}
