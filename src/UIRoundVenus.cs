using UnityEngine;

public class UIRoundVenus : MonoBehaviour {

	public UILabel name;
	public UILabel venus;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public void Set(string name, int venus)
	{
		this.name.text = name;
		// Joining to an empty string turns the number into text.
		this.venus.text = string.Empty + venus;		
	}
	
	public void Hide()
	{
		NGUITools.SetActive(gameObject, false);
	}
	
	public void Show()
	{
		NGUITools.SetActive(gameObject, true);
	}
}
