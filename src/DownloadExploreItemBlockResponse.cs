/*
 * Parses a block-download response by reading one byte from the payload into the block ID;
 * ProcessLogic takes no action on it.
 */
using System.Collections.Generic;
using UnityEngine;

class DownloadExploreItemBlockResponse : Response
{
    byte mBlockID;
    List<byte> mItemIDinBlock = new List<byte>();

    public DownloadExploreItemBlockResponse() { }

    public override void ReadData( byte[] data )
    {
        BytesBuffer bb = new BytesBuffer(data);
        mBlockID = bb.ReadByte();
    }
    public override void ProcessLogic()
    {
    }
    
}
