/*
 * Provides per-character tables of animator state names through one eagerly built shared instance.
 * A caller picks a table by ECharacter and then indexes it by animation slot, so both tables keep
 * shared slots at matching positions.
 */
using System;

/// <summary>
/// 太丑陋了
/// Eeew.
/// </summary>
public class AnimNames
{
    private static AnimNames sInstance = new AnimNames();
    private string[][] allNames;
    public enum ECharacter
    {
        NormalPlayer,
        OnlinePlayer,
        Num
    }

    private AnimNames()
    {
        // Empty strings pad the online row so that Base.Dead sits at index 14 in both rows. The
        // normal row has 25 names and the online row has 15.
        allNames = new string[][]{   
                                new string[]{"Base.Idle", "Base.move", "Base.meleeAttack", "Base.Attack02", "Base.Attack03", 
                                "Base.Attack04","Base.Infect","Base.Fart","Base.Spray01","Base.Spray02",
                                "Base.Spray03", "Base.CrazyRush01", "Base.CrazyRush02", "Base.CrazyRush03", "Base.Dead",
                                "Base.BeHit", "Base.Convert", "Base.Floating", "Base.GetDown", 
                                "Base.Lying","Base.GetUp","Base.Stun", "Base.AttackInspire", "Base.AttackAllAttack","Base.AttackBerserker"} 
                               , 
                                new string[]{"Base.Idle", "Base.move", "Base.meleeAttack", "Base.Stun", "Base.CrazyRush", 
                                "Base.PreShot", "Base.Shoting", "Base.PostShot", "Base.Spray", string.Empty,
                                string.Empty, string.Empty, string.Empty, string.Empty, "Base.Dead"}
			                    };
    }
    public string[] GetNames(AnimNames.ECharacter eCh)
    {
        // Num casts to 2, which is past the last row, so passing it throws
        // IndexOutOfRangeException.
        return allNames[((int)eCh)];
    }

    public static AnimNames sGetInstance()
    {
        return sInstance;
    }
}
