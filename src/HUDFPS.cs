/*
 * An empty component whose explicit constructor adds nothing beyond the default.
 */
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
    public HUDFPS()
    {

    }
}
