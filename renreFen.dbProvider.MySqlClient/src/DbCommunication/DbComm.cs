using System;
using System.IO;
using System.Net.Sockets;
using System.Net;
using System.Data;
using System.Collections;

namespace renreFen.dbProvider.MySqlClient.DbCommunication
{
	/// <summary>
	///  A sealed internal class handling the communication with the MySql server.
	/// </summary>
	sealed class DbComm
	{
		internal const int MAXBUF = 65535;
		internal const int HEADER_LENGTH  = 4;
		internal const int COMP_HEADER_LENGTH = 3;

		//need the connection methods to raise events on the connection
		private MySqlConnection m_Conn;			
		private Socket m_DbSocket     = null;
		private int m_PacketSequence  = 0;
		private Packet m_ReusablePacket = null; 
		private Packet m_SendPacket = null; 

		private byte m_Protocol_Version=0;
		private string m_Server_Version = null;
		private int m_ServerMajorVersion = 0;
		private int m_ServerMinorVersion = 0;
		private int m_ServerSubMinorVersion = 0;
		private int m_Port = 3306;
		private string m_Host = null;
		private Hashtable m_ServerVariables = null;


		// Client flags.
		private const int CLIENT_LONG_PASSWORD = 1;
		private const int CLIENT_FOUND_ROWS = 2;
		private const int CLIENT_LONG_FLAG = 4;
		private const int CLIENT_CONNECT_WITH_DB = 8;
		private const int CLIENT_NO_SCHEMA = 16;
		private const int CLIENT_COMPRESS = 32;
		private const int CLIENT_ODBC = 64;
		private const int CLIENT_LOCAL_FILES = 128;
		private const int CLIENT_IGNORE_SPACE = 256;

		/// <summary>
		/// Command codes that callers pass to SendCommand.
		/// </summary>
		internal sealed class CommandSet
		{
			internal const int InitDB = Protocol.INIT_DB;
			internal const int Ping = Protocol.PING;
		}



		internal DbComm()
		{
		}

		internal DbComm(string Host,int port, MySqlConnection Conn)
		{
			m_Conn = Conn;
			m_ReusablePacket = new Packet(m_Conn.NetBufferLength, m_Conn.MaxAllowedPacket );
			m_Port = port;
			m_Host = Host;
			
			IPAddress serverAddr    = Dns.Resolve(m_Host).AddressList[0];
			IPEndPoint ep           = new IPEndPoint(serverAddr, m_Port);
			m_DbSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			m_DbSocket.SetSocketOption(SocketOptionLevel.Tcp, SocketOptionName.NoDelay, 1);
			try
			{
				m_DbSocket.Connect(ep);
			}
			catch
			{
				m_DbSocket.Close();
				throw;
			}
	

			if (!m_DbSocket.Connected)
			{
				this.ForceClose();
				throw new Exception("Could not connect to MySql.");
			}
		}




		/// <summary>
		/// Hashtable containing server session variables.
		/// </summary>
		internal Hashtable ServerVariables{
			set{this.m_ServerVariables = value;}
			get{return m_ServerVariables;}
		}



