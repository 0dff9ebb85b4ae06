/*
 * Makes a set of buttons act as a radio group. Clicks reach OnClickThumb, which moves the active
 * "Hight" child from the last clicked button to the new one.
 */
using UnityEngine;

public class RadioButton : UIDelegateMenu
{
    public GameObject[] Buttons;
    GameObject HighLight;


    // Use this for initialization
    void Start()
    {
        for (int i = 0; i < Buttons.Length; i++ )
        {
            AddDelegate(Buttons[i]);
            if (Buttons[i].GetComponent<UIEventListener>() == null)
            {
                Buttons[i].AddComponent<UIEventListener>();
            }
        }
        // The first button starts highlighted. Buttons must be non-empty, and each button needs a
        // child named Hight.
        HighLight = Buttons[0].transform.FindChild("Hight").gameObject;
        HighLight.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void OnClickThumb(GameObject go)
    {
        HighLight.SetActive(false);
        GameObject Hight = go.transform.FindChild("Hight").gameObject;
        Hight.SetActive(true);
        HighLight = Hight;
    }
}
