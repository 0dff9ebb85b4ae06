/*
 * Handles entry of an activation code. A click reads and trims the first input, rejects empty
 * codes and codes that are not exactly 10 characters, and otherwise shows a loading panel and asks
 * GameLauncher to request the reward. The result comes back through SetStatus, which stores the
 * code and detail text and hides the loading panel. Update shows the localized message on the next
 * frame and clears the inputs.
 */
using UnityEngine;

/// <summary>
/// 激活码UI.
/// </summary>
public class UIActiveCode : MonoBehaviour,UIMsgListener
{
    public static UIActiveCode sInstance = null;
    public GameObject m_SureBtn;
    public UIInput m_code1;
    public UIInput m_code2;

    private int m_errCode = -1;
    private string m_details = string.Empty;
    /// <summary>
    /// Indexed by the error code passed to SetStatus, so codes 0 to 6 each map to one message key;
    /// any other code is never shown.
    /// </summary>
    private string[] acMsgs = new[]{ "MSG_AC_RE_SUCC","MSG_AC_RE_INCORRECT_USER",
                                    "MSG_AC_RE_EXCEPTION","MSG_AC_RE_CODE_NOT_EXIST",
                                    "MSG_AC_RE_CODE_RETRIVED","MSG_AC_RE_TPYE_RETRIVED",
                                    "MSG_AC_RE_INCORRECT_TYPE"};
    
    void Awake()
    {
        var lis = UIEventListener.Get(m_SureBtn);
        lis.onClick += GetAcitveCodeReward;
        m_code2.gameObject.SetActive(false);
        sInstance = this;
    }

    private void CleanInput()
    {
        m_code1.text = string.Empty;
        m_code2.text = string.Empty;

        m_code1.label.text = string.Empty;
        m_code2.label.text = string.Empty;
    }

    void OnEnable()
    {
        CleanInput();
    }
    // Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	    // -1 marks no pending result, so the message appears once and is then cleared.
	    if (m_errCode >= 0 && m_errCode < acMsgs.Length)
	    {
	        var msg = LocalizationManager.GetInstance().GetString(acMsgs[m_errCode]) + m_details;
	        // The last argument is the code plus 10; for code 3 it is 13.
	        UIMsgBox.instance.ShowMessage(this, msg, (byte)2, (float)(m_errCode + 10));
	        m_errCode = -1;
	        m_details = string.Empty;
	        CleanInput();
	    }
	}

    void Destroy()
    {
        sInstance = null;
    }

    private void GetAcitveCodeReward(GameObject go)
    {
        


        // Only the first input is read; the second is hidden in Awake.
        var acCode = m_code1.text.Trim();

        if (acCode.Length > 0)
        {
            var acCodeStr = acCode;

            // Other lengths get the code-not-exist message locally, with no request sent.
            if (acCodeStr.Length == 10)
            {
                string msg = LocalizationManager.GetInstance().GetString("MSG_NET_TIME_OUT");
                UILoadingNet.m_instance.Show(msg, 60f, 12, this);

                GameLauncher.sInstance.StartGetActiveCodeReward(acCodeStr);

            }
            else
            {
                string msg =LocalizationManager.GetInstance().GetString("MSG_AC_RE_CODE_NOT_EXIST");
                UIMsgBox.instance.ShowMessage(this, msg, (byte)2, 1);
            }
        }
        else
        {
            string msg = LocalizationManager.GetInstance().GetString("MSG_AC_NOT_NULL");
            UIMsgBox.instance.ShowMessage(this, msg, (byte)2, 1);
        }
        
    }

    /// <summary>
    /// Hides the loading panel at once, while the message itself waits for Update.
    /// </summary>
    public void SetStatus(int errCode, string detail)
    {
        m_errCode = errCode;
        m_details = detail;

        UILoadingNet.m_instance.Hide();
    }

    #region UIMsgListener implementation
    public void OnButtonClick(UIMsg whichMsg, UIMsg.UIMsgButton buttonId)
    {
        UIMsgBox.instance.CloseMessage();

    }

    #endregion
}
