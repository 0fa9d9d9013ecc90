/*
 * Stores and loads rows of tblRestrictedTags, holding keyword, whisper, message, command and
 * enabled in matching fields. The constructor reads one row by keyword, and Add, Update and Delete
 * write the current field values through a caller-supplied IDbCommand. Each database method clears
 * the command's parameters before it starts and again in finally, so the shared command carries
 * nothing between calls. Writes send the two flags as True/False literals first and, if that
 * statement throws, rebuild it with 1/0 and run it once more; any failure surfaces as a wrapped
 * Exception.
 */
using System;
using System.Windows.Forms;
using System.Data;

namespace xbot
{
	/// <summary>
	/// Summary description for RestrictedTag.
	/// </summary>
	public class RestrictedTag
	{
		/// <summary>
		/// Only NONE is used in this class, as the default text of Command.
		/// </summary>
		public enum CommandEnum
		{
			KICK,
			BAN,
			NONE
		}

		public RestrictedTag()
		{
			Initialize();
		}

		/// <summary>
		/// Reads the row matching trigger; with no match every field keeps its default and Trigger
		/// stays empty, and with several matches the last row read sets the values.
		/// </summary>
		public RestrictedTag(IDbCommand DbCommand, String trigger)
		{
			Initialize();

            IDataReader myreader = null;

            try
            {
                DbCommand.Parameters.Clear();
                DbCommand.CommandText = "select * from tblRestrictedTags where keyword = @keyword;";
                AddParameter(DbCommand, "@keyword", trigger);
                myreader = DbCommand.ExecuteReader();

                while (myreader.Read())
                {
                    m_strTrigger = trigger;

                    //MySQL has no real bool field type, need to convert tinyint.
                    try
                    {
                        // A string such as 1 or 0 makes Convert.ToBoolean throw FormatException,
                        // sending both fields to GetInt16 below, where any nonzero value becomes
                        // true.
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
            catch (Exception e)
            {
                // The reader is still closed and the parameters cleared in finally after this is
                // thrown.
                throw new Exception("Failed to intialize RestrictedTag object.", e);
            }
            finally
            {
                //dispose the data reader
                if (myreader != null)
                    myreader.Close();
                DbCommand.Parameters.Clear();
            }
		}

		/// <summary>
		/// The placeholder name must match one in CommandText exactly.
		/// </summary>
		private static void AddParameter(IDbCommand DbCommand, string name, object value)
		{
			IDbDataParameter param = DbCommand.CreateParameter();
			param.ParameterName = name;
			param.Value = value;
			DbCommand.Parameters.Add(param);
		}

		private void Initialize()
		{
			m_strTrigger = String.Empty;
			m_boolWhisper = false;
			m_strMessage = String.Empty;
			m_strCommand = RestrictedTag.CommandEnum.NONE.ToString();
			m_boolEnabled = true;
		}

		/// <summary>
		/// Inserts a new row from the current values; Trigger should be set first, as an empty
		/// string would otherwise be sent as the keyword.
		/// </summary>
		public void Add(IDbCommand DbCommand)
		{
			String DbTrigger = m_strTrigger;
			String DbMessage = m_strMessage;

			try
			{
				try
				{
					DbCommand.Parameters.Clear();
					// Boolean concatenation writes the text True or False, giving for example
					// values(@keyword, False, @message, @command, True).
					DbCommand.CommandText="insert into tblRestrictedTags " +
						"(keyword, whisper, message, command, enabled) values(" + 
						"@keyword, " + m_boolWhisper + ", @message" +
						", @command, " + m_boolEnabled + ");";
					AddParameter(DbCommand, "@keyword", DbTrigger);
					AddParameter(DbCommand, "@message", DbMessage);
					AddParameter(DbCommand, "@command", m_strCommand);

					DbCommand.ExecuteNonQuery();
				}
				catch //sqlserver needs different text for boolean vals
				{
					// Reached after any exception from the first attempt; the statement is rebuilt
					// with 1/0 literals and its parameters are added again after clearing.
					string sqlserverenabled = "";
					string sqlserverwhisper = "";

					if (m_boolEnabled)
						sqlserverenabled = "1"; 
					else 
						sqlserverenabled = "0";
					if (m_boolWhisper) 
						sqlserverwhisper = "1";	
					else 
						sqlserverwhisper = "0";

					DbCommand.Parameters.Clear();
					DbCommand.CommandText="insert into tblRestrictedTags " +
						"(keyword, whisper, message, command, enabled) values(" + 
						"@keyword, " + sqlserverwhisper + ", @message" +
						", @command, " + sqlserverenabled + ");";
					AddParameter(DbCommand, "@keyword", DbTrigger);
					AddParameter(DbCommand, "@message", DbMessage);
					AddParameter(DbCommand, "@command", m_strCommand);

					DbCommand.ExecuteNonQuery();
				}
			}
			catch(Exception e)
			{
				// Only the retry's failure is reported; the first exception is not kept.
				throw new Exception("Failed to add Restricted Tag.",e);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}
		}

		/// <summary>
		/// Matches on oldkeyword so the keyword itself can change; to keep it, pass the current
		/// Trigger. Zero matched rows is not treated as an error.
		/// </summary>
		public void Update(IDbCommand DbCommand, String oldkeyword)
		{
			String DbTrigger = m_strTrigger;
			String DbMessage = m_strMessage;

			try
			{
				try
				{
					DbCommand.Parameters.Clear();
					DbCommand.CommandText="update tblRestrictedTags set " +
						"keyword=@keyword, whisper=" + 
						m_boolWhisper + ", message=@message" + 
						", command=@command, enabled=" + 
						m_boolEnabled + " where keyword = @oldkeyword;";
					AddParameter(DbCommand, "@keyword", DbTrigger);
					AddParameter(DbCommand, "@message", DbMessage);
					AddParameter(DbCommand, "@command", m_strCommand);
					AddParameter(DbCommand, "@oldkeyword", oldkeyword);

					DbCommand.ExecuteNonQuery();
				}
				catch //sqlserver needs different text for boolean vals
				{
					string sqlserverenabled = "";
					string sqlserverwhisper = "";

					if (m_boolEnabled)
						sqlserverenabled = "1"; 
					else 
						sqlserverenabled = "0";
					if (m_boolWhisper) 
						sqlserverwhisper = "1";	
					else 
						sqlserverwhisper = "0";

					DbCommand.Parameters.Clear();
					DbCommand.CommandText="update tblRestrictedTags set " +
						"keyword=@keyword, whisper=" + 
						sqlserverwhisper + ", message=@message" + 
						", command=@command, enabled=" + 
						sqlserverenabled + " where keyword = @oldkeyword;";
					AddParameter(DbCommand, "@keyword", DbTrigger);
					AddParameter(DbCommand, "@message", DbMessage);
					AddParameter(DbCommand, "@command", m_strCommand);
					AddParameter(DbCommand, "@oldkeyword", oldkeyword);

					DbCommand.ExecuteNonQuery();
				}
			}
			catch(Exception e)
			{
				throw new Exception("Failed to update Restricted Tag.",e);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}
		}

		/// <summary>
		/// Deletes by the current Trigger alone, so every row with that keyword is removed.
		/// </summary>
		public void Delete(IDbCommand DbCommand)
		{
			String DbTrigger = m_strTrigger;
			
			try
			{
				DbCommand.Parameters.Clear();
				DbCommand.CommandText="delete from tblRestrictedTags where " +
										"keyword = @keyword;";
				AddParameter(DbCommand, "@keyword", DbTrigger);

				DbCommand.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw new Exception("Failed to delete Restricted Tag.",e);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}
		}

		/// <summary>
		/// Trigger doubles as the row key that Update and Delete match on.
		/// </summary>
		private String m_strTrigger;
		private Boolean m_boolWhisper;
		private String m_strMessage;
		private String m_strCommand;
		private Boolean m_boolEnabled;
        //public accessors
        public String Trigger
        {
            set { m_strTrigger = value; }
            get { return m_strTrigger; }
        }
        public Boolean Whisper
        {
            set { m_boolWhisper = value; }
            get { return m_boolWhisper; }
        }
        public String Message
        {
            set { m_strMessage = value; }
            get { return m_strMessage; }
        }
        public String Command
        {
            set { m_strCommand = value; }
            get { return m_strCommand; }
        }
        public Boolean Enabled
        {
            set { m_boolEnabled = value; }
            get { return m_boolEnabled; }
        }

	}
}
