/*
 * Keeps three currency labels in step with the world Economic. Awake subscribes to its mithril,
 * coin and ore change events, and Start writes the current totals. OnDestroy removes the same
 * handlers, so the Economic keeps no reference to a destroyed manager.
 */
using UnityEngine;

public class WorldEconomicManage : MonoBehaviour
{
    public UILabel MithrilInSceneLabel;
    public UILabel CoinSceneLabel;
    public UILabel OreSceneLabel;
    private Economic mWorldEconomic;


    #region UnityApi
    void Awake()
    {
        mWorldEconomic = GameWorld.GetInstance().WorldEconomic;
        mWorldEconomic.onMithrilChange += OnMithrilChange;
        mWorldEconomic.onCoinChange += OnCoinChange;
        mWorldEconomic.onOreChange += OnOreChange;
    }

    // Use this for initialization
    void Start ()
    {
        MithrilInSceneLabel.text = string.Empty + mWorldEconomic.TotalMithril;
        CoinSceneLabel.text = string.Empty + mWorldEconomic.TotalCoin;
        // The ore label is optional; a null OreSceneLabel is skipped here and in OnOreChange.
        if (OreSceneLabel != null)
            OreSceneLabel.text = string.Empty + mWorldEconomic.TotalOre;
    }

    // Update is called once per frame
    void Update () {
	
	}
    void OnDestroy()
    {
        mWorldEconomic.onMithrilChange -= OnMithrilChange;
        mWorldEconomic.onCoinChange -= OnCoinChange;
        mWorldEconomic.onOreChange -= OnOreChange;
    }
    #endregion


    /// <summary>
    /// Each handler shows the value passed by the event, so a change to 120 displays "120".
    /// </summary>
    void OnMithrilChange(int num)
    {
        MithrilInSceneLabel.text = string.Empty + num;
    }
    void OnCoinChange(int num)
    {
        CoinSceneLabel.text = string.Empty + num;
    }
    void OnOreChange(int num)
    {
        if (OreSceneLabel != null)
            OreSceneLabel.text = string.Empty + num;
    }
}
