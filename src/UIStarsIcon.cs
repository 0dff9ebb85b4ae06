/*
 * Shows a star rating by toggling a fixed set of star objects: Show(n) turns on the first n stars
 * and turns off the rest, so Show(2) with five stars lights indices 0 and 1. A value of zero or
 * below hides the whole icon.
 */
using UnityEngine;

public class UIStarsIcon : MonoBehaviour {

    public GameObject [] stars;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
    
    public void Show(int starslv)
    {
        if (starslv > 0)
        {
            gameObject.SetActive(true);
            for (int i = 0; i < starslv; ++i)
            {
                stars[i].SetActive(true);
            }
            for (int i = starslv; i < stars.Length; ++i)
            {
                stars[i].SetActive(false);
            }
        }
        else
        {
            gameObject.SetActive(false);
        }
    }
}
