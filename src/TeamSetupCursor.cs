using UnityEngine;

//鼠标到指定位置交换角色
public class TeamSetupCursor : MonoBehaviour
{
    #region member
    public static TeamSetupCursor mInstance;
    public Camera uiCamera;
    public Transform mTrans;

    #endregion

    #region API

    /// <summary>
    /// The static instance exists only while enabled; AttachToCursor fails while it is null.
    /// </summary>
    void OnEnable() { mInstance = this; }
    void OnDisable() { mInstance = null; }

    void Start()
    {

    }

    void Update()
    {
        if (null != mTrans && mTrans.GetChildCount() > 0)
        {
            Vector3 pos = Input.mousePosition;

            if (uiCamera != null)
            {
                // Since the screen can be of different than expected size, we want to convert
                // mouse coordinates to view space, then convert that to world position.
                pos.x = Mathf.Clamp01(pos.x / Screen.width);
                pos.y = Mathf.Clamp01(pos.y / Screen.height);
                mTrans.position = uiCamera.ViewportToWorldPoint(pos);

                // For pixel-perfect results
                if (uiCamera.isOrthoGraphic) mTrans.localPosition = NGUIMath.ApplyHalfPixelOffset(mTrans.localPosition, mTrans.localScale);
            }
            else
            {
                // Simple calculation that assumes that the camera is of fixed size
                pos.x -= Screen.width * 0.5f;
                pos.y -= Screen.height * 0.5f;
                mTrans.localPosition = NGUIMath.ApplyHalfPixelOffset(pos, mTrans.localScale);
            }
        }
    }

    public void DestroyRole()
    {
        if (null != mTrans && mTrans.GetChildCount() > 0)
        {
            // Only the first child is destroyed, since at most one role is dragged.
            Destroy(mTrans.GetChild(0).gameObject);
        }
    }

    public void AttachToCursor(Transform go)
    {
        go.parent = mInstance.mTrans;
        go.localPosition = Vector3.zero;
    }

    // Get the sprite postion
    public Vector3 GetSpritePostion()
    {
        if (null != mTrans)
        {
            Vector3 pos = Input.mousePosition;
            pos.x -= Screen.width * 0.5f;
            pos.y -= Screen.height * 0.5f;
            mTrans.localPosition = NGUIMath.ApplyHalfPixelOffset(pos, mTrans.localScale);
            return mTrans.position;
        }

        return Vector3.zero;
    }

    #endregion
}
