using UnityEngine;
public class UIUUID : MonoBehaviour
{
    public UIUUID()
    {

    }
    // Use this for initialization
    void Start()
    {
        // Needs a UILabel on this object. The ID is written once, at Start.
        UILabel label = GetComponent<UILabel>();
        label.text = "游戏ID: " + GameApp.GetInstance().UUID;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
