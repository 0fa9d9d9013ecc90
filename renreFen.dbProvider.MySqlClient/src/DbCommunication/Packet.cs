using System;
using System.Text;

namespace renreFen.dbProvider.MySqlClient.DbCommunication
{
	/// <summary>
	/// A packet buffer with one read/write position. A packet built for sending starts writing
	/// after the 4-byte header, which Send fills in last; a packet read from the server starts
	/// at its first data byte. Integers are little-endian: Int is 2 bytes, LongInt 3, Long 4.
	/// </summary>
	sealed class Packet
	{
		internal byte[] buffer;
		internal int pos = 0;
		internal int buffer_length = 0;
		internal int send_length = 0;

		private int m_MaxLength = DbComm.MAXBUF;

		/// <summary>
		/// Strings go out and come in as the Personal edition's code page (latin1).
		/// </summary>
		private static Encoding m_Encoding = Encoding.GetEncoding(1252);

		internal Packet(int size)
		{
			buffer = new byte[size + DbComm.HEADER_LENGTH];
			pos = DbComm.HEADER_LENGTH;
		}

		internal Packet(int size, int maxLength) : this(size)
		{
			m_MaxLength = maxLength;
		}

		internal Packet(byte[] bytes)
		{
			buffer = bytes;
			buffer_length = bytes.Length;
		}

		internal int MaxLength
		{
			get { return m_MaxLength; }
			set { m_MaxLength = value; }
		}

		/// <summary>
		/// Readies the packet for writing a new command after the header.
		/// </summary>
		internal void Clear()
		{
			pos = DbComm.HEADER_LENGTH;
			send_length = 0;
		}

		#region readers

		internal byte ReadByte()
		{
			return buffer[pos++];
		}

		internal int ReadInt()
		{
			return (int)ReadInteger(2);
		}

		internal long ReadLong()
		{
			return ReadInteger(4);
		}

		/// <summary>
		/// Reads a null-terminated string; a packet read from the server always ends in a 0.
		/// </summary>
		internal string ReadString()
		{
			int start = pos;
			while (pos < buffer.Length && buffer[pos] != 0)
				pos++;
			string s = m_Encoding.GetString(buffer, start, pos - start);
			if (pos < buffer.Length)
				pos++;
			return s;
		}

		internal string ReadStringWithLength()
		{
			int len = (int)ReadLength();
			string s = m_Encoding.GetString(buffer, pos, len);
			pos += len;
			return s;
		}

		/// <summary>
		/// Reads a number given as a count byte followed by that many bytes, as the field
		/// length, type and flags are sent in a column packet.
		/// </summary>
		internal int ReadBytes()
		{
			int count = ReadByte();
			return (int)ReadInteger(count);
		}

		/// <summary>
		/// Reads a length-coded number. 251 marks a NULL column, which takes no bytes after
		/// the marker, so it reads as 0.
		/// </summary>
		internal long ReadLength()
		{
			byte b = ReadByte();
			switch (b)
			{
				case 251:
					return 0;
				case 252:
					return ReadInteger(2);
				case 253:
					return ReadInteger(3);
				case 254:
					return ReadInteger(8);
				default:
					return b;
			}
		}

		/// <summary>
		/// Length coding of servers before 3.22.5, where 254 is followed by 4 bytes.
		/// </summary>
		internal long OldReadLength()
		{
			byte b = ReadByte();
			switch (b)
			{
				case 251:
					return 0;
				case 252:
					return ReadInteger(2);
				case 253:
					return ReadInteger(3);
				case 254:
					return ReadInteger(4);
				default:
					return b;
			}
		}

		/// <summary>
		/// Reads a length-coded column value; a NULL column gives null.
		/// </summary>
		internal byte[] ReadLenByteArray()
		{
			if (buffer[pos] == 251)
			{
				pos++;
				return null;
			}
			int len = (int)ReadLength();
			byte[] b = new byte[len];
			Array.Copy(buffer, pos, b, 0, len);
			pos += len;
			return b;
		}

		/// <summary>
		/// The end-of-data packet is 254 and at most a few status bytes; a row starting with
		/// 254 is an 8-byte length and so is longer.
		/// </summary>
		internal bool IsLastDataPacket()
		{
			return buffer[0] == 254 && buffer_length < 9;
		}

		private long ReadInteger(int count)
		{
			long val = 0;
			for (int i = 0; i < count; i++)
				val |= (long)buffer[pos++] << (8 * i);
			return val;
		}

		#endregion

		#region writers

		internal void WriteByte(byte b)
		{
			EnsureCapacity(1);
			buffer[pos++] = b;
		}

		internal void WriteInt(int i)
		{
			WriteInteger(i, 2);
		}

		internal void WriteLongInt(int i)
		{
			WriteInteger(i, 3);
		}

		internal void WriteLong(long i)
		{
			WriteInteger(i, 4);
		}

		internal void WriteString(string s)
		{
			WriteStringNoNull(s);
			WriteByte(0);
		}

		internal void WriteStringNoNull(string s)
		{
			if (s == null)
				return;
			byte[] b = m_Encoding.GetBytes(s);
			EnsureCapacity(b.Length);
			Array.Copy(b, 0, buffer, pos, b.Length);
			pos += b.Length;
		}

		private void WriteInteger(long val, int count)
		{
			EnsureCapacity(count);
			for (int i = 0; i < count; i++)
				buffer[pos++] = (byte)(val >> (8 * i));
		}

		/// <summary>
		/// Grows the buffer for count more bytes; a packet may not pass MaxLength.
		/// </summary>
		private void EnsureCapacity(int count)
		{
			int needed = pos + count;
			if (needed > DbComm.HEADER_LENGTH + m_MaxLength)
				throw new Exception("Packet is larger than the maximum allowed packet size.");
			if (needed > buffer.Length)
			{
				byte[] b = new byte[Math.Max(needed, buffer.Length * 2)];
				Array.Copy(buffer, 0, b, 0, pos);
				buffer = b;
			}
		}

		#endregion
	}
}
