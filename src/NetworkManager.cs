using System;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

/// <summary>
/// TCP link to the game server. Frames are `short id, short body length, body` both ways. A reader
/// thread queues received frames; ProcessReceivedPackets (pumped by MainScript.Update) turns each
/// into the response its id names in EResponseID, then runs ReadData and ProcessLogic.
/// </summary>
public class NetworkManager
{
	protected TcpClient mClient;
	protected NetworkStream mStream;
	protected Queue<KeyValuePair<short, byte[]>> mReceived = new Queue<KeyValuePair<short, byte[]>>();
	protected volatile bool mDisconnected;
	protected volatile bool mClosed;

	public bool IsDisplayErrorBox { get; set; }

	/// <summary>
	/// True once the link is lost: the connection failed, the server closed it or a send failed.
	/// </summary>
	public bool IsDisconnected
	{
		get { return mDisconnected; }
	}

	public NetworkManager(string host, int port)
	{
		try
		{
			mClient = new TcpClient();
			mClient.NoDelay = true;
			mClient.Connect(host, port);
			mStream = mClient.GetStream();
			Thread reader = new Thread(ReadLoop);
			reader.IsBackground = true;
			reader.Start();
		}
		catch (Exception e)
		{
			Debug.Log("connect to game server failed: " + e.Message);
			mDisconnected = true;
		}
	}

	public bool IsConnected()
	{
		return !mDisconnected && !mClosed && mClient.Connected;
	}

	public void Close()
	{
		mClosed = true;
		mClient.Close();
	}

	public void SendRequest(Request request)
	{
		if (!IsConnected())
		{
			return;
		}
		byte[] bytes = request.GetBytes();
		try
		{
			lock (mStream)
			{
				mStream.Write(bytes, 0, bytes.Length);
			}
		}
		catch (Exception)
		{
			mDisconnected = !mClosed;
		}
	}

	void ReadLoop()
	{
		byte[] header = new byte[4];
		try
		{
			while (ReadFully(header))
			{
				BytesBuffer bb = new BytesBuffer(header);
				short id = bb.ReadShort();
				byte[] body = new byte[(ushort)bb.ReadShort()];
				if (!ReadFully(body))
				{
					break;
				}
				lock (mReceived)
				{
					mReceived.Enqueue(new KeyValuePair<short, byte[]>(id, body));
				}
			}
		}
		catch (Exception)
		{
		}
		mDisconnected = !mClosed;
	}

	bool ReadFully(byte[] buffer)
	{
		int read = 0;
		while (read < buffer.Length)
		{
			int n = mStream.Read(buffer, read, buffer.Length - read);
			if (n <= 0)
			{
				return false;
			}
			read += n;
		}
		return true;
	}

	public void ProcessReceivedPackets()
	{
		ProcessReceivedPackets(null);
	}

	/// <summary>
	/// With a robot, each response runs ProcessRobotLogic for that robot instead of ProcessLogic.
	/// </summary>
	public void ProcessReceivedPackets(Robot robot)
	{
		while (true)
		{
			KeyValuePair<short, byte[]> packet;
			lock (mReceived)
			{
				if (mReceived.Count == 0)
				{
					return;
				}
				packet = mReceived.Dequeue();
			}
			Response response = CreateResponse(packet.Key);
			if (response == null)
			{
				Debug.Log("unknown response id " + packet.Key);
				continue;
			}
			response.ReadData(packet.Value);
			if (robot != null)
			{
				response.ProcessRobotLogic(robot);
			}
			else
			{
				response.ProcessLogic();
			}
		}
	}

	/// <summary>
	/// EResponseID names each response by its class name without the "Response" suffix.
	/// </summary>
	public static Response CreateResponse(short id)
	{
		if (!Enum.IsDefined(typeof(EResponseID), id))
		{
			return null;
		}
		Type type = typeof(Response).Assembly.GetType(((EResponseID)id).ToString() + "Response");
		return (Response)Activator.CreateInstance(type, true);
	}
}
