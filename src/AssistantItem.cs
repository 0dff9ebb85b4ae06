/*
 * Shows a hit-point label for one party member when the object starts, chosen by mType: an
 * assistant entry reads HP and its portrait from the assigned mRole, and the player entry reads HP
 * from the GameWorld serialized player.
 */
using UnityEngine;

public class AssistantItem : UIPageController {

    public enum ItemType
    {
        Player = 0,
        Assistant = 1,

    }

    private     SerializedPlayer        mPlayerRole;
    public      SerializedAssistant     mRole;
    public      UILabel                 BloodFill;
    public      UISprite                Icon;
    public      ItemType                mType;


    void Start()
    {
        if (mType ==ItemType.Assistant)
        {
            // An assistant entry whose mRole is null leaves the label and icon unchanged.
            if (mRole!=null)
            {
                BloodFill.text = "" + mRole.GetParam(EParamName.HP) ;           
                SetHeadPortrait(Icon, (ECreatureType)mRole.mType, mRole.mLevel);


            }
        }
        else if (mType == ItemType.Player)
        {
           FightConfig fight= GameWorld.GetInstance().PlayerFightConfig;
            mPlayerRole = GameWorld.GetInstance().GetSerializedPlayer();
            BloodFill.text = "" + mPlayerRole.GetParam(EParamName.HP);
            
        }
    }

	// Update is called once per frame
	void Update () {
	
	}
}
