/*
 * Carries no logic; it only exposes the DefaultHat reference to other code.
 */
using UnityEngine;

public class HatBehaviour : MonoBehaviour
{

    /// <summary>
    /// 法杖兔在选择形象界面时显示的默认帽子模型
    /// </summary>
    public GameObject DefaultHat;

}
