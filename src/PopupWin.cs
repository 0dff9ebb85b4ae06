/*
 * Shows the win screen in two steps. WinSpriteShow displays the win sprite and schedules ShowWin
 * after a delay. ShowWin pauses game logic, activates this popup, hides the sprite and shows the
 * results through the ResultManage that Awake fetches.
 */
using UnityEngine;

public class PopupWin : MonoBehaviour
{
    public GameObject WinSprite;
    public GameObject resultManage;
    private ResultManage resultManager;

    void Awake()
    {
        resultManager = resultManage.GetComponent<ResultManage>();
    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowWin()
    {
        GameLogic.isPause = true;
        this.gameObject.SetActive(true);
        WinSprite.SetActive(false);
        resultManager.Show();
    }

    public void WinSpriteShow(float time=5.0f)
    {
        WinSprite.SetActive(true);
        // Invoke finds the method by name, so renaming ShowWin would stop this call without a
        // compile error.
        Invoke("ShowWin", time);
    }
}
