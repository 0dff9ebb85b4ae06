using UnityEngine;

/// <summary>
/// Page router of the menu scene: HandleMessage hides the page shown so far and shows the one the
/// PageMessage names. On start it shows GameStateController.NextSwitchPage.
/// </summary>
public class PageSwitch : MonoBehaviour
{
    /// <summary>
    /// Objects the team and upgrade pages share; both copy them in their Init.
    /// </summary>
    [System.Serializable]
    public class ShareObjects
    {
        public GameObject AssistantQueueItem;
        public GameObject AssistantShow;
        public GridManage mGridManage;
        public GameObject SlotLabel;
    }

    static PageSwitch sInstance;

    public StartSwitchManage StartPage;
    public StorySwitchManager StoryPage;
    public SwitchMange SinglePlayerPage;
    public SwitchMange MultiPlayerPage;
    public TeamSwitchManage TeamPage;
    public UpgradeSwitchManage UpgradePage;
    public SkillSwitchManage SkillPage;
    public SwitchMange ShopPage;
    public SwitchMange SettlePage;
    public SummonSwitchManage SummonPage;
    public UITransform TransformPage;

    public AssistantQueueSwitchManage AssistantQueue;
    public SwitchMange BackGround;
    public GameObject BuffButton;
    public TeamCompare TeamCompare;
    public UIBuffManager UIBuffManager;
    public ShareObjects TeamUpgradeShare = new ShareObjects();

    SwitchMange mCurrentPage;

    public static PageSwitch GetInstance()
    {
        return sInstance;
    }

    void Awake()
    {
        sInstance = this;
        TeamPage.Init();
        UpgradePage.Init();
    }

    void Start()
    {
        HandleMessage(GameStateController.sGetInstance().NextSwitchPage, null);
    }

    public void HandleMessage(PageMessage message, object sender)
    {
        switch (message)
        {
            case PageMessage.PageStart:
                SetPlay(NetworkType.Single, SubMode.Story);
                Switch(StartPage);
                break;
            case PageMessage.GameCenter:
                StartPage.GameCenter();
                break;
            case PageMessage.PageMulti_SinglePlayerMode:
                // The story is told before the single-player page until the first level is won;
                // the story page itself sends this message when it ends.
                SetPlay(NetworkType.Single, SubMode.Story);
                bool story = StoryPage != null && sender != (object)StoryPage.gameObject && !GameLevel.GetInstance().LevelSet[1];
                Switch(story ? (SwitchMange)StoryPage : SinglePlayerPage);
                break;
            case PageMessage.PageMulti:
            case PageMessage.PageMulti_MultiPlayerMode:
                // Online from here: NetworkSwitch and the room list log in only under this type.
                SetPlay(NetworkType.MultiPlayer_Internet, SubMode.Multiplayer);
                Switch(MultiPlayerPage);
                break;
            case PageMessage.PageTeam:
                Switch(TeamPage);
                break;
            case PageMessage.PageEquip:
            case PageMessage.PageUpgrade:
            case PageMessage.PageUpgrade_New:
                Switch(UpgradePage);
                break;
            case PageMessage.PageUpgrade_NewFromTeam:
                // Keeps the companion highlighted on the team page.
                HideCurrent();
                mCurrentPage = UpgradePage;
                UpgradePage.ShowFromTeam();
                break;
            case PageMessage.PageSkill:
                Switch(SkillPage);
                break;
            case PageMessage.PageShop:
                InitShopRows();
                Switch(ShopPage);
                break;
            case PageMessage.PageSettle:
                Switch(SettlePage);
                break;
            case PageMessage.PageSummon:
                Switch(SummonPage);
                break;
            case PageMessage.PageTransform:
                Switch(TransformPage);
                break;
        }
    }

    /// <summary>
    /// The shop page's rows, in the scene's order, take the goods of CreatureParameter's tables:
    /// medicines, hats, buff drugs and the accessories of the equipment table.
    /// </summary>
    void InitShopRows()
    {
        CreatureParameter goods = CreatureParameter.GetInstance();
        MedicinalItemManage[] medicines = ShopPage.GetComponentsInChildren<MedicinalItemManage>(true);
        for (int i = 0; i < medicines.Length; i++)
        {
            medicines[i].Init(goods.MedicinalSet[i]);
        }
        HatItemManage[] hats = ShopPage.GetComponentsInChildren<HatItemManage>(true);
        for (int i = 0; i < hats.Length; i++)
        {
            hats[i].Init(goods.HatSet[i]);
        }
        BuffDrugItemManage[] buffs = ShopPage.GetComponentsInChildren<BuffDrugItemManage>(true);
        for (int i = 0; i < buffs.Length; i++)
        {
            buffs[i].Init(goods.BuffDrugSet[i]);
        }
        AccessoriesItemManage[] accessories = ShopPage.GetComponentsInChildren<AccessoriesItemManage>(true);
        EqProperty[] accessorySet = System.Array.FindAll(goods.EquipmentSet, item => GameWorld.IsAccessory(item.type));
        for (int i = 0; i < accessories.Length; i++)
        {
            accessories[i].Init(accessorySet[i]);
        }
    }

    void SetPlay(NetworkType network, SubMode subMode)
    {
        GameMode mode = GameApp.GetInstance().GetGameMode();
        mode.TypeOfNetwork = network;
        mode.SubModePlay = subMode;
    }

    void Switch(SwitchMange page)
    {
        HideCurrent();
        mCurrentPage = page;
        page.Show();
    }

    void HideCurrent()
    {
        if (mCurrentPage != null)
        {
            mCurrentPage.Hide();
        }
    }
}
