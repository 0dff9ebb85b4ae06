/*
 * Logs network delay: the payload carries the network time at sending, and ProcessLogic logs the
 * difference from the current network time.
 */
using UnityEngine;

public class NeworkLatencyTestResponse : Response
{
    protected int sendTime = 0;
    protected int currentTime = 0;

    public NeworkLatencyTestResponse() { }

    public override void ReadData(byte[] data)
    {
        BytesBuffer bb = new BytesBuffer(data);
        sendTime = bb.ReadInt();
    }
    public override void ProcessLogic()
    {
        currentTime = TimeManager.GetInstance().NetworkTime;
        // For example, a sent time of 1000 and a current time of 1045 logs 45, in NetworkTime
        // units.
        int differ = currentTime - sendTime;
        Debug.Log("NeworkLatencyTest differ: " + differ);
    }
}