		/// <summary>
		/// Opens a MySql database connection using the given parameters.
		/// </summary>
		/// <param name="User">Account name to connect with.</param>
		/// <param name="Password">Password for the supplied username.</param>
		internal void Open(string User, string Password)
		{
			try{

				//When a client connects to a MySQL server it must send several pieces of 
				//information,for example user name,password and database name.
				//This phase makes use of the packets structure ,transmitting the information
				//provided by the server and the response sent by the client .
				Packet InPacket			= ReadPacket();
				this.m_Protocol_Version	= InPacket.ReadByte();
				m_Server_Version        = InPacket.ReadString();

				//fill in our server version storage variable
				int indx = m_Server_Version.IndexOf(".");
				if (indx != -1)  //-1 is could not be found
				{
					string part2Version;

					try 
					{
						this.m_ServerMajorVersion = int.Parse(m_Server_Version.Substring(0, indx));
					} 
					catch { } 
					part2Version = m_Server_Version.Substring(indx + 1, m_Server_Version.Length - (indx + 1));
					indx = part2Version.IndexOf(".");

					if (indx != -1) 
					{
						try 
						{
							this.m_ServerMinorVersion = int.Parse(part2Version.Substring(0, indx));
						} 
						catch {	} 
						part2Version = part2Version.Substring(indx + 1, part2Version.Length - (indx + 1));
					
						//Version strings like "3.23.22-beta-log are formatted correctly and fool
						//the very purpose of this test.  Therefore we need to scan the revision number
						//and cut off any character strings that have been appended
						int i = 0;
						for (; i < part2Version.Length; i++) 
						{
							if ((part2Version[i] < '0') || (part2Version[i] > '9')) 
								break;
						}
						try { 
							this.m_ServerSubMinorVersion = int.Parse(part2Version.Substring(0, i));
						} 
						catch {	}
					}
				}  //of the Section that:Fill in our Server Version Storage variable


				InPacket.ReadLong();
				string seed     = InPacket.ReadString();
			

				int capabilities = 0;
				capabilities    |= CLIENT_FOUND_ROWS;
				if(this.m_Protocol_Version > 9)
				  capabilities |= CLIENT_LONG_PASSWORD;
				else
				  capabilities &= ~CLIENT_LONG_PASSWORD;



				//Construction of the login packet
				int packet_length = 0;		
				int dbname_len    = CLIENT_NO_SCHEMA; //CLIENT_NO_SCHEMA

				int len =0;			
								
			  if (User!=null)
			     len =	User.Length;

				packet_length = len+
								dbname_len+
								4 + // capabilities
								2 + // HEADER_LENGTH -Must be defaulted to zero in 4.0
								4;  // maxPacketSize

				
				Packet OutPacket			= new Packet(packet_length);
				OutPacket.WriteInt(capabilities);
				OutPacket.WriteLongInt(packet_length);
				OutPacket.WriteString(User);
			
				if(this.m_Protocol_Version > 9)
					OutPacket.WriteString(Crypt.OldEncrypt(Password, seed));
				else
					OutPacket.WriteString(Crypt.OldEncrypt(Password, seed));
				Send(OutPacket);


				//The Result Packet
				Packet resultPacket = ReadPacket();
				byte resultCode	  = resultPacket.ReadByte();

				if(resultCode == 0xff) //255, error packet
				{
					string serverMessage="";
					// Error occured so display it.
					if(this.m_Protocol_Version > 9)
					{
						int errno = resultPacket.ReadInt();
						serverMessage = resultPacket.ReadString();
						throw(new MySqlException(serverMessage, errno));
					}
					serverMessage = resultPacket.ReadString();

					if(serverMessage.IndexOf("Access denied") != -1)
						throw(new MySqlException("Access is denied."));
						
					throw(new MySqlException("Problem authenticating with the server."));
				}
				else if(resultCode == 0)
				{
					if(this.m_ServerMajorVersion>=3 && this.m_ServerMinorVersion>=22 && m_ServerSubMinorVersion>=5){
						OutPacket.ReadLength();
						OutPacket.ReadLength();
						return;
					} 
					else {
						OutPacket.OldReadLength();
						OutPacket.OldReadLength();
						return;
					}

				}
				else
				{
					throw(new MySqlException("Unknown error from server."));
				}
			}catch(MySqlException){
				throw;
			}catch(Exception ex){
				throw new Exception("Could not initiate communication with the server.", ex);
			}
		}



		/// <summary>
		/// Resets the internal packets used in the database communications to the
		/// packet size. Intended to be used whenever the max_allowed_packet database
		/// variable is changed.
		/// </summary>
		internal void ResetMaxBuf()
		{
			this.m_ReusablePacket.MaxLength = this.m_SendPacket.MaxLength = this.m_Conn.MaxAllowedPacket;
		}



