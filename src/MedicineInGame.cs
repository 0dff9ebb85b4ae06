/*
 * Changes medicine stock through Economic and then rewrites the matching HUD count label. Init
 * must copy the two labels from InGameHUD first; after Deactivate clears them, any display call
 * throws NullReferenceException.
 */
using UnityEngine;

using Proto;

public class MedicineInGame
{
    public UILabel HpBottleNum;
    public UILabel reviveBottleNum;

    public MedicineInGame()
    {
    }

    public void Init()
    {
        HpBottleNum = InGameHUD.GetInstance().HpBottleNum;
        reviveBottleNum = InGameHUD.GetInstance().reviveBottleNum;
    }

    public delegate void MedicineDelegate(object parameter);

    /// <summary>
    /// Substract Medicine
    /// </summary>
    public void MedicineConsume(MedicinalType type, int num, MedicineDelegate mDelegate, object p1)
    {
        // The label refreshes even when the consume was refused, so it always shows the current
        // stock.
        TMedicineConsume(type, num, mDelegate, p1);
        MedicineDisplay(type);
    }

    private void TMedicineConsume(MedicinalType type, int num, MedicineDelegate mDelegate, object p1)
    {
        // The amount is deducted and the callback run with p1 only when there is enough stock;
        // otherwise nothing changes and the callback is not called. Example: 2 bottles with num 3
        // is refused.
        if (Economic.GetInstance().GetMedicineNum(type) >= num)
        {
            Economic.GetInstance().ChangeMedicineNum(type, -num);
            mDelegate(p1);
        }
    }

    /// <summary>
    /// MediDisplay
    /// </summary>
    public void MedicineDisplay(MedicinalType type)
    {
        UILabel label;

        if (type == MedicinalType.BOTTLE_HP)
        {
            label = HpBottleNum;
        }
        else if (type == MedicinalType.BOTTLE_LIFE)
        {
            label = reviveBottleNum;
        }
        else
        {
            // Any other type falls back to the HP bottle label.
            label = HpBottleNum;
        }

        TMedicineDisplay(label, type);
    }

    private void TMedicineDisplay(UILabel label, MedicinalType type)
    {
        label.text = Economic.GetInstance().GetMedicineNum(type).ToString();
    }

    public void MedicineHarvest(MedicinalType type, int num)
    {
        TMedicineHarvest(type, num);
        MedicineDisplay(type);
    }

    private void TMedicineHarvest(MedicinalType type, int num)
    {
        Economic.GetInstance().ChangeMedicineNum(type, num);
    }

    public void Deactivate()
    {
        HpBottleNum = null;
        reviveBottleNum = null;
    }
}
