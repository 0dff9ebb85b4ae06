/*
 * Lets an equipment list item either scroll its enclosing UIDraggablePanel or be lifted into
 * EquipmentCursor and dropped onto a ZombieDragDropSurface. OnPress records the press point and
 * forwards the press to the panel. OnDrag chooses the mode once the pointer has moved far enough.
 * Release runs Drop, which equips the item on the highlighted role and resets both mode flags.
 */
using System;
using UnityEngine;


public class ZombieDragDropItem : MonoBehaviour
{
    Vector2 mousePressPosition;
    Vector2 mouseDragPosition;
    public UIDraggablePanel draggablePanel;
    public EquipmentGoodsItem GoodsItemManage;
    public Camera uiCamera;
    bool mIsDragging;
    bool mIsCursor;
    public UISprite Icon;
    [SerializeField][HideInInspector]UIPanel panel;

    /// <summary>
    /// These are bounds in radians for the Mathf.Atan2 result in OnDrag. A drag whose angle lies
    /// between them, above or below zero, turns the gesture into panel scrolling.
    /// </summary>
    float degreeNegativePi8 = 1.0466666F;
    float degree8Pi7 = 2.0933335F;

    void Awake()
    {
        if (panel != null)
        {
            if (draggablePanel == null)
            {
                draggablePanel = panel.GetComponent<UIDraggablePanel>();

                if (draggablePanel == null)
                {
                    draggablePanel = panel.gameObject.AddComponent<UIDraggablePanel>();
                }
            }
            panel = null;
        }
    }
   
    void Start()
    {
        if (draggablePanel == null)
            draggablePanel = NGUITools.FindInParents<UIDraggablePanel>(gameObject);
    }



    void Drop()
    {
        Collider col = UICamera.lastHit.collider;
        ZombieDragDropSurface surface = (col != null) ? col.gameObject.GetComponent<ZombieDragDropSurface>() : null;

        // Equipping happens only while EquipmentCursor reports a cursor. Otherwise Drop just
        // resets the flags at its end.
        if (EquipmentCursor.mInstance.GetEquipmentCursor())
        {
            // The drop needs three things: a surface whose CanDrop accepts the item (CanDrop may
            // show a tip when it refuses), the cursor sprite within 1.24 units of that slot, and a
            // highlighted role.
            if (surface != null && surface.CanDrop(GoodsItemManage.EquipObj, GoodsItemManage.Type)
                &&  Vector3.Magnitude(EquipmentCursor.mInstance.GetSpritePostion() - surface.transform.position) < 1.24F
                && RoleBase.HighlightRoleItemManage != null)
            {
                if (GoodsItemManage.EquipObj != null)
                {
                    // Weapons are swapped. The slot's weapon is cloned before EquipAWeapon
                    // replaces it, and the clone goes back into this list item, which then shows
                    // the old weapon's icon.
                    EquipSaveData tempE = surface.mWeapon.Clone();
                    surface.EquipObj = RoleBase.HighlightRoleItemManage.mRole.mEquipments.EquipAWeapon(GoodsItemManage.EquipObj);
                    GoodsItemManage.EquipObj = tempE;

                    SetIcon(GoodsItemManage.EquipObj.mType);
                    surface.SetIcon(RoleBase.HighlightRoleItemManage.mRole.mEquipments.mWeapon.mType);

                    EquipmentCursor.ClearCursor();
                    AudioManager.GetInstance().PlaySound(ESoundName.sound_equipment);

                    EquipmentListManage.GetInstance().SetEquipmentHighLight(surface);
                }
                else
                {
                    // Accessories and hats are not swapped. The item's type is written to the role
                    // at index slot value minus one, and the list item refreshes its own accessory
                    // state.
                    ZombieDragDropSurface.mRole.mEquipments.EquipAnAccessory(GoodsItemManage.Type, (int)surface.mEqSlotType-1);
                    GoodsItemManage.RefreshAccessory();

                    surface.SlotItemType = GoodsItemManage.Type;
                    surface.SetIcon(GoodsItemManage.Type);

                    EquipmentCursor.ClearCursor();
                    AudioManager.GetInstance().PlaySound(ESoundName.sound_equipment);

                    
                    UIUpgrade.sInstance.ShowTab(GoodsItemManage.Type);
                    EquipmentListManage.GetInstance().SetEquipmentHighLight(surface);
                }
            }
            else
            {      
                EquipmentCursor.ClearCursor();
            }
        }

        mIsCursor = false;
        mIsDragging = false;
    }

    void OnDrag(Vector2 delta)
    {
        mouseDragPosition.y = Input.mousePosition.y;
        mouseDragPosition.x = Input.mousePosition.x;

        // Nothing happens until the pointer is more than 15 pixels from the press point, so a tap
        // neither scrolls nor lifts the item.
        if (Vector2.Distance(mouseDragPosition, mousePressPosition) > 15.0F)
        {
            float angle = Mathf.Atan2(mouseDragPosition.y - mousePressPosition.y, mouseDragPosition.x - mousePressPosition.x);


            // Example: a straight upward drag gives atan2 of about 1.571, which lies between
            // 1.0467 and 2.0933, so the gesture scrolls. A horizontal drag gives 0 or about 3.14
            // and falls to the cursor branch. mIsDragging stays set until Drop.
            if (angle < -degreeNegativePi8 && angle > -degree8Pi7 || angle > degreeNegativePi8 && angle < degree8Pi7)
            {
                if (!mIsDragging)
                {
                    mIsDragging = true;
                }
            }

            // Once mIsCursor is set, the panel no longer scrolls for the rest of the gesture. Each
            // non-scrolling drag event sets the cursor again.
            if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null && mIsDragging && !mIsCursor)
            {
                draggablePanel.Drag();
            }
            else
            {
                EquipmentCursor.SetCursor(Icon.atlas, Icon.spriteName, GoodsItemManage.Type);
                mIsCursor = true;
            }
        }
    }

    void OnPress(bool isPressed)
    {
        mousePressPosition.x = Input.mousePosition.x;
        mousePressPosition.y = Input.mousePosition.y;

        if (enabled && NGUITools.GetActive(gameObject) && draggablePanel != null)
            draggablePanel.Press(isPressed);

        if (enabled)
        {
            if (isPressed) EquipmentListManage.GetInstance().SetEquipmentHighLight(GoodsItemManage);

            Collider col = collider;
            if (col != null) col.enabled = !isPressed;

            if (!isPressed)
            {
                Drop();
            }
        }
    }



    public void SetIcon(EqType type)
    {
        if (type != EqType.NONE)
            Icon.spriteName = GameWorld.GetIcon(type);
        else
        {
            Icon.spriteName = string.Empty;
        }
    }
}
