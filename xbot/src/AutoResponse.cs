/*
 * Maps one row of tblAutoResponses (keyword, whisper, message, command, enabled) to an object and
 * writes it back. The loading constructor, Add, Update and Delete each take an IDbCommand from the
 * caller. Each one clears the command's parameters, binds values through AddParameter and runs one
 * statement. It clears the parameters again in finally, so the shared command is left empty for
 * the next caller. Failures are rethrown wrapped in an Exception with a short message. On writes,
 * the two boolean columns are first sent as True/False literals; if the database rejects that, the
 * statement is retried with 1/0.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using DbInterfaces;

namespace xbot
{

	/// <summary>
	/// Summary description for AutoResponse.
	/// </summary>
	public class AutoResponse
	{
		private string m_strTrigger;
		private bool m_boolWhisper;
		private string m_strMessage;
		private string m_strCommand;
		private bool m_boolEnabled;

		public string Trigger
		{
			get
			{
				return m_strTrigger;
			}
			set
			{
				m_strTrigger = value;
			}
		}

		public bool Whisper
		{
			get
			{
				return m_boolWhisper;
			}
			set
			{
				m_boolWhisper = value;
			}
		}

		public string Message
		{
			get
			{
				return m_strMessage;
			}
			set
			{
				m_strMessage = value;
			}
		}

		public string Command
		{
			get
			{
				return m_strCommand;
			}
			set
			{
				m_strCommand = value;
			}
		}

		public bool Enabled
		{
			get
			{
				return m_boolEnabled;
			}
			set
			{
				m_boolEnabled = value;
			}
		}

		/// <summary>
		/// Command is kept as a string, so Initialize stores the NONE member's name rather than its
		/// number.
		/// </summary>
		public enum CommandEnum
		{
			KICK = 0,
			BAN = 1,
			NONE = 2
		}

		public AutoResponse()
		{
			Initialize();
		}

		/// <summary>
		/// This method gets the data for the given trigger.
		/// </summary>
		/// <param name="DbCommand"></param>
		/// <param name="trigger"></param>
		public AutoResponse(IDbCommand DbCommand, string trigger)
		{
			// Defaults are set first. When no row matches the keyword, the object keeps them and
			// Trigger stays empty.
			Initialize();
			IDataReader myreader = null;
			try
			{
				DbCommand.Parameters.Clear();
				DbCommand.CommandText = "select * from tblAutoResponses where keyword = " + AddParameter(DbCommand, "keyword", trigger) + ";";
				myreader = DbCommand.ExecuteReader();

				// If several rows share the keyword, each row overwrites the fields and the last
				// one read wins.
				while (myreader.Read())
				{
					m_strTrigger = trigger;

					//booleans may come back as text or as numbers depending on the database
					try
					{
						// Convert.ToBoolean on text accepts only True/False forms. A column that
						// comes back as "1" throws FormatException here and falls to the Int16
						// read below, where 1 becomes true and 0 false. Both fields are read again
						// in the catch, even if only the second one failed.
						m_boolWhisper = Convert.ToBoolean(myreader["whisper"].ToString());
						m_boolEnabled = Convert.ToBoolean(myreader["enabled"].ToString());
					}
					catch
					{
						m_boolWhisper = Convert.ToBoolean(myreader.GetInt16(myreader.GetOrdinal("whisper")));
						m_boolEnabled = Convert.ToBoolean(myreader.GetInt16(myreader.GetOrdinal("enabled")));
					}

					m_strMessage = myreader["message"].ToString();
					m_strCommand = myreader["command"].ToString();
				}
			}
			catch (Exception MyEx)
			{
				throw new Exception("Failed to intialize AutoResponse object.",MyEx);
			}
			finally
			{
				// The reader is closed on every path, including when the wrapping exception is
				// thrown.
				if (myreader != null) myreader.Close();
				DbCommand.Parameters.Clear();
			}
		}

		private void Initialize()
		{
			m_strTrigger = string.Empty;
			m_boolWhisper = false;
			m_strMessage = string.Empty;
			m_strCommand = AutoResponse.CommandEnum.NONE.ToString();
			m_boolEnabled = true;
		}

		internal static string AddParameter(IDbCommand DbCommand, string name, object value)
		{
			IDbDataParameter param = DbCommand.CreateParameter();
			param.ParameterName = "@" + name;
			param.Value = value ?? DBNull.Value;
			DbCommand.Parameters.Add(param);
			return DbSelector.ConnectionType == DbSelector.ConnectionTypeEnum.OleDB ? "?" : "@" + name;
		}

		/// <summary>
		/// This method adds an AutoResponse to the database.
		/// </summary>
		/// <param name="DbCommand"></param>
		public void Add(IDbCommand DbCommand)
		{
			
			string abkeyword = m_strTrigger;
			string abmessage = m_strMessage;
			// A null Command is stored as an empty string.
			string abcommand = m_strCommand ?? "";

			try
			{
				try
				{
					DbCommand.Parameters.Clear();
					// The booleans are spliced into the text as bool.ToString(), which gives True
					// or False, rather than bound as parameters.
					DbCommand.CommandText = "insert into tblAutoResponses (keyword, whisper, message, command, enabled) values(" + AddParameter(DbCommand, "keyword", abkeyword) + ", " + m_boolWhisper + ", " + AddParameter(DbCommand, "message", abmessage) + ", " + AddParameter(DbCommand, "command", abcommand) + ", " + m_boolEnabled + ");";
					DbCommand.ExecuteNonQuery();
				}
				catch
				{
					// This retry is for databases that reject True/False literals: it runs the
					// same insert with 1 and 0. If the retry also fails, the outer catch wraps the
					// retry's exception, not the first one.
					string abenabled = "";
					string abwhisper = "";

					if (m_boolEnabled)
						abenabled = "1";
					else 
						abenabled = "0";

					if (m_boolWhisper)
						abwhisper = "1";
					else 
						abwhisper = "0";

					DbCommand.Parameters.Clear();
					DbCommand.CommandText = "insert into tblAutoResponses (keyword, whisper, message, command, enabled) values(" + AddParameter(DbCommand, "keyword", abkeyword) + ", " + abwhisper + ", " + AddParameter(DbCommand, "message", abmessage) + ", " + AddParameter(DbCommand, "command", abcommand) + ", " + abenabled + ");";
					DbCommand.ExecuteNonQuery();
				}
			}
			catch(Exception MyEx)
			{
				throw new Exception("Failed to add Auto Response.",MyEx);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}
		}

		/// <summary>
		/// This method updates an AutoResponse in the database.
		/// </summary>
		/// <param name="DbCommand"></param>
		public void Update(IDbCommand DbCommand,string oldkeyword)
		{
			
			string abnewkeyword = m_strTrigger;
			string abmessage = m_strMessage;
			string abcommand = m_strCommand ?? "";

			try
			{
				try
				{
					DbCommand.Parameters.Clear();
					// Parameters are added in placeholder order (newkeyword, message, command,
					// oldkeyword), which OleDB's positional ? requires. When oldkeyword equals
					// Trigger the row is updated in place; otherwise the matching row is renamed
					// to Trigger.
					DbCommand.CommandText = "update tblAutoResponses set keyword=" + AddParameter(DbCommand, "newkeyword", abnewkeyword) + ", whisper=" + m_boolWhisper + ", message=" + AddParameter(DbCommand, "message", abmessage) + ", command=" + AddParameter(DbCommand, "command", abcommand) + ", enabled=" + m_boolEnabled + " where keyword = " + AddParameter(DbCommand, "oldkeyword", oldkeyword) + ";";
					DbCommand.ExecuteNonQuery();
				}
				catch
				{
					// Same 1/0 retry as in Add.
					string abenabled = "";
					string abwhisper = "";

					if (m_boolEnabled)
						abenabled = "1";
					else 
						abenabled = "0";

					if (m_boolWhisper)
						abwhisper = "1";
					else 
						abwhisper = "0";

					DbCommand.Parameters.Clear();
					DbCommand.CommandText = "update tblAutoResponses set keyword=" + AddParameter(DbCommand, "newkeyword", abnewkeyword) + ", whisper=" + abwhisper + ", message=" + AddParameter(DbCommand, "message", abmessage) + ", command=" + AddParameter(DbCommand, "command", abcommand) + ", enabled=" + abenabled + " where keyword = " + AddParameter(DbCommand, "oldkeyword", oldkeyword) + ";";
					DbCommand.ExecuteNonQuery();
				}
			}
			catch(Exception MyEx)
			{
				throw new Exception("Failed to update Auto Response.",MyEx);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}
		}

		/// <summary>
		/// This method deletes an AutoResponse from the database.
		/// </summary>
		/// <param name="DbCommand"></param>
		public void Delete(IDbCommand DbCommand)
		{
			// Deletes every row whose keyword equals the current Trigger. With no match, no row is
			// removed.
			string abkeyword = m_strTrigger;

			try
			{
				DbCommand.Parameters.Clear();
				DbCommand.CommandText = "delete from tblAutoResponses where keyword = " + AddParameter(DbCommand, "keyword", abkeyword) + ";";
				DbCommand.ExecuteNonQuery();
			}
			catch(Exception MyEx)
			{
				throw new Exception("Failed to delete Auto Response.",MyEx);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}
		}

	}
}
