/*
 * Each frame, writes one of two values into the UILabel on the same GameObject, chosen by mType:
 * the chain manager's chain time, prefixed "Chain Time ", or the world economy's infected-prop
 * count. Nothing is written if no UILabel was found at Start or no LocalPlayer instance exists.
 */
using UnityEngine;

public class ChainLabel : MonoBehaviour
{
    public LabelShowDebugType mType;

    protected UILabel mPlayerHpLable;

    // Use this for initialization
    void Start()
    {
        mPlayerHpLable = gameObject.GetComponent<UILabel>();
    }

    // Update is called once per frame
    void Update()
    {
        if (mPlayerHpLable != null)
        {
            if (LocalPlayer.GetInstance() != null&&LocalPlayer.GetInstance() != null)
            {
                if (mType == LabelShowDebugType.Chain_Time)
                {
                    mPlayerHpLable.text = "Chain Time " + ChainManager.GetInstance().ChainTime;
                }
                else if (mType == LabelShowDebugType.Infect_Props_Num)
                {
                    mPlayerHpLable.text = string.Empty + GameWorld.GetInstance().WorldEconomic.GetNumOfInfectProps;
                }

            }


        }
    }
}
