using UnityEngine;

public class UIPing : MonoBehaviour
{
	UILabel label;
	Timer timer;
	
	// Use this for initialization
	void Awake()
	{
		label = GetComponent<UILabel>();
		// Ticks every tenth of a second; the label starts empty.
		timer = new Timer(0.1f);
		label.text = string.Empty;
	}
		
	// Use this for initialization
	void Start()
	{
		
	}
	
}
