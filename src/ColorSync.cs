/*
 * Each frame, copies the color of the first UISprite under mTarget onto the first UISprite under
 * this object.
 */
using UnityEngine;

public class ColorSync : MonoBehaviour
{

    public GameObject mTarget;
    private UISprite mSprite;
    private UISprite mTargetSprite;


    void Start()
    {
        mSprite = GetComponentInChildren<UISprite>();
        mTargetSprite = mTarget.GetComponentInChildren<UISprite>();
    }

    void Update()
    {
        mSprite.color = mTargetSprite.color;
    }
}
