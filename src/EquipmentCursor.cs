/*
 * Shows an item's sprite at the pointer while equipment is dragged. SetCursor turns the sprite on
 * with the item's atlas and sprite name, Update moves this object to the pointer each frame while
 * the sprite is active, and ClearCursor hides it again.
 */
using UnityEngine;

/// <summary>
/// The icon that follows the finger while an equipment item is dragged onto a slot.
/// </summary>
public class EquipmentCursor : MonoBehaviour
{
    public static EquipmentCursor mInstance;

    public UISprite Sprite;
    public Camera uiCamera;

    void Awake()
    {
        mInstance = this;
        NGUITools.SetActive(Sprite.gameObject, false);
    }

    void Update()
    {
        if (GetEquipmentCursor())
        {
            Vector3 mouse = Input.mousePosition;
            // Pixels become viewport values from 0 to 1 before the UI camera maps them to world
            // space; x 480 on a 960-wide screen gives 0.5.
            Vector3 pos = uiCamera.ViewportToWorldPoint(new Vector3(mouse.x / Screen.width, mouse.y / Screen.height, 0f));
            transform.position = new Vector3(pos.x, pos.y, transform.position.z);
        }
    }

    /// <summary>
    /// mInstance is set only in Awake, so these static calls need the cursor's object to have
    /// awoken first.
    /// </summary>
    public static void SetCursor(UIAtlas atlas, string spriteName, EqType type)
    {
        mInstance.Sprite.atlas = atlas;
        mInstance.Sprite.spriteName = spriteName;
        NGUITools.SetActive(mInstance.Sprite.gameObject, true);
    }

    public static void ClearCursor()
    {
        NGUITools.SetActive(mInstance.Sprite.gameObject, false);
    }

    // True while an item is being dragged.
    public bool GetEquipmentCursor()
    {
        return Sprite.gameObject.activeSelf;
    }

    public Vector3 GetEquipmentCursorPosition()
    {
        return transform.position;
    }

    public Vector3 GetSpritePostion()
    {
        return Sprite.transform.position;
    }
}
