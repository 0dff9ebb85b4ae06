/*
 * Shows the end-of-survival results and pays them out. Start fills the wave and pickup labels and
 * builds the reward list: first the wave-count reward, then the game world's first rewards. It
 * then shows the first page and calls PayMoney, which credits the summed rewards and resets the
 * scene counters. The left and right buttons page through the list two entries at a time. The next
 * button restores normal time and story mode before jumping back to the multi scene.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class UISurvivalResult : MonoBehaviour
{
    public UILabel waveCount;
    public UILabel pickCoin;
    public UILabel pickOre;

    public GameObject leftButton;
    public GameObject rightButton;

    public GameObject waveReward;
    public GameObject waveBonus;
    public GameObject waveBonus2;

    public GameObject nextButton;

    private List<FirstWaveReward> allRewards = new List<FirstWaveReward>();
    /// <summary>
    /// This is the list index of the reward shown on the left when paging. OnClickRight keeps it at
    /// most Count - 2, and page 0 shows the wave reward in the left slot.
    /// </summary>
    private int bonusIndex;

	private Vector3 position0;
	private Vector3 position1;

    void Awake()
    {
        UIEventListener go = UIEventListener.Get( this.leftButton );
        go.onClick += this.OnClickLeft;

        go = UIEventListener.Get( this.rightButton );
        go.onClick += this.OnClickRight;

        go = UIEventListener.Get( this.nextButton );
        go.onClick += this.OnNext;

		this.position0 = this.waveReward.transform.localPosition;
		this.position1 = this.waveBonus.transform.localPosition;
    }

    private void OnClickLeft( GameObject go )
    {
        if ( this.bonusIndex > 0 )
        {
            this.bonusIndex--;
            this.ShowBonus();
        }
    }

    private void OnClickRight( GameObject go )
    {
        // Advancing needs an entry beyond the pair bonusIndex and bonusIndex + 1. With 4 rewards
        // the index goes 0, 1, 2 and stops, so the last page shows entries 2 and 3.
        if ( this.bonusIndex + 2 < this.allRewards.Count )
        {
            this.bonusIndex++;
            this.ShowBonus();
        }
    }

    private void OnNext( GameObject go )
    {
        Time.timeScale = 1;
        GameApp.GetInstance().GetGameMode().SubModePlay = SubMode.Story; // reset mode
        HUDManager.GetInstance().JumpToMultiScene( true, PageMessage.PageStart ); 
    }

    private void PayMoney()
    {
        GlobalState global = GameApp.GetInstance().GetGlobalState();
        // The stored record changes only when this run's value, the same one the wave label shows,
        // is higher.
        if ( GameWorld.GetInstance().SurvivalWaveCount - 1 > global.SurivivalWaveCount )
        {
            global.SurivivalWaveCount = GameWorld.GetInstance().SurvivalWaveCount - 1;
        }

        int mithril = 0;
        float ore = 0;
        int coin = 0;

        // Sums every entry, wave reward and first rewards alike. Ore stays a float and is
        // truncated only when credited, so 2.7 ore adds 2.
        foreach ( FirstWaveReward reward in this.allRewards )
        {
            mithril += reward.Mithril;
            ore += reward.Ore;
            coin += reward.Coin;
        }

        Economic economic = GameWorld.GetInstance().WorldEconomic;
        // Each currency is credited only when its total is positive.
        if ( coin > 0 ) economic.AddCash( coin );
        if ( mithril > 0 ) economic.AddMithril( mithril );
        if ( ore > 0 ) economic.AddOre( (int)( ore ) );

        LocalPlayer.GetInstance().MithrilInScene = 0;
        LocalPlayer.GetInstance().oreInScene = 0;
        LocalPlayer.GetInstance().moneyInScene = 0;

        GameWorld.GetInstance().SurvivalWaveCount = 0;
    }

    // Use this for initialization
    void Start()
    {
        // Counts the waves played in this run to size the wave reward: a begin count of 3 and a
        // current count of 8 give 5.
        int currNumber = GameWorld.GetInstance().SurvivalWaveCount - GameWorld.GetInstance().SurvivalWaveBeginCount;
        this.waveCount.text = string.Empty + ( GameWorld.GetInstance().SurvivalWaveCount - 1 );
        this.pickCoin.text = string.Empty + LocalPlayer.GetInstance().moneyInScene;
        this.pickOre.text = string.Empty + LocalPlayer.GetInstance().oreInScene;

        // add wave reward
        FirstWaveReward wave = new FirstWaveReward();
        wave.Mithril = SurvivalParameter.sInstance.WaveCountMithrilReward( currNumber );
        wave.Coin = SurvivalParameter.sInstance.WaveCountCoinReward( currNumber );
        wave.Ore = SurvivalParameter.sInstance.WaveCountOreReward( currNumber );

        this.allRewards.Clear();
        this.allRewards.Add( wave );

        // These are appended after the wave reward, so index 0 is always the wave-count reward.
        List<FirstWaveReward> first = GameWorld.GetInstance().GetFirstRewards();
        if ( first.Count > 0 )
        {
            this.allRewards.AddRange( first );
        }

        this.bonusIndex = 0;
        this.ShowBonus();

        // Called last because it zeroes the pickup counters and wave count that the labels above
        // read.
        PayMoney();
    }

    // Update is called once per frame
    void Update()
    {
    }

    private void SetReward( int index, GameObject go )
    {
        FirstWaveReward reward = this.allRewards[index];
        UISurvivalReward ui = go.GetComponent<UISurvivalReward>();
        ui.Set( reward.Coin, (int)reward.Ore, reward.Mithril, reward.WaveNumber );
    }

    private void ShowBonus()
    {
        // On the first page the wave reward sits on the left and entry 1, if any, on the right.
        // The left button is hidden, and the right button appears only with three or more entries.
        if ( this.bonusIndex == 0 )
        {
            this.SetReward( 0, waveReward );
            this.waveReward.SetActive( true );

            this.leftButton.SetActive( false );
            this.waveBonus2.SetActive( false );

            if ( this.allRewards.Count > 1 )
            {
                this.SetReward( 1, waveBonus );
                this.waveBonus.SetActive( true );
            }
            else
            {
                this.waveBonus.SetActive( false );
            }

            bool showRight = this.allRewards.Count > 2;
            this.rightButton.SetActive( showRight );

        }
		else
		{
			// On later pages, waveBonus2 shows entry bonusIndex and waveBonus shows bonusIndex +
			// 1. That second entry exists because bonusIndex never exceeds Count - 2.
			this.leftButton.SetActive( true );

			this.waveReward.SetActive( false );

			this.SetReward( this.bonusIndex, waveBonus2 );
			this.waveBonus2.SetActive( true );

			this.SetReward( this.bonusIndex + 1, waveBonus );
			this.waveBonus.SetActive( true );

			bool showRight = this.allRewards.Count > this.bonusIndex + 2;
			this.rightButton.SetActive( showRight );
		}
    }
}
