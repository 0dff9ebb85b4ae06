/*
 * Builds a 16-bit numeric code from several NGUI input fields by joining each field's trimmed
 * label text in array order and parsing the result. Clean resets every label to "0", and OnSubmit
 * clears a field whose text starts with a non-digit.
 */
using UnityEngine;

public class UIConfirmPassword : MonoBehaviour {
    
    public UISprite m_checkHint;
    public GameObject[] m_Inputs;

    void Awake()
    {
    }

    void Start() {
    }

    // Update is called once per frame
    void Update() {
    }

    public short GetPassword()
    {
        string text = string.Empty;

        foreach (GameObject input in m_Inputs)
        {
            UIInput uiInput = input.GetComponent<UIInput>();
            if (uiInput.text .Length > 0)
            {
                char value = uiInput.text[0];
                if (!System.Char.IsNumber(value))
                {
                    uiInput.text = string.Empty;
                }
            }
            text+=uiInput.label.text.Trim();
        }

        // For example, labels "1", "2", "0" and "5" give "1205", which returns 1205. An empty join
        // or a value above 32767 makes Convert.ToInt16 throw.
        return System.Convert.ToInt16(text);
    }

    public void Clean()
    {
        foreach (GameObject input in m_Inputs)
        {
            UIInput uiInput = input.GetComponent<UIInput>();
            uiInput.label.text = "0";
        }
    }

    public void OnSubmit()
    {
        if (UIInput.current.text .Length > 0)
        {
            char value = UIInput.current.text[0];
            if (!System.Char.IsNumber(value))
            {
                UIInput.current.text = string.Empty;
            }
        }
    }
}
