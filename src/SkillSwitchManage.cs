/*
 * A page switcher for the skill tree. Showing it also shows the shared background and refreshes
 * the tree, and hiding it hides the background.
 */
using UnityEngine;

public class SkillSwitchManage : SwitchMange
{
    public SkillTreeManage skillTreeManage;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public override void Show()
    {
        base.Show();
        PageSwitch.GetInstance().BackGround.Show();
        // skillTreeManage must be assigned before Show is called.
        skillTreeManage.Refresh();
    }

    public override void Hide()
    {
        base.Hide();
        PageSwitch.GetInstance().BackGround.Hide();
    }
}
