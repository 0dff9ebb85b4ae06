/*
 * Sets every Animation on this object and its active children to loop each time the component is
 * enabled.
 */
using UnityEngine;

public class AnimationLoop : MonoBehaviour
{
    void OnEnable()
    {
        var animations = this.GetComponentsInChildren<Animation>();

        foreach (var anim in animations)
        {
            anim.wrapMode = WrapMode.Loop;
        }
    }
}
