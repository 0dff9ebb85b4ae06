using UnityEngine;
using System;

// Single player and multi player
public class UIRandomTips : MonoBehaviour
{
	public GameObject m_tips;
	private string[] randomTipIds;
    
	// Use this for initialization
	void Awake()
	{
		TipsData allTipsData = m_tips.GetComponent<TipsData>();
		randomTipIds = allTipsData.m_allTips;
	}
    
	// Use this for initialization
	void Start()
	{
		// Range with ints leaves out the upper bound, so each index is valid; an empty tip list
		// makes it throw.
		string s = randomTipIds[UnityEngine.Random.Range(0, randomTipIds.Length)];
		gameObject.GetComponent<UILabel>().text = LocalizationManager.GetInstance().GetString(s);
	}
    
	// Update is called once per frame
	void Update()
	{
        
	}
}
