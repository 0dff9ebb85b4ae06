/*
 * Full-screen NGUI overlay: Awake stretches the texture to the screen size, hooks its click, hides
 * the first child and places the close button; Show reveals that child, and a click opens a fixed
 * URL and hides it again.
 */
using UnityEngine;

public class UIifreyrGame : MonoBehaviour
{
    public GameObject m_texture;
    public GameObject m_closeButton;
    private GameObject m_Children;

    public UIifreyrGame()
    {

    }

    void Awake()
    {
        m_texture.transform.localScale = new Vector3(Screen.width, Screen.height, 1.0f);
        UIEventListener eventlistener = UIEventListener.Get(m_texture);
        eventlistener.onClick += OnClick;

        m_Children = gameObject.transform.GetChild(0).gameObject;
        NGUITools.SetActive(m_Children, false);

        // Places the button 60 units in from the right and top edges, measured from a centre
        // origin.
        m_closeButton.transform.localPosition = new Vector3(Screen.width * 0.5f - 60, Screen.height * 0.5f - 60, -30);
    }


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick(GameObject go)
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.ifreyrgames.starwarfarehd");
        NGUITools.SetActive(m_Children, false);
    }

    public void Show(string msg)
    {
        // While ZombieIAP.IsShowing or UIAds.IsShow() is true, Show leaves the overlay hidden.
        if (ZombieIAP.IsShowing || UIAds.IsShow())
        {
            return;
        }

        NGUITools.SetActive(m_Children, true);
    }
}
