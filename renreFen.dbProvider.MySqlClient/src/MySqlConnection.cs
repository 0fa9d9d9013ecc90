/*
 * Implements the ADO.NET connection for this provider. The connection string is parsed into host,
 * port, database, credentials and option fields. Open gets a DbComm either straight from
 * CreateConnection or from ConnectionPool, then ParseServerVariables reads packet sizes,
 * transaction support, isolation level and encoding from that link's ServerVariables table.
 * Commands and readers call back into ExecuteNonQuery, ExecuteReader, NextReaderRow and
 * ReaderClosed, which move m_State to Executing or Fetching and restore it from m_PreviousState.
 * Transactions start in HandleBeginTransaction and are tracked in m_CurrentTransaction, and
 * optional command logging writes to a file opened in Open and closed in Close.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Net.Sockets;
using System.IO;
using System.Text;
using renreFen.dbProvider.MySqlClient.DbCommunication;

namespace renreFen.dbProvider.MySqlClient
{
	public sealed class MySqlConnection : System.ComponentModel.Component, System.Data.IDbConnection, System.IDisposable 
	{
		#region  local private members

			/// <summary>
			/// Code page used in the Personal edition, and in the other editions when the server's
			/// character set is missing, unmapped or not available from Encoding.GetEncoding.
			/// </summary>
			private const int DefaultCodePage = 1252;

			private ConnectionState m_State;
			/// <summary>
			/// The state that ExecuteNonQuery, ReaderClosed and the error path restore once
			/// Executing or Fetching ends; there is one saved value, not a stack.
			/// </summary>
			private ConnectionState m_PreviousState;

			private string  m_sConnString;
			private int		m_ConnectionTimeout = 0;
			/// <summary>
			/// Defaults until ParseServerVariables copies max_allowed_packet and net_buffer_length
			/// from a server that reports them.
			/// </summary>
			private int		m_MaxAllowedPacket = 65536;
			private int		m_NetBufferLength = 16384;
			/// <summary>
			/// The server link; it is null until Open succeeds and is set back to null by Close.
			/// </summary>
			private DbComm	m_DbComm = null;
			private int		m_Port = 3306;
			private string	m_Host = "localhost";
			private string	m_Database = "";
			private string	m_User = "";
			private	string	m_Password = "";
			private	bool	m_UseFastPing = false;
			private	bool	m_TransactionsSupported = false;
			private bool	m_HasIsolationLevels = false;
			private IsolationLevel	m_IsolationLevel = IsolationLevel.Unspecified;
			private bool	m_RelaxAutoCommit = false;
			private bool	m_CapitalizeTypeNames = false;
			private int		m_InitialTimeout = 0;
			/// <summary>
			/// Row limit handed to every SqlQuery call made by ExecuteNonQuery and ExecuteReader;
			/// the MAXROWS key overrides it.
			/// </summary>
			private int		m_MaxRows = Protocol.MAX_ROWS;
			private	bool	m_UseUnicode = false;
			private int     m_PoolID=0;
			/// <summary>
			/// Starts true, so pooling is used unless POOLING is set to something other than TRUE
			/// or YES; Open and Close ignore it in the Personal edition.
			/// </summary>
			private bool	m_PoolingRequested = true;
			private bool	m_Logging = false;
			private string	m_LoggingFilePath = "dbprovider.log";
			private System.IO.FileStream	m_LoggingFileStream = null;
			private System.IO.StreamWriter	m_LoggingStreamWriter = null;
			private string	m_CharacterSet = "latin1";
			/// <summary>
			/// These hold until Open, where ParseServerVariables replaces them from the server's
			/// variables.
			/// </summary>
			private System.Text.Encoding	m_Encoding = System.Text.Encoding.GetEncoding(DefaultCodePage);
			/// <summary>
			/// When true, ReaderClosed also closes the whole connection once the reader is done.
			/// </summary>
			private bool	m_CloseConnection = false;
			/// <summary>
			/// Set only after BEGIN succeeds; ExecuteNonQuery reads it for guarded checks and
			/// EndTransaction clears it.
			/// </summary>
			private MySqlTransaction	m_CurrentTransaction = null;
		#endregion

		#region Constructors and Destructor
		
			/// <summary>
			/// Leaves every setting at its default, so ConnectionString must supply a database
			/// before Open, which throws without one.
			/// </summary>
			public MySqlConnection()
			{
				m_State = ConnectionState.Closed;
				m_UseFastPing = m_TransactionsSupported = m_HasIsolationLevels = false;
			}
			
			public MySqlConnection( string sConnString )
			{
				m_State = ConnectionState.Closed;
				m_UseFastPing = m_TransactionsSupported = m_HasIsolationLevels = false;
				ConnectionString = sConnString;
			}

		#endregion

		#region properties
		
			/// <summary>
			/// Setting the string only updates fields and never reconnects; keys it does not name
			/// keep their earlier values, and unknown keys are ignored. Example:
			/// "Server=db1;Database=test;Pwd=x" sets m_Host to "db1", m_Database to "test" and
			/// m_Password to "x".
			/// </summary>
			public string ConnectionString 
			{
				get 	{ return m_sConnString; }
				set		{ 
							m_sConnString = value; 

							//Parse connection string
							string[] args = m_sConnString.Split(new Char[] {';'});
							// Every ";" ends a pair, so a value cannot contain one; values are
							// kept as written, spaces included.
							for( int i=0; i<args.Length; i++ )
							{
								// A part with no "=" (as after a trailing ";") is skipped; a value
								// runs from the first "=" to the next ";".
								int eq = args[i].IndexOf('=');
								if (eq < 0) continue;
								// Keys are trimmed and compared in upper case.
								string key = args[i].Substring(0, eq).Trim().ToUpper(); 
								string val = args[i].Substring(eq+1);

								// The keys are checked in this order and only the first match
								// applies.
								if( key.Equals("DATA SOURCE") || key.Equals("SERVER") || key.Equals("ADDRESS") || key.Equals("ADDR") || key.Equals("NETWORK ADDRESS") )
									m_Host = val;
								else if( key.Equals("PORT") || key.Equals("SERVER_PORT") )
									m_Port = Convert.ToInt32(val);
								else if( key.Equals("INITIAL CATALOG") || key.Equals("DATABASE") )
									m_Database = val;
								else if( key.Equals("USER ID") )
									m_User = val;
								else if( key.Equals("PASSWORD") || key.Equals("PWD") )
									m_Password = val;
								else if( key.Equals("CONNECT TIMEOUT") || key.Equals("CONNECTION TIMEOUT") )
									ConnectionTimeout = Convert.ToInt32(val);
								else if( key.Equals("RELAXAUTOCOMMIT") )
									m_RelaxAutoCommit = Convert.ToBoolean(val);
								else if( key.Equals("CAPITALIZETYPENAMES") )
									m_CapitalizeTypeNames = Convert.ToBoolean(val);
								else if( key.Equals("INITIALTIMEOUT") )
									m_InitialTimeout = Convert.ToInt32(val);
								else if( key.Equals("MAXROWS") )
									m_MaxRows = Convert.ToInt32(val);
								else if( key.Equals("USEUNICODE") )
									m_UseUnicode = Convert.ToBoolean(val);
								else if( key.Equals("POOLING") )
								{
									// Only TRUE or YES, in any case, turn the option on; any other
									// value, such as 1, turns it off.
									if (val.ToUpper().Equals("TRUE") || val.ToUpper().Equals("YES") )
									{
										// Only the enterprise version uses pooling
										if( MySqlEdition.CurrentEdition == MySqlEdition.Edition.Personal)
										{
											// The flag is cleared before throwing, and the pairs
											// after this one are never parsed.
											m_PoolingRequested = false;
											throw ( new NotSupportedException("Connection Pooling is not supported in the Personal Edition."));
										}
										m_PoolingRequested = true;
									}
									else
										m_PoolingRequested = false;
								}
								else if( key.Equals("COMMAND LOGGING") )
								{
									if (val.ToUpper().Equals("TRUE") || val.ToUpper().Equals("YES") )
									{
										// Only the enterprise version provides logging
										if( MySqlEdition.CurrentEdition == MySqlEdition.Edition.Personal)
										{
											// Same rule as for pooling: logging is cleared, then
											// the exception stops parsing.
											m_Logging = false;
											throw ( new NotSupportedException("Logging is not supported in the Personal Edition."));
										}
										m_Logging = true;
									}
									else
										m_Logging = false;
								}
								else if( key.Equals("LOGGING FILE") )
									m_LoggingFilePath = val;
							}
							
						}
			}
			
			public int ConnectionTimeout
					{ get { return m_ConnectionTimeout; } set { m_ConnectionTimeout = value; } }

			public string Database
					{ get { return m_Database; } }

			public ConnectionState State
					{ get { return m_State; } }

			public int MaxAllowedPacket
					{ get { return m_MaxAllowedPacket; } }
	
			public int NetBufferLength
					{ get { return m_NetBufferLength; } }
			
			public bool TransactionsSupported
					{ get { return m_TransactionsSupported; } }

			public bool HasIsolationLevels
					{ get { return m_HasIsolationLevels; } }

			internal int PoolID
					{ get { return m_PoolID; } set { m_PoolID = value; } }

			public string CharacterSet
					{ get { return m_CharacterSet; } }

			public System.Text.Encoding CharacterEncoding
					{ get { return m_Encoding; } }

			public System.Data.IsolationLevel IsolationLevel
					{ get { return m_IsolationLevel; } }

			internal bool CloseConnection 
					{	get { return m_CloseConnection; } 
						set { m_CloseConnection = value; } }

		#endregion

		#region Transaction and Connection methods and properties
			/// <summary>
			/// A guarded transaction makes ExecuteNonQuery check each statement's table and roll
			/// back when that table's type cannot take part in transactions. The overloads with no
			/// level use ReadCommitted.
			/// </summary>
			public System.Data.IDbTransaction BeginGuardedTransaction()
			{ return HandleBeginTransaction(IsolationLevel.ReadCommitted, true); }
			
			public System.Data.IDbTransaction BeginGuardedTransaction( System.Data.IsolationLevel level )
			{ return HandleBeginTransaction(level, true); }
	
			public System.Data.IDbTransaction BeginTransaction()
			{ return HandleBeginTransaction(IsolationLevel.ReadCommitted, false); }
			
			public System.Data.IDbTransaction BeginTransaction( System.Data.IsolationLevel level )
			{ return HandleBeginTransaction(level, false); }

			/// <summary>
			/// Needs m_TransactionsSupported, which ParseServerVariables sets only during Open, and
			/// an edition other than Personal. On any failure m_CurrentTransaction is cleared and
			/// the exception is rethrown; on success the new transaction becomes current.
			/// </summary>
			private MySqlTransaction HandleBeginTransaction( System.Data.IsolationLevel level, bool IsGuarded )

			{
				if( ! m_TransactionsSupported )
					throw( new NotSupportedException("This version of MySQL does not support transactions.") );

				// transactions not supported in personal edition
				if( MySqlEdition.CurrentEdition == MySqlEdition.Edition.Personal)
					throw( new NotSupportedException("This edition of the dbProvider product does not support transactions.  Please upgade to the Enterprise or Site edition.") );

				MySqlTransaction t = new MySqlTransaction(this, level, IsGuarded);
				
				// Marks t as still starting while the SET and BEGIN statements run, and is cleared
				// only after BEGIN succeeds.
				t.IsInitializing = true;
				try
				{
					MySqlCommand cmd = new MySqlCommand();
					// Both the isolation level and BEGIN run on this connection, in this
					// transaction.
					cmd.Connection = this;
					cmd.Transaction = t;
					// Servers older than 3.23.36 have m_HasIsolationLevels false, so only BEGIN is
					// sent and the requested level has no effect.
					if (m_HasIsolationLevels )
					{
						StringBuilder sql = new StringBuilder("SET SESSION TRANSACTION ISOLATION LEVEL ");
						switch (level)
						{
							case IsolationLevel.ReadCommitted:
								sql.Append("READ COMMITTED");
								break;
							case IsolationLevel.ReadUncommitted:
								sql.Append("READ UNCOMMITTED");
								break;
							case IsolationLevel.RepeatableRead:
								sql.Append("REPEATABLE READ");
								break;
							case IsolationLevel.Serializable:
								sql.Append("SERIALIZABLE");
								break;
							// Any level not listed above, Unspecified included, is sent as READ
							// COMMITTED.
							default:
								sql.Append("READ COMMITTED");
								break;
						}
						cmd.CommandText = sql.ToString();
						cmd.ExecuteNonQuery();
					}
					cmd.CommandText = "BEGIN";
					cmd.ExecuteNonQuery();
					t.IsInitializing = false;
				}
				catch
				{
					m_CurrentTransaction = null;
					throw;
				}

				m_CurrentTransaction = t;
				return t;
			}

			/// <summary>
			/// Called when a transaction ends, so later statements run with no guard check.
			/// </summary>
			internal void EndTransaction()
			{
				m_CurrentTransaction = null;
			}

			public void ChangeDatabase(string dbName)
			{
				//This is not supported at this time
				throw ( new NotSupportedException() );
			}
			
			/// <summary>
			/// Blank settings get defaults (host localhost, port 3306, user nobody, empty
			/// password), but a missing database throws DataException before any network work. A
			/// failure while connecting or reading server variables sets State back to Closed and
			/// rethrows. The log file is opened only after the link is up, in append mode with read
			/// sharing, and its first line holds the connection string with the password masked.
			/// </summary>
			public void Open()
			{
				m_State = ConnectionState.Connecting;
				if( m_Host == null ) m_Host="localhost";
				if( m_Port == 0 ) m_Port=3306;
				if( m_User == null || m_User.Equals("") ) m_User="nobody";
				if( m_Password == null) m_Password="";
				if( m_Database == null || m_Database.Equals("") ) 
					throw new System.Data.DataException("No database was specified.");
				try
				{
					// Close tests the same condition, so a link made here is closed there and a
					// pooled one is handed back.
					if( MySqlEdition.CurrentEdition == MySqlEdition.Edition.Personal || !m_PoolingRequested)
						m_DbComm = CreateConnection();
					else
						m_DbComm = ConnectionPool.Pool.GetConnection( this );
	                    
					// Runs for direct and pooled links alike, so the settings always reflect the
					// link actually in use.
					ParseServerVariables( m_DbComm );
				}
				catch
				{
					m_State = ConnectionState.Closed;
					throw;
				}
				if( m_Logging )
				{
					// open our logging connection
					m_LoggingFileStream = new System.IO.FileStream( m_LoggingFilePath, System.IO.FileMode.Append, System.IO.FileAccess.Write, System.IO.FileShare.Read );
					m_LoggingStreamWriter = new System.IO.StreamWriter( m_LoggingFileStream );
					StringBuilder message = new StringBuilder("dbProvider(");
					message.Append(DateTime.Now).Append("):  Opening log for connection=").Append( GetLoggableConnectionString() );
					m_LoggingStreamWriter.WriteLine( message.ToString() );
				}
				m_State = ConnectionState.Open;
			}
			
			/// <summary>
			/// Each step is skipped when there is nothing to close, and errors while closing the
			/// log are ignored, so they cannot stop State from becoming Closed.
			/// </summary>
			public void Close()
			{
				//Close connection pool connection
				if ( m_DbComm != null )
				{
					// Must mirror Open: a direct connection (the Personal edition, or pooling not
					// asked for) is closed, a pooled one is handed back to the pool.
					if (MySqlEdition.CurrentEdition == MySqlEdition.Edition.Personal || !m_PoolingRequested)
						m_DbComm.Close();
					else
						ConnectionPool.Pool.ReleaseConnection( this );
					// Cleared so a later Close or Dispose does not close or release the same link
					// a second time.
					m_DbComm = null;
				}
				if( m_Logging )
				{
					try
					{
						// close our logging connection
						StringBuilder message = new StringBuilder();
						message.Append("dbProvider(").Append(DateTime.Now).Append("):  Closing log.");
						m_LoggingStreamWriter.WriteLine( message.ToString() );
						m_LoggingStreamWriter.Close();
						m_LoggingFileStream.Close();
						m_LoggingStreamWriter = null;
						m_LoggingFileStream = null;
					}
					catch {}
				}
				m_State = ConnectionState.Closed;

			}
		#endregion

		#region methods
			/// <summary>
			/// The command starts with no text and is bound to this connection.
			/// </summary>
			public System.Data.IDbCommand CreateCommand()
			{
				return new MySqlCommand(null, this);
			}

			/// <summary>
			/// Opens and authenticates a new DbComm, selects m_Database with InitDB, then fills its
			/// ServerVariables table. SHOW VARIABLES runs through an ordinary MySqlCommand on this
			/// connection, so m_DbComm is pointed at the new link for the query and put back once
			/// the rows are read. m_UseFastPing is set for servers from 3.22.1 on.
			/// </summary>
			internal DbComm CreateConnection()
			{
				DbComm TmpDbComm = new DbComm( m_Host, m_Port, this );
				TmpDbComm.Open( m_User, m_Password );

				//Set connection database to m_Database
				if( m_Database.Length != 0 )
					TmpDbComm.SendCommand(DbComm.CommandSet.InitDB, m_Database, null);

				//Set Database Server Variables
				TmpDbComm.ServerVariables = new Hashtable();
				if( TmpDbComm.VersionMeetsMinimum(3,22,1))
					m_UseFastPing = true;

				DbComm	SavedDbComm = m_DbComm;
				m_DbComm = TmpDbComm;
				// Older servers keep an empty ServerVariables table, and ParseServerVariables then
				// keeps the defaults.
				if (TmpDbComm.VersionMeetsMinimum(3,21,22))
				{
					try
					{
						MySqlCommand cmd = new MySqlCommand ("SHOW VARIABLES", this);
						MySqlDataReader dr = (MySqlDataReader) cmd.ExecuteReader();
						while (dr.Read())
							TmpDbComm.ServerVariables.Add( dr.GetString(0), dr.GetString(1) );
						dr.Close();
						m_DbComm = SavedDbComm;
					}
					catch (Exception)
					{
						//Failed to get variables, probably doesn't support SHOW command.
					}
				}

				return TmpDbComm;
			}

			/// <summary>
			/// Each block is gated on the server version. The encoding choice depends on the
			/// edition, and ResetMaxBuf runs last in all cases.
			/// </summary>
			private void ParseServerVariables( DbComm d )
			{
				if (d.VersionMeetsMinimum(3,21,22))
				{
					// get packet size
					if (d.ServerVariables.ContainsKey("max_allowed_packet"))
						m_MaxAllowedPacket = Convert.ToInt32(d.ServerVariables["max_allowed_packet"]);
	                    
					// get NetBufferLength
					if (d.ServerVariables.ContainsKey("net_buffer_length"))
						m_NetBufferLength = Convert.ToInt32(d.ServerVariables["net_buffer_length"]);
	                    
					// get current transaction isolation level
					CheckTransactionIsolationLevel( d );
				}

				if (d.VersionMeetsMinimum(3,23,15))
				{
					// have_bdb is read first, and have_innodb can only turn support on. Example:
					// have_bdb=YES with have_innodb=NO leaves m_TransactionsSupported true.
					if ( d.ServerVariables.ContainsKey("have_bdb") )
					{
						// Berkley DB supports transactions
						if (d.ServerVariables["have_bdb"].Equals("YES"))
							m_TransactionsSupported = true;
						else
							m_TransactionsSupported = false;
					}
					if ( d.ServerVariables.ContainsKey("have_innodb") )
					{
						// may have bdbreturn field
						if (d.ServerVariables["have_innodb"].Equals("YES"))
							m_TransactionsSupported = true;
						else if (! m_TransactionsSupported )
							m_TransactionsSupported = false;
					}
				}
				if (d.VersionMeetsMinimum(3,23,36))
				{
					// MySQL THREAD_ISOLATION support
					m_HasIsolationLevels = true;
				}
				else
				{
					m_HasIsolationLevels = false;
				}
				// these aren't supported in the personal edition, so we just use latin1, our default character set
				if ( MySqlEdition.CurrentEdition == MySqlEdition.Edition.Personal )
				{
					// In the Personal edition the encoding is fixed whatever the server reports.
					m_Encoding = System.Text.Encoding.GetEncoding(DefaultCodePage);
					// A server with a character set per connection (4.1 on) is told to read and
					// send latin1, which is this code page, instead of its own default.
					if (d.ServerVariables.ContainsKey("character_set_client"))
						d.SendCommand(Protocol.QUERY, "SET NAMES latin1", null);
				}		
				else
				{
					// get character for connection
					if (d.ServerVariables.ContainsKey("character_set"))
					{
						// Example: "cp1251" maps to 1251 in GetCharacterEncoding; if the platform
						// cannot supply that code page, GetEncoding throws NotSupportedException
						// and the default code page is used.
						m_CharacterSet = (string) d.ServerVariables["character_set"];
						try
						{
							m_Encoding = System.Text.Encoding.GetEncoding( GetCharacterEncoding( m_CharacterSet ) );
						}
						catch ( NotSupportedException )
						{
							m_Encoding = System.Text.Encoding.GetEncoding( DefaultCodePage );
						}
					}	
					else
					{
						// With no character_set variable the name is left blank and the default
						// code page is used.
						m_CharacterSet = "";
						m_Encoding = System.Text.Encoding.GetEncoding( DefaultCodePage );
					}
				}
				// this will reset the maxBufferSize that we change for create db and other queries that
				// do not conform to the size of our connection string
				d.ResetMaxBuf();
			}

			/// <summary>
			/// Maps a server character set name to a code page number for Encoding.GetEncoding.
			/// Several names share one page, for example both "gb2312" and "gbk" give 936. The
			/// match is case-sensitive, so "CP1251" or any unknown name returns DefaultCodePage.
			/// </summary>
			internal int GetCharacterEncoding( string MySqlEncoding)
			{
				int result = 0;

				if (MySqlEncoding.Equals("cp1251"))
					result = 1251;
				else if (MySqlEncoding.Equals("koi8_ru"))
					result = 20866;
				else if (MySqlEncoding.Equals("gb2312") || MySqlEncoding.Equals("gbk"))
					result = 936;
				else if (MySqlEncoding.Equals("sjis"))
					result = 932;
				else if (MySqlEncoding.Equals("latin2"))
					result = 28592;
				else if (MySqlEncoding.Equals("hebrew"))
					result = 28598;
				else if (MySqlEncoding.Equals("koi8_ukr"))
					result = 21866;
				else if (MySqlEncoding.Equals("win1251ukr") || MySqlEncoding.Equals("win1251"))
					result = 1251;
				else if (MySqlEncoding.Equals("greek"))
					result = 1253;
				else if (MySqlEncoding.Equals("cp1257") || MySqlEncoding.Equals("estonia"))
					result = 1257;
				else if (MySqlEncoding.Equals("cp1254"))
					result = 1254;
				else if (MySqlEncoding.Equals("hungarian") || MySqlEncoding.Equals("czech") )
					result = 1250;
				else if (MySqlEncoding.Equals("latin1"))
					result = DefaultCodePage;
				else
					result = DefaultCodePage;

				return result;
			}

			/// <summary>
			/// An unrecognised value gives Unspecified; if the variable is absent, the level set
			/// before is kept.
			/// </summary>
			private void CheckTransactionIsolationLevel( DbComm d)
			{
				string val = (string) d.ServerVariables["transaction_isolation"];

				if (val != null)
				{
					if (val.Equals("READ-UNCOMMITTED"))
						m_IsolationLevel = IsolationLevel.ReadUncommitted;
					else if (val.Equals("READ-COMMITTED"))
						m_IsolationLevel = IsolationLevel.ReadCommitted;
					else if (val.Equals("REPEATABLE-READ"))
						m_IsolationLevel = IsolationLevel.RepeatableRead;
					else if (val.Equals("SERIALIZABLE"))
						m_IsolationLevel = IsolationLevel.Serializable;
					else	// we don't recognize the isolation level that the server provided so we'll report
							// that the isolation level is unspecified
						m_IsolationLevel = IsolationLevel.Unspecified;
				}				
			}


			/// <summary>
			/// A ping is used on servers with m_UseFastPing, otherwise a SELECT 1 round trip. Any
			/// exception on the way returns false, never an error.
			/// </summary>
			private bool IsDatabaseAlive() 
			{
				bool retVal=false;

				try
				{
					if (m_UseFastPing) 
						m_DbComm.SendCommand(DbComm.CommandSet.Ping, null, null);
					else
					{
						MySqlCommand cmd = new MySqlCommand("SELECT 1", this);
						MySqlDataReader dr = (MySqlDataReader) cmd.ExecuteReader();
						while (dr.Read()) {}
						dr.Close();
					}
					retVal = true;
				} catch (Exception) 
				{
					retVal = false;
				}
				return retVal;
			}

			/// <summary>
			/// Runs only in Open state and switches to Executing for the query. The result list is
			/// read by position: rows updated at index 0, last insert ID at 1, and the server
			/// message at 2.
			/// </summary>
			internal System.Collections.ArrayList ExecuteNonQuery( MySqlCommand cmd )
			{
				System.Collections.ArrayList qresult;

				try
				{
					if (m_State == ConnectionState.Open)
					{
						m_PreviousState = m_State;
						// Setup statements of a transaction that is still starting skip the guard
						// check.
						if ( m_CurrentTransaction != null && !m_CurrentTransaction.IsInitializing )
						{
							// make sure all is well for guarded transactions
							if( m_CurrentTransaction.IsGuardedTransaction && !AllowInGuardedTransaction( cmd ) )
							{
								// The transaction is rolled back before the exception, so the
								// caller does not need to roll it back again.
								m_CurrentTransaction.Rollback();
								throw( new InvalidOperationException("This command is executing inside of a guarded transaction, and the table does not permit transactions.  The transaction has been rolled back.") );
							} 
						}
						
						// Set only after the guard check, because that check runs its own SHOW
						// TABLE STATUS reader, which ExecuteReader accepts only in Open or
						// Connecting state.
						m_State = ConnectionState.Executing;
						qresult = m_DbComm.SqlQuery(cmd.ExecuteText, m_MaxRows);

						if( m_Logging )
						{
							// Logging errors are swallowed so they never fail a command that has
							// already run.
							try
							{
								// log the sql executed
								StringBuilder message = new StringBuilder();
								message.Append("dbProvider(").Append(DateTime.Now).Append("):  executed command <<").Append( cmd.ExecuteText );
								message.Append(">>, rows updated=").Append(qresult[0]);
								message.Append(", last insert ID=").Append(qresult[1]);
								// An empty server message is left out of the log line.
								if( (string) qresult[2] != "" )
								{
									message.Append(", server response=").Append(qresult[2]);
								}
								m_LoggingStreamWriter.WriteLine( message.ToString() );								
							}
							catch { }
						}

						m_State = m_PreviousState;
					}
					else
					{
						throw ( new InvalidOperationException("This connection is not in the correct state to execute this non-query.") );
					}
				}
				catch
				{
					// Only a command that got as far as Executing has a state to restore.
					if (m_State == ConnectionState.Executing)
						m_State = m_PreviousState;
					throw;
				}

				return qresult;
			}

			/// <summary>
			/// Leaves the state at Fetching. Rows then come from NextReaderRow, and ReaderClosed
			/// must run to restore the earlier state. Connecting is allowed so that
			/// CreateConnection can read SHOW VARIABLES while Open is still in progress.
			/// </summary>
			internal System.Collections.ArrayList ExecuteReader( MySqlCommand cmd )
			{
				System.Collections.ArrayList qresult;

				if (m_State == ConnectionState.Open || m_State == ConnectionState.Connecting)
				{
					m_PreviousState = m_State;
					m_State = ConnectionState.Fetching;
					qresult = m_DbComm.SqlQuery(cmd.ExecuteText, m_MaxRows);
				}
				else
				{
					throw ( new InvalidOperationException("This connection is not in the correct state to execute this reader.") );
				}

				return qresult;
			}

			/// <summary>
			/// A result with no columns gets an empty DataTable, and the link is not read.
			/// </summary>
			internal DataTable GetReaderSchema( int ColumnCount )
			{
				if (ColumnCount > 0)
					return m_DbComm.GetSchema(ColumnCount);
				else
					return ( new DataTable() );
			}

			/// <summary>
			/// Rows can be read only between ExecuteReader and ReaderClosed.
			/// </summary>
			internal byte[][] NextReaderRow( int ColumnCount )
			{
				if (m_State == ConnectionState.Fetching)
					return m_DbComm.NextRow(ColumnCount);
				else
					throw ( new InvalidOperationException("This connection is not presently executing a data reader."));
			}

			/// <summary>
			/// Puts back the state saved by ExecuteReader; with CloseConnection set, the whole
			/// connection is closed too.
			/// </summary>
			internal void ReaderClosed( MySqlDataReader r )
			{
				m_State = m_PreviousState;

				if ( m_CloseConnection )
					this.Close();
			}
		#endregion

		#region private methods
			internal void ClearAllReceived() 
			{
				m_DbComm.ClearAllReceive();
			}

			/// <summary>
			/// Statements whose table name cannot be found pass. Otherwise the table type comes
			/// from SHOW TABLE STATUS, and only InnoDB or BerkeleyDB pass; another type, or no row
			/// at all, fails. Backslashes and quotes in the name are escaped for the quoted
			/// literal, e.g. x'y is sent as 'x\'y'.
			/// </summary>
			private bool AllowInGuardedTransaction( MySqlCommand GuardedCommand )
			{
				bool retval = false;
	
				string table = GetTableName( GuardedCommand.ExecuteText );
				if( table!= null && table != "")
				{
					StringBuilder message = new StringBuilder();
					message.Append("SHOW TABLE STATUS LIKE '").Append(table.Replace("\\", "\\\\").Replace("'", "\\'")).Append("'");
					MySqlCommand c = new MySqlCommand( message.ToString(), this );
					MySqlDataReader r = (MySqlDataReader) c.ExecuteReader();
					if( r.Read() )
					{
						string table_type = r.GetString(1);
						if( table_type.Equals("InnoDB") || table_type.Equals("BerkeleyDB"))
							retval = true;
						else
							retval = false;
					}
					else
					{
						// we couldn't read the data, so we'll default to returning false
						retval = false;
					}
					r.Close();
				}
				else
				{
					// if we can't determine the table name, then we're going to allow the query anyway
					retval = true;
				}
				return retval;
			}
			/// <summary>
			/// Finds the table by word position, split on single spaces and tabs. Example: "INSERT
			/// INTO t(a) VALUES(1)": word 2 is "t(a)", which is cut at "(" to "t". "DELETE FROM t"
			/// gives "t" from word 2. Any other statement gives "".
			/// </summary>
			private string GetTableName( string command )
			{
				string table_name = "";
						 
				string[] args = command.Trim().ToUpper().Split( new char[] {' ', '\t'} );
				// The table name keeps the case it is written in.
				string[] names = command.Trim().Split( new char[] {' ', '\t'} );
				if( args[0].Equals("UPDATE"))
				{
					if( !args[1].Equals("SET") )
						table_name = names[1].Trim();
				}
				else if( args[0].Equals("INSERT"))
				{
					if( !args[2].Equals("INTO") && !args[2].Equals("VALUES") )
						table_name = names[2].Trim();
					int	i = table_name.IndexOf("(");
					if( i > 0 )
						table_name = table_name.Substring( 0, i );
				}
				else if( args[0].Equals("DELETE"))
				{
					if( !args[1].Equals("FROM") )
						table_name = names[1].Trim();
					else if( !args[2].Equals("FROM") )
						table_name = names[2];
				}
				else
				{
					table_name = "";
				}
				return table_name;
			}
			/// <summary>
			/// Rebuilds the string pair by pair, dropping empty parts and ending each kept pair
			/// with ";", with PASSWORD or PWD values masked. Example: "Server=h;Pwd=x" becomes
			/// "Server=h;Pwd=*****;".
			/// </summary>
			private string GetLoggableConnectionString()
			{
				StringBuilder result = new StringBuilder();
				if( m_sConnString == null )
					return "";
				string[] pairs = m_sConnString.Split( new char[] {';'} );
				foreach( string pair in pairs )
				{
					int i = pair.IndexOf("=");
					string key = ( i >= 0 ? pair.Substring( 0, i ) : pair ).Trim().ToUpper();
					if( i >= 0 && ( key.Equals("PASSWORD") || key.Equals("PWD") ) )
						result.Append( pair.Substring( 0, i + 1 ) ).Append("*****;");
					else if( pair.Length > 0 )
						result.Append( pair ).Append(";");
				}
				return result.ToString();
			}
		#endregion

		#region IDisposable Members

				/// <summary>
				/// A using block or any call made through IDisposable reaches this method, which
				/// closes the connection through Dispose(bool).
				/// </summary>
				void IDisposable.Dispose() 
				{
					Dispose(true);
					GC.SuppressFinalize(this);
				}

				/// <summary>
				/// Closes the connection unless it is closed already, also while a reader is open.
				/// </summary>
				private void Dispose(bool disposing) 
				{
					// if we are still open, then close
					if( m_State != ConnectionState.Closed )
						this.Close();
				}
		#endregion
	}	//	MySqlConnection
}   //  renreFen.dbProvider.MySqlClient