		/// <summary>
		/// Returns the server version information from the handshake packet.
		/// </summary>
		/// <returns>A string representing the version number in the form "major.minor.sub".
		/// e.g. "3.23.55"</returns>
		internal string GetServerVersion()
		{
			return this.m_Server_Version;
		}



		/// <summary>
		/// Sends a command to the MySql database.
		/// </summary>
		/// <param name="command">MySql command code e.g. COM_QUERY which means it is a query.</param>
		/// <param name="ExtraData">String parameter that accompanies the command.  Such as a query text.</param>
		/// <param name="QueryPacket">A pre-built Packet command to be sent.  Used for Prepared queries and building parameterized queries.</param>
		/// <returns>COM_OK_Packet is the result is OK, if not will return an exception with a server error message.</returns>
		internal Packet SendCommand(int command, string ExtraData, Packet QueryPacket)
		{
			Packet p = null;

			if(QueryPacket == null)
			{
				int packet_and_header_size  = 8 + ((ExtraData!=null) ? ExtraData.Length :0 ) +  2;

				if (this.m_SendPacket   == null)
					this.m_SendPacket = new Packet(packet_and_header_size, this.m_Conn.MaxAllowedPacket);

				// Set the sequence to -1 so that after the increment of 1 it will equay zero which
				// It should be when we send this packet
				this.m_PacketSequence	      = -1;
			    this.m_SendPacket.Clear();

				m_SendPacket.WriteByte((byte)command);
				switch(command)
				{
					case Protocol.QUERY:
					case Protocol.INIT_DB:
					case Protocol.CREATE_DB:
					case Protocol.DROP_DB:
						m_SendPacket.WriteStringNoNull(ExtraData);
						break;

					case Protocol.PROCESS_KILL:
						long extra = System.Convert.ToInt32(ExtraData);
						m_SendPacket.WriteLong(extra);
						break;
				}

				Send(this.m_SendPacket);
			}
			else
			{
				// Set the sequence to -1 so that after the increment of 1 it will equay zero which
				// It should be when we send this packet
				this.m_PacketSequence = -1;
				Send(QueryPacket);
			}

			p				= ReadPacket();
			byte firstByte  = p.ReadByte();
			if(firstByte == 0xff) // internal error occured, display it.
			{
				string serverMessage;
				// Error occured so display it.
				int errno = 2000;
				if(this.m_Protocol_Version > 9)
				{
					errno = p.ReadInt();
					serverMessage = p.ReadString();
					throw new MySqlException(serverMessage, errno);
				}
				serverMessage = p.ReadString();
				if(serverMessage.IndexOf("Unknown column") != -1)
					throw new MySqlException("Unknown column.");

				throw new MySqlException(serverMessage);
			}
			else
			{
				return p;
			}
		}



