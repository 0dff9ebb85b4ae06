/// <summary>
/// Team setup before a battle; lives until the battle starts. When a soldier joins the team the
/// total bonus label is recalculated.
/// </summary>
public class UITeamSetupPage
{
    static UITeamSetupPage sInstance;

    public UITotalFightInfoLabel TotalFightInfoLabel;

    public static UITeamSetupPage sGetInstance()
    {
        if (sInstance == null)
        {
            sInstance = new UITeamSetupPage();
        }
        return sInstance;
    }

    public static void sRelease()
    {
        sInstance = null;
    }

    public void ClickReadyForJoin()
    {
        if (TotalFightInfoLabel != null)
        {
            TotalFightInfoLabel.CalculateTotalEffect();
        }
    }
}
