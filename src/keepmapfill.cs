/*
 * Scales this object to cover screens wider than a 1.775 aspect ratio while keeping a 758:512
 * proportion. On narrower screens Fill leaves the scale unchanged.
 */
using UnityEngine;

public class KeepMapFill : MonoBehaviour
{
    public UIRoot mUIRoot;

    public KeepSide keepSide = KeepSide.Horizontal;

    // Use this for initialization
    void Start()
    {
        Fill();
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Fill()
    {
        float ratio = (float)Screen.width / Screen.height;
        float iphone4 = 1.775f;

        if ( ratio > iphone4 )
        {
            // This converts screen pixels to UIRoot units, with a factor of 1 when no UIRoot is
            // set. With activeHeight 640 on a 2436x1125 screen, the factor is about 0.569 and
            // useWidth about 1386, so the horizontal scale is roughly 1386 by 936.
            float material = mUIRoot != null ? (float)mUIRoot.activeHeight / Screen.height : 1;
            float useWidth = Screen.width * material;

            if ( KeepSide.Horizontal == this.keepSide )
            {
                this.gameObject.transform.localScale = new Vector3( useWidth, ( useWidth / 758 ) * 512, 0 );
            }
            else
            {
                // Vertical swaps the axes, so the screen-derived width goes on y.
                this.gameObject.transform.localScale = new Vector3( ( useWidth / 758 ) * 512, useWidth, 0 );
            }
        }

    }

    public enum KeepSide
    {
        Horizontal,
        Vertical
    }
}
