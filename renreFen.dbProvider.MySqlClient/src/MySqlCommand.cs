/*
 * Builds SQL text from a command's text and parameters and runs it through its MySqlConnection,
 * exposing the standard IDbCommand surface. Each Execute method checks the text against
 * IsBlockedCommand and the connection state, then calls SubstituteParameters to build
 * m_ExecuteText, which the connection reads through ExecuteText. SubstituteParameters formats each
 * value as a SQL literal and ReplaceParameter writes it into the text outside quoted sections.
 * Counts, insert id and server message from the last ExecuteNonQuery are kept in fields for the
 * read-only properties.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.Collections;
using System.Resources;
using System.Data.Common;
using System.Data;
using System.ComponentModel;


namespace renreFen.dbProvider.MySqlClient
{
	[DesignerCategoryAttribute("Code")]
	public sealed class MySqlCommand : Component, IDbCommand, IDisposable
	{
		private MySqlConnection m_connection;
		private string m_sCmdText;
		private string m_ExecuteText;


		private MySqlTransaction m_txn = null;
		private UpdateRowSource  m_updatedRowSource = UpdateRowSource.None;


		private MySqlParameterCollection m_parameters = new MySqlParameterCollection();
		private int m_CommandTimeout = 0;
		private CommandType m_CommandType = CommandType.Text;

		// Summary results of executing this command
		private int m_RowsUpdated = 0;
		/// <summary>
		/// Set only by ExecuteNonQuery; the reader paths leave this and the other two summary
		/// fields unchanged.
		/// </summary>
		private int m_LastInsertID = 0;
		private string m_ServerInfo = "";



		public MySqlCommand(){}

		public MySqlCommand(string cmdText) 
		{ 
			this.m_sCmdText=cmdText; 
		}

		public MySqlCommand(string cmdText, MySqlConnection connection)
		{ 
			this.m_sCmdText=cmdText; 
			this.m_connection=connection; 
		}

		public MySqlCommand(string cmdText, MySqlConnection connection,MySqlTransaction txn)
		{ 
			this.m_sCmdText=cmdText; 
			this.m_connection=connection; 
			this.m_txn = txn;
		}
	

		public String CommandText
		{
			set{m_sCmdText=value;}
			get{return m_sCmdText;}
		}
		internal string ExecuteText
		{
			get{return m_ExecuteText;}
		}

		public int CommandTimeout
		{
			set{m_CommandTimeout=value;}
			get{return m_CommandTimeout;}
		}
		

		public CommandType CommandType
		{
			set{m_CommandType=value;}
			get{return m_CommandType;}
		}


		public IDbConnection Connection
		{
			get { return m_connection; }
			set
			{
				// Switching to a different connection drops the transaction.
				if(m_connection != value)
					this.Transaction = null;
				m_connection = (MySqlConnection)value; 
			}
		}


		public MySqlParameterCollection Parameters
		{
      get {	return m_parameters; }
		}
    


		IDataParameterCollection IDbCommand.Parameters
		{ 
			get { return this.Parameters; }
		}


		public IDbTransaction Transaction 
		{
			get { return m_txn; }
			set {  m_txn = (MySqlTransaction) value;}
		}



		public UpdateRowSource UpdatedRowSource
		{
			set{m_updatedRowSource=value;}
			get{return m_updatedRowSource;}
		}

		public int RowsUpdated
		{
			get{return m_RowsUpdated;}
		}

		public int LastInsertID
		{
			get { return m_LastInsertID;}
		}

		public string ServerMessage
		{
			get{return m_ServerInfo;}
		}

		internal bool IsBlockedCommand
		{ 
			get
			{
				bool retVar;

				if(this.m_txn != null)
					retVar = false;
				else
				{
					// The "~~" prefix puts any keyword found at index 2 or later, so a test of > 0
					// means "contains anywhere". For example "commit" becomes "~~COMMIT", COMMIT
					// is found at 2 and the command is blocked, while "BEGIN; SELECT 1" is not
					// blocked because the SELECT test comes first.
					string val = "~~"+this.m_sCmdText.ToUpper(); 
					if(val.IndexOf("SELECT")>0 || val.IndexOf("UPDATE")>0 || val.IndexOf("INSERT")>0 ||
						val.IndexOf("DELETE")>0 || val.IndexOf("SET")>0 || val.IndexOf("ALTER")>0 || val.IndexOf("CREATE")>0	)
						retVar= false;
					else if(val.IndexOf("BEGIN")>0 || val.IndexOf("COMMIT")>0 || val.IndexOf("ROLLBACK")>0 )
						retVar= true;
					else 
						retVar= false;
				}
				return retVar;
			}
		}

		public void Cancel()
		{
			throw new NotSupportedException();
		}

		public IDbDataParameter CreateParameter()
		{
			return new MySqlParameter();
		}



		public int ExecuteNonQuery()
		{
			if(this.IsBlockedCommand)
				throw new NotSupportedException("Transaction commands must be executed through the " +
					"MySqlConnection.BeginTransaction() method.");

			// Because && binds tighter than ||, this throws when the connection is null or when it
			// is neither Open nor Connecting.
			if(this.m_connection==null || this.m_connection.State != ConnectionState.Open && 
				this.m_connection.State != ConnectionState.Connecting)
				throw new InvalidOperationException("Connection must valid and open");

			SubstituteParameters();
			ArrayList resInfo   = this.m_connection.ExecuteNonQuery(this);
			// The connection's result list is read by position: row count, last insert id, server
			// message.
			this.m_RowsUpdated = (int)resInfo[0];
			this.m_LastInsertID = (int)resInfo[1];
			this.m_ServerInfo   = (string)resInfo[2];
			return this.m_RowsUpdated;
		}



		public IDataReader ExecuteReader()
		{
			if(this.m_connection==null || this.m_connection.State != ConnectionState.Open && 
				this.m_connection.State != ConnectionState.Connecting)
				throw new InvalidOperationException("Connection must valid and open");

			return ExecuteReader(CommandBehavior.Default);
		}


		public IDataReader ExecuteReader(CommandBehavior behavior)
		{
			if(this.IsBlockedCommand)
				throw new NotSupportedException("Transaction commands must be executed through the " +
					"MySqlConnection.BeginTransaction() method.");

			if(this.m_connection==null || this.m_connection.State != ConnectionState.Open && 
				this.m_connection.State != ConnectionState.Connecting)
				throw new InvalidOperationException("Connection must valid and open");

			// The flag is set only when behavior equals CloseConnection exactly; any other value
			// clears it.
			if(behavior==CommandBehavior.CloseConnection)
				this.m_connection.CloseConnection=true;
			else
				this.m_connection.CloseConnection=false;

			SubstituteParameters();
			ArrayList resInfo   = this.m_connection.ExecuteReader(this);
			// The fourth entry of the result list is the column count; the reader is built from
			// the schema for those columns plus the first entry.
			DataTable dt     = this.m_connection.GetReaderSchema((int)resInfo[3]);
			MySqlDataReader rdr  = new MySqlDataReader(dt, this.m_connection,(int)resInfo[0]);
			return rdr;
		}





		public object ExecuteScalar()
		{
			if(this.IsBlockedCommand)
				throw new NotSupportedException("Transaction commands must be executed through the " +
					"MySqlConnection.BeginTransaction() method.");

			if(this.m_connection==null || this.m_connection.State != ConnectionState.Open && 
				this.m_connection.State != ConnectionState.Connecting)
				throw new InvalidOperationException("Connection must valid and open");

			SubstituteParameters();
			ArrayList resInfo    = this.m_connection.ExecuteReader(this);
			DataTable dt      = this.m_connection.GetReaderSchema((int)resInfo[3]);
			MySqlDataReader dr    = new MySqlDataReader(dt, this.m_connection,(int)resInfo[0]);
			object retValue;

			// Only the first column of the first row is returned, or null for an empty result; the
			// reader is closed either way.
			if(dr.Read())
				retValue = dr.GetValue(0);
			else
				retValue = null;
			dr.Close();
			return retValue;
		}


		private void SubstituteParameters()
		{
			// Each run starts again from CommandText, so replacements from an earlier run never
			// carry over.
			m_ExecuteText = m_sCmdText;
			if(m_parameters.Count > 0)
			{
				m_parameters.Sort(new MySqlParameterComparer());
				for(int i = m_parameters.Count-1; i>=0; i--)
				{
					MySqlParameter parameter = (MySqlParameter)m_parameters[i];
					StringBuilder oParmValue= new StringBuilder();
					// A null or DBNull value becomes NULL only when the parameter is nullable;
					// otherwise it falls through to the type switch below.
					if(parameter.IsNullable && (parameter.Value == null || parameter.Value.GetType()==typeof(DBNull)))
						ReplaceParameter(parameter.ParameterName, "NULL");
					else
					{
						switch(parameter.DbType)
						{
							case DbType.String:
								string sParmV = Convert.ToString(parameter.Value);
								// Backslashes are doubled before quotes are escaped; in the other
								// order the backslash added for each quote would be doubled too.
								// For example it's becomes 'it\'s'.
								sParmV = sParmV.Replace("\\","\\\\").Replace("'","\\'");
								oParmValue.Append("'").Append(sParmV);
								oParmValue.Append("'");
								ReplaceParameter(parameter.ParameterName, oParmValue.ToString());
								break;
							case DbType.DateTime:
							case DbType.Date:
							case DbType.Time:
								DateTime oDate = DateTime.Parse(Convert.ToString(parameter.Value));
								// Writes year-month-day hour:minute:second.millis; only the
								// milliseconds are padded, so 5 ms gives ".005" while a minute of
								// 7 stays "7".
								oParmValue.Append("'").Append(oDate.Year).Append("-");
								oParmValue.Append(oDate.Month).Append("-").Append(oDate.Day);
								oParmValue.Append(" ").Append(oDate.Hour).Append(":");
								oParmValue.Append(oDate.Minute).Append(":").Append(oDate.Second);
								oParmValue.Append(".").Append(oDate.Millisecond.ToString("000"));
								oParmValue.Append("'");
								ReplaceParameter(parameter.ParameterName, oParmValue.ToString());
								break;
							case DbType.Binary:
								byte[] b = (byte[])parameter.Value;
								oParmValue.Append("'").Append(EncodeBytes(b));
								oParmValue.Append("'");
								ReplaceParameter(parameter.ParameterName, oParmValue.ToString());
								break;
							default:
								object oValue = parameter.Value;
								// Numbers and bools are written bare in invariant culture so the
								// decimal separator is always a dot; a bool is written as
								// Convert.ToString gives it.
								if(IsNumericValue(oValue))
									ReplaceParameter(parameter.ParameterName, Convert.ToString(oValue, System.Globalization.CultureInfo.InvariantCulture));
								else
								{
									string sOtherV = Convert.ToString(oValue);
									sOtherV = sOtherV.Replace("\\","\\\\").Replace("'","\\'");
									oParmValue.Append("'").Append(sOtherV);
									oParmValue.Append("'");
									ReplaceParameter(parameter.ParameterName, oParmValue.ToString());
								}
								break;
						}
					}
				}
			}
		}



		/// <summary>
		/// Writes a value in place of a parameter name outside quoted text, so a value written
		/// earlier is left as it is. An unnamed parameter ("?") takes the last ? outside quoted
		/// text; the walk from the end of the sorted list reaches unnamed parameters last to first,
		/// so each ? gets the value bound for it.
		/// </summary>
		private void ReplaceParameter(string name, string value)
		{
			int last = -1;
			char quote = '\0';
			for (int i = 0; i < m_ExecuteText.Length; i++)
			{
				char c = m_ExecuteText[i];
				if (quote != '\0')
				{
					// Inside quotes a backslash skips the next character, so an escaped quote does
					// not end the quoted section.
					if (c == '\\')
						i++;
					else if (c == quote)
						quote = '\0';
				}
				else if (c == '\'' || c == '"' || c == '`')
					quote = c;
				else if (name == "?" && c == '?')
					last = i;
				else if (name != "?" && String.CompareOrdinal(m_ExecuteText, i, name, 0, name.Length) == 0)
				{
					m_ExecuteText = m_ExecuteText.Substring(0, i) + value + m_ExecuteText.Substring(i + name.Length);
					// The loop's own increment then lands just past the inserted value, so text
					// inside the value is never scanned again or replaced.
					i += value.Length - 1;
				}
			}
			// The unnamed marker is replaced after the scan, so the saved index still points at
			// the right ?.
			if (last != -1)
				m_ExecuteText = m_ExecuteText.Substring(0, last) + value + m_ExecuteText.Substring(last + 1);
		}



		private static bool IsNumericValue(object v)
		{
			return v is sbyte || v is byte || v is short || v is ushort ||
				v is int || v is uint || v is long || v is ulong ||
				v is float || v is double || v is decimal || v is bool;
		}



		private string EncodeBytes(byte[] b)
		{ 
			int len = b.Length;
			int pos = 0;
			// Each input byte becomes at most two output bytes, so twice the length always
			// suffices.
			byte[] b2 = new byte[len*2];
			for(int i=0;i<len;i++)
			{
				switch(b[i])
				{
					// Zero, single quote, double quote and backslash are each written as a
					// backslash pair; for example bytes 0x41, 0x00 become the three characters A,
					// backslash, 0.
					case 0:
						b2[pos++] = (byte)'\\';
						b2[pos++] = (byte)'0';
						break;
					case (byte)'\'':
						b2[pos++] = (byte)'\\';
						b2[pos++] = (byte)'\'';
						break;
					case (byte)'"':
						b2[pos++] = (byte)'\\';
						b2[pos++] = (byte)'"';
						break;
					case (byte)'\\':
						b2[pos++] = (byte)'\\';
						b2[pos++] = (byte)'\\';
						break;
					default:
						b2[pos++]=b[i];
						break;
				}
			}
			char[] c = new char[pos];
			// Array.Copy widens each byte to one char, so byte values above 127 become the chars
			// with those code points.
			System.Array.Copy(b2,0,c,0,pos);
			return new string(c);
		}


		public void Prepare()
		{
			throw new NotSupportedException();
		}


		void IDisposable.Dispose()
		{
			this.Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing)
		{
		}
	}
}
