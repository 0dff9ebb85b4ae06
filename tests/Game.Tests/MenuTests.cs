using UnityEngine;
using Xunit;

public class MenuTests
{
    static T Page<T>(string name) where T : SwitchMange
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    static PageSwitch NewPageSwitch()
    {
        Engine.Reset();
        GameApp.GetInstance().Init();
        GameObject go = new GameObject("PageSwitch");
        go.SetActive(false);
        PageSwitch pages = go.AddComponent<PageSwitch>();
        pages.TeamPage = Page<TeamSwitchManage>("Team");
        pages.UpgradePage = Page<UpgradeSwitchManage>("Upgrade");
        pages.ShopPage = Page<SwitchMange>("Shop");
        pages.SettlePage = Page<SwitchMange>("Settle");
        pages.SinglePlayerPage = Page<SwitchMange>("Single");
        go.SetActive(true);
        return pages;
    }

    [Fact]
    public void SwitchingPagesShowsTheNewPageAndHidesTheOldOne()
    {
        PageSwitch pages = NewPageSwitch();
        pages.HandleMessage(PageMessage.PageShop, null);
        Assert.True(pages.ShopPage.gameObject.activeSelf);

        pages.HandleMessage(PageMessage.PageSettle, null);
        Assert.False(pages.ShopPage.gameObject.activeSelf);
        Assert.True(pages.SettlePage.gameObject.activeSelf);
    }

    [Fact]
    public void NewPlayerSeesTheStoryBeforeTheLevelsAndTheStoryLeadsToThem()
    {
        PageSwitch pages = NewPageSwitch();
        pages.StoryPage = Page<StorySwitchManager>("Story");
        pages.StoryPage.mLabel = pages.StoryPage.gameObject.AddComponent<UILabel>();
        StorySegment segment = new StorySegment();
        segment.mSprite = new GameObject("Picture").AddComponent<UISprite>();
        segment.mLocIds = new string[] { "STORY_1" };
        pages.StoryPage.mSegments = new StorySegment[] { segment };
        GameLevel.GetInstance().LevelSet[1] = false;

        pages.HandleMessage(PageMessage.PageMulti_SinglePlayerMode, null);
        Assert.True(pages.StoryPage.gameObject.activeSelf);

        pages.HandleMessage(PageMessage.PageMulti_SinglePlayerMode, pages.StoryPage.gameObject);
        Assert.False(pages.StoryPage.gameObject.activeSelf);
        Assert.True(pages.SinglePlayerPage.gameObject.activeSelf);
    }

    [Fact]
    public void GridOrdersCardsBySortIdThenIndex()
    {
        Engine.Reset();
        GameObject grid = new GameObject("Grid");
        grid.SetActive(false);
        GridManage manage = grid.AddComponent<GridManage>();
        GameObject[] cards = new GameObject[3];
        AssistantSortID[] ids = { AssistantSortID.EmptySlot, AssistantSortID.SpareAssistant, AssistantSortID.SpareAssistant };
        int[] index = { 0, 5, 2 };
        for (int i = 0; i < cards.Length; i++)
        {
            cards[i] = new GameObject("Card" + i);
            cards[i].transform.parent = grid.transform;
            UIAssistantSortID.SetSortID(cards[i], ids[i], index[i]);
        }

        manage.reposition();

        Assert.Equal(0f, cards[2].transform.localPosition.x);
        Assert.Equal(manage.cellWidth, cards[1].transform.localPosition.x);
        Assert.Equal(2 * manage.cellWidth, cards[0].transform.localPosition.x);
    }

    [Fact]
    public void WarningYesButtonRunsTheConfirmActionAndClosesThePopup()
    {
        Engine.Reset();
        GameObject go = new GameObject("PopWarning");
        go.SetActive(false);
        PopWarningManage warning = go.AddComponent<PopWarningManage>();
        warning.Parent = new GameObject("MessageBox");
        warning.Describe = go.AddComponent<UILabel>();
        warning.YESButton = new GameObject("Yes");
        warning.NOButton = new GameObject("No");
        warning.ConfirmButton = new GameObject("Confirm");
        go.SetActive(true);
        bool confirmed = false;

        warning.ShowWarningTip("MESSAGE_RESTART", () => confirmed = true);
        warning.YESButton.SendMessage("OnClick");

        Assert.True(confirmed);
        Assert.False(go.activeSelf);
    }
}
