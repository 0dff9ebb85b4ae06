/*
 * Component holding an equipment item's type, saved data, highlight backdrop object and owning
 * slot; its Start and Update do nothing.
 */
using UnityEngine;

public class EquipBaseItem : MonoBehaviour
{
    public virtual EqType Type { get; set; }
    public EquipSaveData EquipObj;
    public GameObject HightLightBack;

    public SlotEquipment SlotEquipment;

    public EquipBaseItem()
    {
    }

    /// <summary>
    /// starts
    /// </summary>
    void Start()
    {
        
    }
	
    /// <summary>
    /// update
    /// </summary>
    void Update()
    {
        
    }
}
