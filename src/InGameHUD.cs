/*
 * Holds references to the in-game HUD's widgets so other code can reach them through a static
 * instance. Awake publishes that instance and the multiplayer panel's component, caches the buff
 * counter label and shows the move stick. OnDestroy clears the instance, so GetInstance returns
 * null before Awake runs and after the HUD is gone.
 */
using UnityEngine;

public class InGameHUD : MonoBehaviour
{
	public GameObject m_comboGameObject;
	public GameObject m_chainPercentObject;
    public GameObject m_CDProgressObject;
    public GameObject m_Medicine;

	public ComboManage mComboManage;
	public UILabel HpBottleNum;
	public UILabel reviveBottleNum;
    public UISprite HpBottleIcon;
    public static InGameHUD me;

    public UILabel BuffNumLabel { get; set; }

	public GameObject PlayerPortrait;
	public GameObject[] AssistantPortrait;

    public HudPopup PlayerDeadPopup;
    public PopupWin PlayerWinPopup;

    public GameObject HintsFolder;
    public GameObject Compass;
    public GameObject PlayerSkillButton;
	public GameObject[] AssistantSkillButton;
	public UISprite[] AssistantSkillSprite;
   
    public GameObject LockTarget;
    public GameObject AssitantLockTarget;

	public GameObject[]	ScreenText;


    public GameObject ConvertionPortion;

    // multiplayer
    public GameObject RedBloodBar;
    public GameObject BlueBloodBar;
    public GameObject RemotePlayerName;
    public GameObject PauseButton;
    public GameObject CriticalPlayer;
    public GameObject UsePassive;
    public UIRestartPopup RestartPopup;
    public GameObject BuffIcon;

    public GameObject MultiplayerPanel;

    public UISprite BombIcon;

    public GameObject SuggestPage;

    public GameObject MoveStick;

    public static InGameHUD GetInstance()
    {
        return me;
    }

    void Awake()
    {

        UIMultiplayerPanel.sInstance = MultiplayerPanel.GetComponent(typeof(UIMultiplayerPanel)) as UIMultiplayerPanel;

        me = this;
        // Takes the first UILabel under BuffIcon, inactive children included; BuffIcon needs at
        // least one such label or the [0] index throws.
        BuffNumLabel = BuffIcon.GetComponentsInChildren<UILabel>(true)[0];

        if (MoveStick != null)
        {
            MoveStick.SetActive(true);
        }
 
    }

    void Update()
    {

    }
    /// <summary>
    /// Has the shape of a tween finished callback and hides ConvertionPortion once its tween ends.
    /// </summary>
    public void ConvertionPortionDone(UITweener tweener)
    {
        ConvertionPortion.SetActive(false);
    }

    void OnDestroy()
    {
        me = null;
    }
}
