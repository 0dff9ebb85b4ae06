/// <summary>
/// Base for outgoing messages: GetBytes puts a header of the request id and the body length, both
/// shorts, before the subclass body.
/// </summary>
public abstract class Request 
{
	public short requestID;
	public short length;
	
	public abstract byte[] GetBody();
	
	public byte[] GetBytes()
	{
		byte[] body = GetBody();
		
		BytesBuffer buf = new BytesBuffer(4 + body.Length);

        buf.AddShort(requestID);
        buf.AddShort((short)body.Length);
        buf.AddBytes(body);

        return buf.GetBytes();
	}
}
