/*
 * Builds a UI grid of assistant entries once, on Start. The two fighting slots come first, then
 * every assistant in the repository. Each entry is cloned from mTemplate and given its
 * SerializedAssistant. The grid is then told to reposition its children.
 */
using UnityEngine;
using System.Collections.Generic;

public class AssistantGridManage : MonoBehaviour {
    private List<SerializedAssistant> AllAssistant = new List<SerializedAssistant>();
    private SerializedAssistant AllAssistantTemp;
    public GameObject mTemplate;
	// Use this for initialization

	void Start () {

        AllAssistantCombination();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    /// <summary>
    /// 将 使用和未使用的助手添加进 助手列表
    /// </summary>
    private void AllAssistantCombination()
    {
        // Clearing first means a repeat call starts the list again from the fighting slots.
        AllAssistant.Clear();
        AllAssistantTemp = GameWorld.GetInstance().GetAssistantFighting(0);
        // A slot is skipped if it is null, if its mType is 255, or if that assistant is already
        // listed, so one assistant in both slots appears once.
        if (AllAssistantTemp != null && AllAssistantTemp.mType != 255 && !AllAssistant.Contains(AllAssistantTemp))
        {
            AllAssistant.Add(AllAssistantTemp);
        }
         AllAssistantTemp = GameWorld.GetInstance().GetAssistantFighting(1);
         if (AllAssistantTemp != null && AllAssistantTemp.mType != 255 && !AllAssistant.Contains(AllAssistantTemp))
         {
             AllAssistant.Add(AllAssistantTemp);
         }

        // Repository entries are appended without the duplicate check used for the fighting slots.
        AllAssistant.AddRange(GameWorld.GetInstance().GetAssistantRepo());
        if (AllAssistant != null)
        {
            for (int i = 0; i < AllAssistant.Count; i++)
            {
                GameObject go = NGUITools.AddChild(this.gameObject, mTemplate);
                // Children are added in list order, so fighting assistants come first once the
                // grid repositions.
                go.GetComponent<AssistantItem>().mRole = AllAssistant[i];
                go.SetActive(true);
            }
        }

        this.gameObject.GetComponent<UIGrid>().repositionNow = true;
    }
}
