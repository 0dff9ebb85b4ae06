/*
 * Stores a death time and writes it to and reads it back from a binary stream.
 */
using System;
using System.IO;

public class ReviveTimeMange
{
    public DateTime deathTime;

    public void Read(BinaryReader br)
    {
        string timeStr = br.ReadString();
		// The round trip goes through the current culture's default DateTime text format, so
		// reading needs the same culture, and sub-second precision is lost.
		deathTime = DateTime.Parse(timeStr);
    }

    public void Write(BinaryWriter bw)
    {
        bw.Write(deathTime.ToString());
    }

    public void DeepCopy(ReviveTimeMange other)
    {
        deathTime = other.deathTime;
    }
}
