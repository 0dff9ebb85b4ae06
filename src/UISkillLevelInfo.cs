using UnityEngine;

public class UISkillLevelInfo : MonoBehaviour {
	// Use this for initialization
	public GameObject[] skillLevelStar;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Shows the first level stars and hides the rest; level must be 0..skillLevelStar.Length or
	/// the first loop goes out of range.
	/// </summary>
	public void SetLevel(int level)
	{
		for(int i=0; i<level; i++){
			skillLevelStar[i].SetActive(true);
		}
		
		for(int i=level; i<skillLevelStar.Length; i++){
			skillLevelStar[i].SetActive(false);
		}
	}
}
