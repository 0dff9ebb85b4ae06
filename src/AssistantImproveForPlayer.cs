using UnityEngine;

/// <summary>
/// Bonus labels, which AssistantRoleManage fills as "(+n)".
/// </summary>
public class AssistantImproveForPlayer : MonoBehaviour {
	public UILabel Hp;
	public UILabel Atk;
	public UILabel Def;

	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
	}
}
