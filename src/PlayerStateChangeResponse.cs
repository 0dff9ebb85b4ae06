/*
 * Maps player states to byte IDs for network sync and replays remote states from them.
 * PlayerStateTable uses a fixed, ordered array whose index is the ID and converts both ways.
 * PlayerStateChangeResponse decodes a player ID, state ID and time, then has that remote player
 * replay the decoded state while it is in a playing state.
 */
using UnityEngine;

public class PlayerStateTable
{
    /// <summary>
    /// Each entry's position is its wire ID, so MOVE_STATE is 0 and PLAYER_IDLE is 9. Inserting or
    /// reordering entries shifts every later ID and changes what received IDs decode to.
    /// </summary>
    private static PlayerState[] PlayerStates = {
        Player.MOVE_STATE,
        Player.MELEE_ATTACK_STATE_INSPIRE,
        Player.MELEE_ATTACK_STATE_AllATTACK,
        Player.MELEE_ATTACK_STATE_BERSERKER,
		Player.MELEE_ATTACK_STATE_04,
		Player.MELEE_ATTACK_STATE_03,
		Player.MELEE_ATTACK_STATE_02,
		Player.MELEE_ATTACK_STATE,
		Player.PRE_MELEE_ATTACK_STATE_04,
		Player.PLAYER_IDLE,
		Player.BE_HIT_STATE,
		Player.STUN_STATE,
		Player.FLOATING_STATE,
		Player.GET_UP_STATE,
		Player.GET_DOWN_STATE,
		Player.LYING_STATE,
		Player.AUTO_MOVE_STATE,
		Player.MOVE_FORWARD_STATE,
		Player.DEAD_STATE,
		Player.PLAYER_INFECT_STATE,
		Player.PLAYER_FART_STATE,
		Player.PLAYER_INFECT_WITHOUT_CAPTURE,
		Player.PLAYER_SPRAY_STATE01,
		Player.PLAYER_SPRAY_STATE02,
		Player.PLAYER_SPRAY_STATE03,
        Player.PLAYER_CRAZY_RUSH_STATE01,
        Player.PLAYER_CRAZY_RUSH_STATE02,
        Player.PLAYER_CRAZY_RUSH_STATE03,
        Player.PLAYER_FROZEN_STATE,

        // shoot
        Player.ONLINE_SHOOTING_STATE,
        Player.ONLINE_PRE_SHOT_STATE,
        Player.ONLINE_POST_SHOT_STATE,
        Player.ONLINE_POISON_GAS_STATE,
        Player.ONLINE_CRAZY_RUSH,
    };

    // state -> byte
    public static byte GetStateId(PlayerState state)
    {
        // A linear search returns the first matching index as a byte; the table's 34 entries fit
        // well within a byte.
        for (int i = 0; i < PlayerStateTable.PlayerStates.Length; i ++)
        {
            // use '==' operator
            if (state == PlayerStateTable.PlayerStates[i])
            {
                return (byte)i;
            }
        }

        Debug.LogError("Could not find " + state + " from the network sync state array!");
        // An unknown state logs an error and returns 255, which GetState rejects as out of range.
        return byte.MaxValue;
    }

    // byte -> state
    public static PlayerState GetState(byte stateId)
    {
        // Valid IDs run from 0 to Length-1. For example, 9 returns PLAYER_IDLE, while 34 or above
        // logs an error and returns null.
        if (stateId < PlayerStateTable.PlayerStates.Length)
        {
            return PlayerStateTable.PlayerStates[stateId];
        }
        else
        {
            Debug.LogError("Index state with " + stateId + " out of PlayerStates size!");
        }
        return null;
    }
}

/// <summary>
/// 玩家状态改变返回
/// </summary>
public class PlayerStateChangeResponse : Response
{
    // user ID
    protected int playerId;
    // begin state
    protected byte stateId;
    // begin run state time
    protected int time;

    public PlayerStateChangeResponse()
    {
        
    }

    public override void ReadData(byte[] data)
    {
        BytesBuffer buffer = new BytesBuffer(data);
        playerId = buffer.ReadInt();
        stateId = buffer.ReadByte();
        time = buffer.ReadInt();
    }

    public override void ProcessLogic()
    {
        RemotePlayer player = GameWorld.GetInstance().GetRemotePlayerByUserID(playerId);

        if (player != null)
        {
            // States for players not in a playing state are discarded, and a null decoded state is
            // skipped as well.
            if (!player.InPlayingState())
            {
                return;
            }
            PlayerState replayState = PlayerStateTable.GetState(this.stateId);
            if (replayState != null)
            {
                player.ReplayState(replayState);
            }
        }
    }

    /// <summary>
    /// [New] convert player state to byte content.
    /// </summary>
    /// <param name="state"> player state. </param>
    /// <returns> ID of the player state. </returns>
    public static byte GetPlayerStateId(PlayerState state)
    {
        // Delegates to PlayerStateTable.GetStateId, including its 255 result for unknown states.
        return PlayerStateTable.GetStateId(state);
    }
}
