/*
 * Shows the details of one skill from the local player's skill tree and lets the player spend a
 * point on it. Show stores the manager and the clicked skill button, fills the labels, then makes
 * the panel visible. Later upgrade clicks use that same stored button and manager, so Show must
 * run before any upgrade.
 */
using UnityEngine;

public class SkillPopup : MonoBehaviour {

    public UILabel Title;
    public UILabel Num;
    public UISprite SkillIcon;
    public UILabel currentLevelDetail;
    public UILabel nextLevel;
    public UILabel nextLevelDetail;
    public UISprite sprite;
    public GameObject closeButton;
    public GameObject upgradeButton;

    SkillTreeManage skillTreeManage;
    UISkillButtonScript button;

	// Use this for initialization
	void Awake () {
        UIEventListener.Get(closeButton).onClick += OnClose;
        UIEventListener.Get(upgradeButton).onClick += OnUpgrade;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    void Start() {
    }

    void ShowSkillDetail() {
        SkillTree.ECharacterSkillType type = button.m_SkillType;
        SkillTree tree = LocalPlayer.GetInstance().GetSkillTree();
        Num.text = tree.GetPointDesc(type);
        Title.text = tree.GetTitle((int)type);
        // The icon type is the tree type offset by 2; for example, tree type 0 becomes ESkillType
        // value 2.
        ESkillType skilltype = (ESkillType)(2 + (int)type);
        SkillIcon.spriteName = Assistant.GetSkillIcon(skilltype);
        //当前等级
        bool show_now = tree.GetCurrentPoint((int)type)>0;
        currentLevelDetail.gameObject.SetActive(show_now);
        if (show_now) {
            currentLevelDetail.text = tree.GetDecription((int)type);
        }
        //下一级
        //如果技能没满
        bool notFull = !tree.IsFullPoint(type);
        // The next-level label, its detail text and the sprite are hidden together once the skill
        // has no points left to gain.
        nextLevelDetail.gameObject.SetActive(notFull);
        nextLevel.gameObject.SetActive(notFull);
        sprite.gameObject.SetActive(notFull);
        if (notFull) {
            nextLevelDetail.text = tree.GetNextLevelDecription((int)type);
        }
        //按钮状态
        upgradeButton.GetComponent<ButtonHighLight>().SetEnable(button.CanUpgrade());
    }

    public void Show(SkillTreeManage skillTreeManage,UISkillButtonScript button) {
        this.skillTreeManage = skillTreeManage;
        this.button = button;
        // Labels are filled before the panel is activated.
        ShowSkillDetail();
        this.gameObject.SetActive(true);
    }
    public void Hide() {
        this.gameObject.SetActive(false);
    }


    void OnClose(GameObject go) {
        this.Hide();
    }

    void OnUpgrade(GameObject go) {
        // If the point is not added, nothing changes; if it is, the manager is told and the popup
        // is redrawn to show the new level and upgrade state.
        if (button.AddPoint()) {
            skillTreeManage.AddPointIncreaseButton(button);
            button.WillAddPoint(true);
            ShowSkillDetail();
        }
    }
}