		/// <summary>
		/// Sends a query to the server and reads the result header.
		/// </summary>
		/// <param name="Query">Query to be executed</param>
		/// <param name="max_rows">Maximum number of rows to return in the packet</param>
		/// <returns> it is an ArrayList consisting of:
		///     [0]=(int) updated_row_count; 
		///     [1]=(int) insert_id;
		///     [2]=(string) server info message
		///     [3]=(int) column_count
		///     If the query does not return records the updated_row_count and insert_id are valid</returns>
		internal ArrayList SqlQuery(string Query, int max_rows)
		{
			ArrayList ret_var = new ArrayList(4);

			long  updated_row_count = -1,insert_id = -1;

			int packet_and_header_size  = HEADER_LENGTH + 1 + Query.Length*2 + 2;

			if (this.m_SendPacket   == null)
				this.m_SendPacket = new Packet(packet_and_header_size, this.m_Conn.MaxAllowedPacket);
         else
            this.m_SendPacket.Clear();

			this.m_SendPacket.WriteByte((byte)Protocol.QUERY);
			this.m_SendPacket.WriteStringNoNull(Query);     
			ClearAllReceive();   //other wise get out of sync with server

           
			Packet p		= SendCommand(Protocol.QUERY, null, this.m_SendPacket);

			
			p.pos--;
			long field_count = p.ReadLength();

			string serverMessage ="";

			//If no fields are returned we return the server status.
			if(field_count == 0)
			{
				if(this.VersionMeetsMinimum(3,22,5))
				{
					updated_row_count     = p.ReadLength();	// affected rows
					insert_id             = p.ReadLength();	// last insert id
					serverMessage         = p.ReadStringWithLength();	// server info
					if(serverMessage.Length > 0)
					{
						long newUpdatedRowCount = GetUpdatedRows(serverMessage);
						if(newUpdatedRowCount > -1)
							updated_row_count = newUpdatedRowCount;
					}
				}
				else			// pre 3.22.05
				{
					updated_row_count		= p.ReadLength();
					insert_id				= p.ReadLength();
				}
			
				ret_var.Add((int)updated_row_count);
				ret_var.Add((int)insert_id);
				ret_var.Add(serverMessage);
				ret_var.Add((int)field_count);
			}
			else
			{
				ret_var.Add(0);
				ret_var.Add(0);
				ret_var.Add("");
				ret_var.Add((int)field_count);
			}	
			return ret_var;
		}



		/// <summary>
		/// Returns the schema for all columns in the DataSet
		/// </summary>
		/// <param name="columnCount">The number of columns to get schema for</param>
		internal DataTable GetSchema(long columnCount)
		{
			DataTable schemaTable = new DataTable();

			// Loop through all the fields and get their values.
			for(int x = 0; x < columnCount; x++)
			{
				Packet p			= ReadPacket();
				string catalog           = p.ReadStringWithLength();
				string table_name        = p.ReadStringWithLength();
				int len			  = p.ReadBytes();
				int packet_Type      = p.ReadBytes();
				p.ReadByte();
				short mysqlFlag       = 	(short)(p.ReadByte()& 0xff);
				int decimals        = p.ReadByte() & 0xff;
				if(VersionMeetsMinimum(3,23,0))
					decimals++;

				MySqlDataColumn c 	  = new MySqlDataColumn(table_name, Protocol.MySqlToNetType(packet_Type));

				if( packet_Type>=Protocol.FIELD_TYPE_TINY_BLOB && packet_Type<=Protocol.FIELD_TYPE_STRING)
					c.MaxLength      = len;
				if((mysqlFlag & 1)!=0)
					c.AllowDBNull    = false;
				else
					c.AllowDBNull    = true;
				if((mysqlFlag & 2)!=0)
					c.PrimaryKey     = true;
				else
					c.PrimaryKey     = false;
				if((mysqlFlag & 8)!=0)
					c.Unique         = true;
				else
					c.Unique         = false;
				if((mysqlFlag & 16)!=0)
					c.Blob           = true;
				else
					c.Blob           = false;
				if((mysqlFlag & 32)!=0)
					c.Unsigned       = true;
				else
					c.Unsigned       = false;
				if((mysqlFlag& 64)!=0)
					c.ZeroFill       = true;
				else
					c.ZeroFill       = false;
				if((mysqlFlag & 128)!=0)
					c.Binary         = true;
				else
					c.Binary         = false;
				if((mysqlFlag & 512)!=0)
					c.AutoIncrement  = true;
				else
					c.AutoIncrement  = false;
				c.MySqlDataType      = packet_Type;
				c.MySqlFlag          = mysqlFlag;

				schemaTable.Columns.Add(c);
			}
			ReadPacket();
			schemaTable.TableName = "SchemaTable";
			return schemaTable;
		}



