/// <summary>
/// Three serializable records that pair an item type with its costs; DisassembleMessage turns a
/// hat's mithril into its sell price.
/// </summary>
[System.Serializable]//must be
public class MedicinalProperty{
    public MedicinalType type = MedicinalType.NONE;
    
    //钻石数量
    public int coin = 0;

    //觉醒石数量
    public int mithril = 0;
}

[System.Serializable]
public class BuffDrugProperty
{
    public EBuffDrugType type = EBuffDrugType.COUNT;
    public int mithril = 0;
    public int hour = 0;
}

[System.Serializable]
public class HatProperty
{
    public EqType type = EqType.NONE;
    public int mithril = 0;
}
