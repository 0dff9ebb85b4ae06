/// <summary>
/// Holds the owner in place: GetSpeedRatio gives 0 and assistants do not teleport while it lasts.
/// </summary>
public class HaltBuff : Buff
{
    public HaltBuff()
    {
        Type = EBuffType.Halt;
    }
}