		/// <summary>
		/// Reads the next row of the result set. Returns null after the last row.
		/// </summary>
		/// <param name="columnCount">Number of columns in a query</param>
		internal byte[][] NextRow(int columnCount)
		{
			Packet dataPacket = ReuseAndReadPacket(this.m_ReusablePacket);
			if(dataPacket.ReadByte() == 0xff)
			{
				// Error occured so display it.
				int errno = 2000;
				if(this.m_Protocol_Version > 9)
				{
					errno = dataPacket.ReadInt();
					dataPacket.ReadString();
					throw(new MySqlException("Could not read rows in query.", errno));
				}
				dataPacket.ReadString();
				throw(new MySqlException("Could not read rows in query."));
			}

			// since we looked at the first byte we need to reposition the packets
			// position in its byte buffer because other functions use it
			dataPacket.pos--;
					
			int[] columnIndex = new int[columnCount];
			byte[][] rowData  = new byte[columnCount][];    //column specific 
	
			if(!dataPacket.IsLastDataPacket())
			{
				// read each column in the row from the
				// packet setting the temp pkt position as
				// we go so the functions we call don't
				// have to change over.
				for(int i = 0; i < columnCount; i++)
				{
					columnIndex[i]		= dataPacket.pos;
					long column_length = dataPacket.ReadLength();
					dataPacket.pos	    = (int) column_length + dataPacket.pos;
				}

				for(int x = 0; x < columnCount; x++)
				{
					dataPacket.pos = columnIndex[x];
					rowData[x] = dataPacket.ReadLenByteArray();
				}
				return rowData;
			}
			else
			{
				return null;
			}
		}



		internal int GetServerMajorVersion()
		{
			return this.m_ServerMajorVersion;
		}



		internal int GetServerMinorVersion()
		{
			return this.m_ServerMinorVersion;
		}



		internal int GetServerSubMinorVersion()
		{
			return this.m_ServerSubMinorVersion;
		}



		/// <summary>
		/// Closes the current connection with MySql Server
		/// </summary>
		internal void Close()
		{
			Packet p     = new Packet(6);
			this.m_PacketSequence = -1;
			p.WriteByte((byte)Protocol.QUIT);

			Send(p);
			ForceClose();
		}




		/// <summary>
		/// reads until it finds an EOF. Necessary to clear
		/// out any messages on an nop, for example.
		/// </summary>
		internal void ClearAllReceive()
		{
			try
			{
				if(this.m_DbSocket.Available > 0)
				{
					Packet p = ReadPacket();
	
					while (p.buffer[0]!=0xff && !p.IsLastDataPacket())
						p = ReadPacket();
				}
			}
			catch(SocketException se)
			{
				throw new Exception("ClearAllReceive:  SocketException--"+se.Message);
			}
			catch(ObjectDisposedException){}
			catch(ArgumentNullException ne)
			{
				throw new Exception("ClearAllReceive:  ArgumentNullException--"+ne.Message);
			}
			catch(ArgumentOutOfRangeException oe)
			{
				throw new Exception("ClearAllReceive:  ArgumentOutOfRangeException--"+oe.Message);
			}
			catch
			{
				throw new Exception("ClearAllReceive:  other type of exception."  );
			}
		}




		///<summary>Returns the MAXBUF, maximum buffer size, accessor for use with the transaction idle test.</summary>
		internal static int GetMaxBuf(){
		   
       return MAXBUF;
		}




		/// <summary>
		/// Tests if the server our client is connected to matches the criteria. 
		/// Convenience method to an important test before using some database methods.
		/// </summary>
		/// <param name="major">Compare given criteria against the major server version.</param>
		/// <param name="minor">Compare given criteria against the minor server version.</param>
		/// <param name="subminor">Compare given criteria against the subminor server version.</param>
		/// <returns>Whether the server our client is connected to meets the given criteria.</returns>
		internal bool VersionMeetsMinimum(int major, int minor, int subminor)
		{
			if (GetServerMajorVersion() >= major) 
			{
				if (GetServerMajorVersion() == major) 
				{
					if (GetServerMinorVersion() >= minor) 
					{
						if (GetServerMinorVersion() == minor) 
						{
							if (GetServerSubMinorVersion() >= subminor)
								return true;
							return false;
						}
						return true;
					}
					return false;
				}
				return true;
			}
			return false;
		}



