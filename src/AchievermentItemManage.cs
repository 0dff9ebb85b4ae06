/*
 * Holds one achievement row's labels, completion slider and completed/unfinished markers; Start
 * and Update do nothing.
 */
using UnityEngine;


public class AchievermentItemManage : MonoBehaviour
{
	public GameObject Complete;
	public GameObject Unfinished;
	public UILabel Describe;
	public UILabel Title;
	public UILabel Detail;
	public UILabel CompletionRate;
	public UISlider Slider;

	void Start ()
	{
	}
	void Update ()
	{
	}


}
