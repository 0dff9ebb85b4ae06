/*
 * Carries no payload: ReadData reads nothing and ProcessLogic does nothing.
 */
using UnityEngine;

class ReStartGameResponse : Response
{
    public ReStartGameResponse()
    {
    }

    public override void ReadData(byte[] data)
    {
    }

    public override void ProcessLogic()
    {
    }
}
