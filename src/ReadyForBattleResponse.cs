/*
 * Drives the battle start sequence from a leading status byte. Status 0 initializes, resyncs and
 * starts TimeManager's timer and shows a waiting message. Status 1 compares a remote player's HP
 * with replayed values, status 2 starts the pre-battle timer, and status 3 ends it and begins the
 * fight. Only status 1 carries further data.
 */
using System.Threading;
using UnityEngine;

class ReadyForBattleResponse : Response
{

    private const byte Server_Feedback = 0;
    private const byte ForTest = 1;
    private const byte Battle_Real_Start_Timer = 2;
    private const byte Battle_Real_Start = 3;
    protected byte status;
    protected int playerID;
    protected int playerHp;
    private bool isMidWay;
    /// <summary>
    /// Sized for two assistant slots, matching the two reads in ReadData and the loop in
    /// ProcessLogic.
    /// </summary>
    protected int[] assistantHps = new int[2];
    public ReadyForBattleResponse()
    {

    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        status = buffer.ReadByte();
        // Any other status leaves playerID, the HP values and isMidWay at their previous values.
        if (status == ForTest)
        {
            playerID = buffer.ReadInt();
            playerHp = buffer.ReadInt();

            assistantHps[0] = buffer.ReadInt();
            assistantHps[1] = buffer.ReadInt();
            // Only a byte equal to 1 counts as true; 0 and any other value give false.
            isMidWay = buffer.ReadByte() == 1 ? true : false;
        }
    }
    public override void ProcessLogic()
    {
        
        // Status values above 3 match no branch and are ignored.
        if (status == Server_Feedback)  //服务器正确收到准备好信号，因此客户端要准备虚拟时间循环。
        {
            TimeManager.GetInstance().InitNetworkTimer();
            TimeManager.GetInstance().ResyncClock();
            TimeManager.GetInstance().SynStart();
            if (UIMultiplayerPanel.sInstance != null)
            {
                UIMultiplayerPanel.sInstance.mpInGameMessage.ShowWaiting();
            }

        }
        else if (status == ForTest)  //For Test
        {
           
            RemotePlayer remotePlayer =  GameWorld.GetInstance().GetRemotePlayerByUserID(playerID);
            if (remotePlayer != null)
            {
                // The payload HP is compared with MaxHp, not Hp, and a mismatch only logs a
                // warning.
                if (remotePlayer.MaxHp != playerHp)
                {
                    Debug.LogWarning("Inconsistent Player Hp! Replay is " + remotePlayer.MaxHp + " , Remote is " + playerHp);
                }

                for (int i = 0; i < 2; ++i)
                {
                    Assistant assistant = remotePlayer.GetAssistant(i);
                    // An empty assistant slot counts as 0, so a payload of 0 for that slot is
                    // consistent.
                    int replayAssistHp = assistant != null ? assistant.MaxHp : 0;
                    if (replayAssistHp != assistantHps[i])
                    {
                        Debug.LogWarning("Inconsistent Assistant Hp for : " 
                            + i + " Replay is " + replayAssistHp + " , Remote is " + assistantHps[i]);
                    }
                }
                // A player joining mid-way in FFA is made invincible and registered with the world
                // as a new battle participant.
                if (isMidWay && GameApp.GetInstance().GetGameMode().ModePlay == Mode.FreeForAll)
                {
                    remotePlayer.BecomeInvin(true);
                    GameWorld.GetInstance().NewPlayerInBattle(remotePlayer);
                }
            } else
            {
                Debug.LogWarning("no such remote player!");
            }
        }
        else if (status == Battle_Real_Start_Timer)  //两个客户端都收到start信号时开启开始前的计时器。
        {
            Debug.Log("Start Battle Timer!");

            if (UIMultiplayerPanel.sInstance != null)
            {
                UIMultiplayerPanel.sInstance.mpInGameMessage.StartGameTimer(5);
            }

        }
        else if (status == Battle_Real_Start)
        {
            Debug.Log("Really Start Battle!");
            if (UIMultiplayerPanel.sInstance != null)
            {
                UIMultiplayerPanel.sInstance.mpInGameMessage.EndGameTimer();
            }
            // FightWithOthers runs even when the multiplayer panel is absent; only the UI call is
            // guarded.
            GameWorld.GetInstance().FightWithOthers();
        }

    }

}
