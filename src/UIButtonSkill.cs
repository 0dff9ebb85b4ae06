/*
 * Defines the on-screen button kinds and a component that acts on its type. Awake hides the revive
 * and weapon buttons in multiplayer; Start caches the props gate, hides restart and swaps the
 * pause icon online. While input is blocked, clicks are ignored except for pause. Otherwise a
 * click starts a chain, uses an item, restarts, casts a skill, calls an assistant, revives or
 * pauses. Update keeps a cooldown fill sprite in step with the skill's cooldown.
 */
using UnityEngine;
public enum ESkillButtonType
{
	NONE = -1,
	/// <summary>
	/// SKILL, SKILL2 and SKILL3 are 0, 1 and 2, and are cast to int as flag-mode skill slots.
	/// </summary>
	SKILL = 0,
	SKILL2,
	SKILL3,
	USE_PROPS,
	/// <summary>
	/// Values from 100 up are non-skill actions; PAUSE is 101.
	/// </summary>
	RESTART  =100,
	PAUSE,
	REVIVE,
	SKILL_CHAIN,
	CHANGE_WEAPON,
}

public class UIButtonSkill : MonoBehaviour
{
	public ESkillButtonType ButtonType;
	public UISprite Icon;
	public UISprite FilledSprite;
	
	private UIButtonGate mButtonGate;	// 道具按钮管理类
	private bool mIsActive;
	
	void Awake()
	{
		if (ButtonType == ESkillButtonType.REVIVE || ButtonType == ESkillButtonType.CHANGE_WEAPON)
		{
			if (GameApp.GetInstance().GetGameMode().IsMultiPlayer()) {
				NGUITools.SetActive(gameObject, false);
			}
		}
	}

	// Use this for initialization
	void Start ()
	{
		mIsActive = false;
		
		if (ButtonType == ESkillButtonType.USE_PROPS)
		{
			mButtonGate = gameObject.GetComponent<UIButtonGate>();
		} else if (ButtonType == ESkillButtonType.RESTART)
		{
			gameObject.SetActive(false);
		}
		
		if (ButtonType == ESkillButtonType.PAUSE 
			&& GameApp.GetInstance().GetGameMode().IsMultiPlayerMode())
		{
			UIButton Btn = GetComponent<UIButton>();
			UISprite icon = Btn.tweenTarget.GetComponent<UISprite>();
			icon.spriteName = "btn_close_n";
		}
	}

	void OnClick()
	{
		if (LocalPlayer.GetInstance().InputController.Block 
			&& ButtonType != ESkillButtonType.PAUSE)
		{
			return;
		}
		
		if (ButtonType == ESkillButtonType.SKILL_CHAIN)
		{
			ChainManager.GetInstance().StartChain();
		} else if (ButtonType == ESkillButtonType.CHANGE_WEAPON)
		{
			// In catch-flag mode this button throws a bomb; otherwise it drinks a health bottle.
			if (GameApp.GetInstance().GetGameMode().IsCatchFlagMode())
			{
				LocalPlayer.GetInstance().UseBomb();
			}
			else
			{
				LocalPlayer.GetInstance().useHealthBottle();
			}
		} else if (ButtonType == ESkillButtonType.USE_PROPS)
		{
			// 不再使用道具栏
		} else if (ButtonType == ESkillButtonType.RESTART)
		{
			GameLogic.GetInstance().Restart();
			gameObject.SetActive(false);
		} else if (ButtonType == ESkillButtonType.SKILL2 || ButtonType == ESkillButtonType.SKILL3
			|| ButtonType == ESkillButtonType.SKILL)
		{
			LocalPlayer player = LocalPlayer.GetInstance();
			
			if (player.IsFlagMode())
			{
				// SKILL3, for example, maps to slot 2, and the flag skill fires only once that
				// slot's cooldown is done.
				int skillSlot = (int)ButtonType;
				
				if (player.IsAlreadyCD(skillSlot))
				{
					player.StartFlagSkill(skillSlot);
				}
			}
			else if (ButtonType == ESkillButtonType.SKILL)
			{
				// 连击技
				LocalPlayer.GetInstance().OnCastSkill();
			}
			else
			{
				// SKILL2 calls the first assistant and SKILL3 the second; a missing assistant is
				// ignored.
				int assistIndex = (ButtonType == ESkillButtonType.SKILL2 ? 0 : 1);
				
				Assistant assistant = LocalPlayer.GetInstance().GetAssistant(assistIndex);
				
				if (assistant != null)
				{
					assistant.OnHelpAttack2(true);
				}
			}
		} else if (ButtonType == ESkillButtonType.REVIVE)
		{
			LocalPlayer.GetInstance().useReviveBottle();
		} else if (ButtonType == ESkillButtonType.PAUSE)
		{
			// Single-player pause freezes time and audio. Online play is not frozen: once sync has
			// started it shows a quit prompt whose No answer just hides it.
			if (GameApp.GetInstance().GetGameMode().TypeOfNetwork == NetworkType.Single)
			{
				Time.timeScale = 0;
				AudioManager.GetInstance().OnPause(true);
			}
			else 
			{
				if (TimeManager.GetInstance().IsSyncStarted())
				{
					UIMessageBox.GetInstance().PopWarningManage.ShowWarningTip(
						"MSG_NET_QUIT", OnQuit);
					UIMessageBox.GetInstance().PopWarningManage.mDelegate_NO += OnlineContinue;
				}				
			}
		}
	}
	
	/// <summary>
	/// 联网下继续游戏
	/// </summary>
	void OnlineContinue()
	{
		UIMessageBox.GetInstance().PopWarningManage.Hide();
	}
	
	void OnQuit()
	{
		UIPauseMenu.GeneralOnQuit(PageMessage.PageStart);
	}

	// Update is called once per frame
	void Update ()
	{
		if (ButtonType == ESkillButtonType.SKILL2 
			|| ButtonType == ESkillButtonType.SKILL3
			|| ButtonType == ESkillButtonType.SKILL)
		{
			LocalPlayer playerUnit = LocalPlayer.GetInstance();
			
			if (playerUnit.IsFlagMode())
			{
				int skillSlot = (int)ButtonType;
				
				if (playerUnit.IsAlreadyCD(skillSlot))
				{
					if (FilledSprite.gameObject.activeSelf)
					{
						FilledSprite.gameObject.SetActive(false);
					}
				}
				else
				{
					if (!FilledSprite.gameObject.activeSelf)
					{
						FilledSprite.gameObject.SetActive(true);
					}
				
					// The fill is one minus the reported percent, so a percent of 0.3 leaves the
					// sprite 70% filled.
					FilledSprite.fillAmount = 1f - playerUnit.GetCDPercent(skillSlot);
				}
			}
			else if (ButtonType == ESkillButtonType.SKILL)
			{
				ICharacterSkill chainSkill = LocalPlayer.GetInstance().ChainSkill;
				
				// The overlay shows while a chain skill exists and IsCoolDown is false, filled to
				// one minus its cooldown amount; otherwise it is hidden.
				if (chainSkill != null && !chainSkill.IsCoolDown())
				{
					if (!FilledSprite.gameObject.activeSelf)
					{
						FilledSprite.gameObject.SetActive(true);
					}
				
					FilledSprite.fillAmount = 1f - chainSkill.GetCoolDownAmount();
				}
				else
				{
					if (FilledSprite.gameObject.activeSelf)
					{
						FilledSprite.gameObject.SetActive(false);
					}				
				}
			
			}

		}
	}
}
