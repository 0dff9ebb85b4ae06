/*
 * Drives a modal warning popup with two button layouts: a YES/NO question and a single Confirm
 * tip. Each Show variant activates Parent and this object, fills the text, switches the buttons
 * and calls UpdateSize. Most variants localize the text through LocalizationManager, while
 * ShowLocalizedTip shows its text as given. The YES answer runs mDelegate and the NO answer runs
 * mDelegate_NO, and both handlers clear both fields after an answer. OnConfirm only hides the
 * popup and leaves the callbacks untouched.
 */
using UnityEngine;

public class PopWarningManage : UIPopupBehaviour
{
    /// <summary>
    /// Signature shared by the YES and NO callbacks: no arguments and no result.
    /// </summary>
    public delegate void Delegate();

    #region member
    public UILabel Title;
    public UILabel Describe;
    //PopWarning的背景
    public GameObject BackGround;
    //委托
    public PopWarningManage.Delegate mDelegate;
    /// <summary>
    /// Outer container; every Show variant activates it and Hide and OnConfirm deactivate it along
    /// with this object.
    /// </summary>
    public GameObject Parent;

    /// <summary>
    /// No method in this class assigns it, so callers set it directly; OnNo invokes it, and OnYes
    /// clears it without running it.
    /// </summary>
    public PopWarningManage.Delegate mDelegate_NO;
    #endregion

    #region API
    
    /// <summary>
    /// Question mode without a callback: the title is shown as passed and only describe is
    /// localized; mDelegate keeps whatever value it had before.
    /// </summary>
    public void Show(string title, string describe)
    {
        Parent.SetActive(true);

        Title.text = title;
        Describe.text = LocalizationManager.GetInstance().GetString(describe);
        gameObject.SetActive(true);
        NOButton.SetActive(true);
        YESButton.SetActive(true);
        ConfirmButton.SetActive(false);
        UpdateSize();
    }

    public void ShowAndPrice(string title, string describe,string Price)
    {
        Parent.SetActive(true);
        Title.text = title;
        // Only the literal "{0}" is replaced, after localization; for example, a localized text
        // "Cost {0} gems" with Price "50" becomes "Cost 50 gems".
        Describe.text = LocalizationManager.GetInstance().GetString(describe).Replace("{0}",Price);
        gameObject.SetActive(true);
        NOButton.SetActive(true);
        YESButton.SetActive(true);
        ConfirmButton.SetActive(false);
        UpdateSize();
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        Parent.SetActive(false);
    }

    public void Show(string title, string describe, string price, PopWarningManage.Delegate confirm_delegate)
    {
        Parent.SetActive(true);
        // The callback is stored after ShowAndPrice runs, and the title is not localized on this
        // path.
        ShowAndPrice(title, describe,price);
        mDelegate = confirm_delegate;
        UpdateSize();
    }

    // 显示
    public void Show(string title, string describe, PopWarningManage.Delegate confirm_delegate)
    {
        // Unlike the two-argument Show, this variant localizes both the title and the description.
        Parent.SetActive(true);
        gameObject.SetActive(true);

        Title.text = LocalizationManager.GetInstance().GetString(title);
        Describe.text = LocalizationManager.GetInstance().GetString(describe);

        //set delegate
        mDelegate = confirm_delegate;
        NOButton.SetActive(true);
        YESButton.SetActive(true);
        ConfirmButton.SetActive(false);
        UpdateSize();
    }


    // 显示警告提示框
    public void ShowTip(string str)
    {
        // Confirm-only mode; Title is not written, so it keeps the text left by the previous
        // popup.
        Parent.SetActive(true);
        gameObject.SetActive(true);
        NOButton.SetActive(false);
        YESButton.SetActive(false);
        ConfirmButton.SetActive(true);
        Describe.text = LocalizationManager.GetInstance().GetString(str);
        UpdateSize();
    }

    
    /// <summary>
    /// 处理服务器返回信息
    /// </summary>
    /// <param name="str">提示框信息.</param>
    public void ShowLocalizedTip(string str)
    {
        Parent.SetActive(true);
        gameObject.SetActive(true);
        NOButton.SetActive(false);
        YESButton.SetActive(false);
        ConfirmButton.SetActive(true);
        // The text is assigned verbatim, so the caller must pass text that is already localized,
        // such as a server message.
        Describe.text = str;
        UpdateSize();
    }

    public void ShowWarningTip(string str, PopWarningManage.Delegate Delegate)
    {
        Parent.SetActive(true);
        gameObject.SetActive(true);

        NOButton.SetActive(true);
        YESButton.SetActive(true);
        ConfirmButton.SetActive(false);

        // Title is not written here either; only the localized description and the YES callback
        // change.
        Describe.text = LocalizationManager.GetInstance().GetString(str);
        //set delegate
        mDelegate = Delegate;
        UpdateSize();
    }
    #endregion

    #region OVERRIDE
    //点击确定关闭PopWarning窗口
    public override void OnConfirm(GameObject go)
    {
        // Closing by Confirm neither runs nor clears mDelegate or mDelegate_NO.
        gameObject.SetActive(false);
        Parent.SetActive(false);
    }

    public override void OnYes(GameObject go)
    {

        // The popup is hidden before the callback runs, so a popup opened from inside the callback
        // stays visible.
        Hide();
        PopWarningManage.Delegate yesDelegate = mDelegate;
        // Both callbacks are cleared after either answer, so a stale handler never fires on the
        // next popup; a callback set during the confirm callback is kept.
        mDelegate = null;
        mDelegate_NO = null;
        if (yesDelegate != null)
        {
            yesDelegate();
        }
    }

    public override void OnNo(GameObject go)
    {
        // Unlike OnYes, the NO callback runs before the fields are cleared, so any callback it
        // sets is wiped by the two lines after it.
        Hide();
        if (mDelegate_NO != null)
        {
            mDelegate_NO();
        }
        mDelegate_NO = null;
        mDelegate = null;

    }
    #endregion
}