		private void ForceClose()
		{
			m_DbSocket.Shutdown(SocketShutdown.Both);
			m_DbSocket.Close();
		}	


		
		private Packet ReadPacket()
		{	
			byte[] headerByte = new byte[3] {0,0,0};
			int header        = 0;
			m_DbSocket.Receive(headerByte, 0, 1, SocketFlags.None);
			m_DbSocket.Receive(headerByte, 1, 1, SocketFlags.None);
			m_DbSocket.Receive(headerByte, 2, 1, SocketFlags.None);

			header			  = headerByte[0] + 256*headerByte[1] + 
				(MAXBUF+1)*headerByte[2];

			m_DbSocket.Receive(headerByte, 1, SocketFlags.None);  //the packet sequence number
			
			byte[] buffer   = new byte[header+1];
			ReadBuffer(buffer, 0, header);
			buffer[header] =0;  //null terminated string.

			return new Packet(buffer);

		}



		private Packet ReuseAndReadPacket(Packet Reuse)
		{
			byte[] headerByte = new byte[3] {0,0,0};
			int header        = 0;
			
			int read0 = m_DbSocket.Receive(headerByte,0,1,SocketFlags.None);
		
			int read1 = m_DbSocket.Receive(headerByte,1,1,SocketFlags.None);
		
			int read2 = m_DbSocket.Receive(headerByte,2,1,SocketFlags.None);
		
			if(read0==0 && read1 ==0 && read2==0) { 
				this.ForceClose();
				throw new Exception("MySQL communications error--RARPLT3-"+read2);
			}

			header			  = (headerByte[0] + 256*headerByte[1] + 
				(MAXBUF+1)*headerByte[2]);

			m_DbSocket.Receive(headerByte, 1, SocketFlags.None);  //the packet sequence number
			Reuse.pos         = 0x00;
			Reuse.send_length = 0x00;

			if (Reuse.buffer.Length <= header)
				Reuse.buffer = new byte[header+1];

			Reuse.buffer_length	  = header;
			ReadBuffer(Reuse.buffer,0,header);
			Reuse.buffer[header]  =0;

			return Reuse;
		}



		private void ReadBuffer(byte[] b, int off, int len ) 
		{
			if (len < 0) {
				throw new ArgumentOutOfRangeException("len","Length must be greater than 0");
			}

			int retL             = 0;//the total number of bytes read during the current session
			int actual_len_recd  = 0;//integer returned by the socket, the number of bytes received over the socket
			while(retL <len) {

				actual_len_recd = m_DbSocket.Receive(b,off+retL,len-retL,SocketFlags.None);
				if(actual_len_recd<=0) 
   					throw new Exception("Problem received bytes from socket.");
				retL += actual_len_recd;

			}
		}

		private void Send(Packet Packet)
		{
			int len = Packet.pos;

			this.m_PacketSequence++;

			Packet.pos = 0;
			Packet.WriteLongInt(len-HEADER_LENGTH); 
			Packet.WriteByte((byte) this.m_PacketSequence);

			m_DbSocket.Send(Packet.buffer,0,len,SocketFlags.None);
		}


		/// <summary>
		/// Parses a server info string for its number of records matched.
		/// </summary>
		/// <param name="Info">Server information string to parse.</param>
		/// <returns>The number of matched rows.</returns>
		private long GetUpdatedRows(string Info)
		{
			int len				= Info.Length;
			string updated_str	= "";
			bool rows_started	= false;
			for (int pos = 0; pos < len; pos++) 
			{
				char x = Info[pos];
				if (Char.IsDigit(x)) 
				{
					rows_started = true;
					updated_str += x;
				}
				else if (rows_started)
					break;
			}

			try 
			{
				if (updated_str.Length > 0)
					return System.Convert.ToInt32(updated_str);
			} 
			catch {	}

			return -1;
		}
	}
}
