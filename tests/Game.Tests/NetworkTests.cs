using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

public class NetworkTests
{
	class ThrowBombProbe : ThrowBombResponse
	{
		public int Channel { get { return mChannelId; } }
		public byte Damage { get { return mDamageType; } }
		public Vector3 Direction { get { return mDirection; } }
		public Vector3 Target { get { return mTargetPosition; } }
	}

	static byte[] Body(byte[] frame)
	{
		BytesBuffer bb = new BytesBuffer(frame);
		bb.ReadShort();
		byte[] body = new byte[bb.ReadShort()];
		System.Array.Copy(frame, 4, body, 0, body.Length);
		return body;
	}

	static NetworkManager Connect(TcpListener listener)
	{
		listener.Start();
		return new NetworkManager("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
	}

	[Fact]
	public void RelayedThrowBombReadsBackTheValuesSent()
	{
		ThrowBombRequest request = new ThrowBombRequest();
		request.channelId = 70000;
		request.DamageType = 3;
		request.Direction = new Vector3(1.5f, -2f, 0.25f);
		request.TargetPosition = new Vector3(-100f, 0f, 3.75f);
		ThrowBombProbe response = new ThrowBombProbe();

		response.ReadData(Body(request.GetBytes()));

		Assert.Equal(70000, response.Channel);
		Assert.Equal(3, response.Damage);
		Assert.Equal(request.Direction, response.Direction);
		Assert.Equal(request.TargetPosition, response.Target);
	}

	[Fact]
	public void UploadEnemyInPointIsFramedWithTheBodyItsRequestReads()
	{
		byte[] frame = new UploadEnemyInPointRequest(3, true, 7).GetBytes();

		Assert.Equal(new byte[] { 0, 137, 0, 3, 3, 1, 7 }, frame);
	}

	[Fact]
	public void FramesGoOutAndAKillReachesItsResponseOnProcessReceivedPackets()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		NetworkManager network = Connect(listener);
		using (TcpClient server = listener.AcceptTcpClient())
		{
			NetworkStream stream = server.GetStream();
			network.SendRequest(new PlayerHpChangeRequest(80, 120));
			byte[] frame = new byte[12];
			for (int n = 0; n < frame.Length; n += stream.Read(frame, n, frame.Length - n)) { }
			BytesBuffer sent = new BytesBuffer(frame);
			Assert.Equal((short)ENetworkCommand.PC_ChangeHp, sent.ReadShort());
			Assert.Equal(8, sent.ReadShort());
			Assert.Equal(80, sent.ReadInt());

			// The server reports that player 7 killed player 42.
			Lobby.GetInstance().SetChannelID(7);
			BytesBuffer reply = new BytesBuffer(13);
			reply.AddShort((short)EResponseID.PlayerKillPlayer);
			reply.AddShort(9);
			reply.AddInt(7);
			reply.AddInt(42);
			reply.AddByte(0);
			stream.Write(reply.GetBytes(), 0, 13);
			for (int i = 0; i < 200 && !Lobby.GetInstance().IsKilledByMe(42); i++)
			{
				Thread.Sleep(10);
				network.ProcessReceivedPackets();
			}
		}
		network.Close();
		listener.Stop();
		Assert.True(Lobby.GetInstance().IsKilledByMe(42));
	}

	[Fact]
	public void ALostConnectionShowsAsDisconnected()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		NetworkManager network = Connect(listener);
		listener.AcceptTcpClient().Close();
		listener.Stop();
		for (int i = 0; i < 200 && !network.IsDisconnected; i++)
		{
			Thread.Sleep(10);
		}
		Assert.True(network.IsDisconnected);
		Assert.False(network.IsConnected());
	}
}
