/*
 * Fills one player row of the room's player list with a name, a level and up to two assistant
 * icons with levels. Awake gathers the A and B widgets into parallel lists so Set can address them
 * by slot index. Set then packs the valid assistants into the leading slots and hides the
 * remaining slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPlayer : MonoBehaviour {

	public UILabel m_name;
	public UILabel m_level;
	public UISprite m_assistantAType;
	public UILabel m_assistantALevel;
	public UISprite m_assistantBType;
	public UILabel m_assistantBLevel;
	public GameObject[] m_assistants;

	/// <summary>
	/// Index 0 holds the A widgets and index 1 the B widgets, in the order Awake adds them.
	/// </summary>
	private List<UISprite> assisTypes = new List<UISprite>();
	private List<UILabel> assisLevels = new List<UILabel>();

	// Use this for initialization
	void Awake () {
		assisTypes.Add( m_assistantAType );
		assisTypes.Add( m_assistantBType );
		assisLevels.Add( m_assistantALevel );
		assisLevels.Add( m_assistantBLevel );
	}
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	private void SetRoleInfo( string name, int lvl)
	{
		m_name.text = name;
		m_level.text = "Lv." + lvl;
	}

	public void Set( PlayerInfo pInfo )
	{
		SetRoleInfo(pInfo.roleName, pInfo.serializedPlayer.mLevel);

		int showCount=0;
		foreach (SerializedAssistant assis in pInfo.assistants)
        {
			// A type of 255 marks an empty entry and is skipped, so valid entries are packed left;
			// e.g. types {255, 3} put the type-3 icon in slot 0.
			if(assis.mType!=255) {
	            assisTypes[showCount].spriteName = Assistant.GetCarerrIcon ((ECreatureType)assis.mType);
	            assisLevels[showCount].text = "Lv." + assis.mLevel;
				m_assistants[showCount].SetActive(true);
				showCount++;
			}
        }

		// Hides every slot from showCount up to Global.MAX_ASSISTANT_NUM, so a reused row loses
		// icons left over from a player with more assistants.
		for (int i=showCount; i<Global.MAX_ASSISTANT_NUM; i++) 
		{
			m_assistants[i].SetActive(false);
		}
	}
}
