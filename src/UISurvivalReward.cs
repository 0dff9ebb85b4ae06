/*
 * Writes one reward's coin, ore and mithril amounts into labels. When a detail label is assigned,
 * it also writes a localized ARENA_SPWAVE line formatted with the wave number.
 */
using UnityEngine;

public class UISurvivalReward : MonoBehaviour
{
    public UILabel coinNumber;
    public UILabel oreNumber;
    public UILabel mithrilNumber;
    public UILabel detail;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void Set( int coin, int ore, int mithril, int waveNumber )
    {
        this.coinNumber.text = string.Empty + coin;
        this.oreNumber.text = string.Empty + ore;

        // The mithril and detail labels are optional; the coin and ore labels must be assigned.
        if ( null != ( this.mithrilNumber ) )
        {
            this.mithrilNumber.text = string.Empty + mithril;
        }

        if ( null != this.detail )
        {
            this.detail.text = LocalizationManager.GetInstance().GetString("ARENA_SPWAVE", waveNumber );
        }
    }
}
