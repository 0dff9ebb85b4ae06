using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Wire buffer shared by requests, responses and the server stand-in. Numbers are big-endian
/// (network byte order), floats are IEEE 754 singles in the same order, and a string is a short
/// byte count followed by its UTF-8 bytes. Writing grows the buffer when a writer sized it short;
/// GetBytes returns only the bytes written. Reads go on from where the last read stopped.
/// </summary>
public class BytesBuffer
{
	protected byte[] mData;
	protected int mWritePos;
	protected int mReadPos;

	public BytesBuffer(int capacity)
	{
		mData = new byte[Math.Max(capacity, 0)];
	}

	public BytesBuffer(byte[] data)
	{
		mData = data;
		mWritePos = data.Length;
	}

	public static int GetStringByteLength(string str)
	{
		return 2 + Encoding.UTF8.GetByteCount(str);
	}

	protected void Reserve(int count)
	{
		if (mWritePos + count > mData.Length)
		{
			Array.Resize(ref mData, Math.Max(mWritePos + count, mData.Length * 2));
		}
	}

	public void AddByte(byte value)
	{
		Reserve(1);
		mData[mWritePos++] = value;
	}

	public void AddBool(bool value)
	{
		AddByte((byte)(value ? 1 : 0));
	}

	public void AddShort(short value)
	{
		AddByte((byte)(value >> 8));
		AddByte((byte)value);
	}

	public void AddInt(int value)
	{
		AddShort((short)(value >> 16));
		AddShort((short)value);
	}

	public void AddFloat(float value)
	{
		AddInt(BitConverter.SingleToInt32Bits(value));
	}

	public void AddBytes(byte[] bytes)
	{
		Reserve(bytes.Length);
		Buffer.BlockCopy(bytes, 0, mData, mWritePos, bytes.Length);
		mWritePos += bytes.Length;
	}

	public void AddString(string str)
	{
		byte[] bytes = Encoding.UTF8.GetBytes(str);
		AddShort((short)bytes.Length);
		AddBytes(bytes);
	}

	public void AddVector3(Vector3 v)
	{
		AddFloat(v.x);
		AddFloat(v.y);
		AddFloat(v.z);
	}

	public byte[] GetBytes()
	{
		byte[] bytes = new byte[mWritePos];
		Buffer.BlockCopy(mData, 0, bytes, 0, mWritePos);
		return bytes;
	}

	public byte ReadByte()
	{
		return mData[mReadPos++];
	}

	public bool ReadBool()
	{
		return ReadByte() != 0;
	}

	public short ReadShort()
	{
		return (short)((ReadByte() << 8) | ReadByte());
	}

	public int ReadInt()
	{
		return (ReadShort() << 16) | (ushort)ReadShort();
	}

	public float ReadFloat()
	{
		return BitConverter.Int32BitsToSingle(ReadInt());
	}

	public string ReadString()
	{
		int length = (ushort)ReadShort();
		string str = Encoding.UTF8.GetString(mData, mReadPos, length);
		mReadPos += length;
		return str;
	}

	public Vector3 ReadVector3()
	{
		return new Vector3(ReadFloat(), ReadFloat(), ReadFloat());
	}
}
