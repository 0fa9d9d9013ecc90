/*
 * Maps rows of tblPermittedTags to PermittedTag objects and writes them back, and reads or deletes
 * rows of tblReport through Report. Every method takes a caller-owned IDbCommand and sets its
 * CommandText before executing it. The tag methods also clear its parameters before and after use,
 * so one command can be shared across calls. Tag writes first send whisper and enabled as
 * True/False literals and, if that statement throws, rebuild it with 1/0 and run it once more.
 * Failures are rethrown as a new Exception whose InnerException holds the cause.
 */
using System;
using System.Windows.Forms;
using System.Collections;
using System.Data;

namespace xbot
{
	/// <summary>
	/// Summary description for PermittedTag.
	/// </summary>
	public class PermittedTag
	{
		/// <summary>
		/// Only NONE is used here, to give Command its default text; Command is stored as a string,
		/// so it is not limited to these names.
		/// </summary>
		public enum CommandEnum
		{
			KICK,
			BAN,
			NONE
		}

		/// <summary>
		/// Creates an unsaved tag with the Initialize defaults; set Trigger and the other
		/// properties before calling Add.
		/// </summary>
		public PermittedTag()
		{
			Initialize();
		}

		/// <summary>
		/// Loads the row whose keyword equals trigger. With no match the object keeps its defaults,
		/// including an empty Trigger, which tells that case apart from a found row; with several
		/// matches the last row read sets the values.
		/// </summary>
		public PermittedTag(IDbCommand DbCommand,String trigger)
		{
			Initialize();

			IDataReader myreader = null;

			try
			{
				// Without this, parameters left by an earlier use of the shared command would be
				// sent along with @keyword.
				DbCommand.Parameters.Clear();
				DbCommand.CommandText="select * from tblPermittedTags where keyword = @keyword;";
				AddParameter(DbCommand, "@keyword", trigger);
				myreader = DbCommand.ExecuteReader();

				while(myreader.Read())
				{
					// Trigger is taken from the argument, not from the keyword column.
					m_strTrigger = trigger;
					//MySQL has no real bool field type, need to convert tinyint.
					try
					{
						// Convert.ToBoolean on a string accepts only True or False, ignoring case;
						// numeric text such as 1 throws FormatException, which sends both fields
						// to the integer path below.
						m_boolWhisper = Convert.ToBoolean(myreader["whisper"].ToString());
						m_boolEnabled = Convert.ToBoolean(myreader["enabled"].ToString());
					}
					catch
					{
						// GetInt16 reads the column as a number and any nonzero value becomes
						// true, so a stored 1 gives true and 0 gives false.
						m_boolWhisper = Convert.ToBoolean(myreader.GetInt16(myreader.GetOrdinal("whisper")));
						m_boolEnabled = Convert.ToBoolean(myreader.GetInt16(myreader.GetOrdinal("enabled")));
					}
					m_strMessage = myreader["message"].ToString();
					m_strCommand = myreader["command"].ToString();
				}
			}
			catch(Exception e)
			{
				// Any failure, including one from the fallback conversion, is wrapped here; the
				// finally block still closes the reader and clears parameters.
				throw new Exception("Failed to intialize PermittedTag object.",e);
			}
			finally
			{
				//dispose the data reader
				if (myreader != null)
					myreader.Close();
				// Leaves the shared command with no parameters for its next user.
				DbCommand.Parameters.Clear();
			}
		}

		/// <summary>
		/// Binds one named value; the name must match a placeholder in CommandText exactly.
		/// </summary>
		private static void AddParameter(IDbCommand DbCommand, string name, object value)
		{
			IDbDataParameter param = DbCommand.CreateParameter();
			param.ParameterName = name;
			param.Value = value;
			DbCommand.Parameters.Add(param);
		}

		/// <summary>
		/// A new tag is enabled and not whispered, with an empty trigger and message and the
		/// command text NONE.
		/// </summary>
		private void Initialize()
		{
			m_strTrigger = String.Empty;
			m_boolWhisper = false;
			m_strMessage = String.Empty;
			m_strCommand = PermittedTag.CommandEnum.NONE.ToString();
			m_boolEnabled = true;
		}

		/// <summary>
		/// Inserts the current values as a new row; nothing here checks whether the keyword already
		/// exists.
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
					// Concatenating a Boolean writes its ToString text, so the values clause
					// reads, for example, @keyword, True, @message, @command, False, while the
					// text fields still go through parameters.
					DbCommand.CommandText="insert into tblPermittedTags " +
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
					// Any exception from the first attempt leads here, not only a rejected
					// True/False literal; the statement is rebuilt with 1 and 0 and executed once
					// more.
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

					// Required because the first attempt already added the three parameters;
					// adding them again would duplicate the names.
					DbCommand.Parameters.Clear();
					DbCommand.CommandText="insert into tblPermittedTags " +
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
				// Only a failure of the retry reaches here, so the first attempt's exception is
				// not kept.
				throw new Exception("Failed to add Permitted Tag.",e);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}
		}

		/// <summary>
		/// Rewrites the row whose keyword equals oldkeyword with all current values, including a
		/// possibly new keyword, so renaming a tag means passing its previous Trigger as
		/// oldkeyword. Pass the current Trigger to keep the keyword. A match on no rows raises no
		/// error here.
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
					DbCommand.CommandText="update tblPermittedTags set " +
						"keyword=@keyword, whisper=" + 
						m_boolWhisper + ", message=@message" + 
						", command=@command, enabled=" + 
						m_boolEnabled + " where keyword = @oldkeyword;";
					AddParameter(DbCommand, "@keyword", DbTrigger);
					AddParameter(DbCommand, "@message", DbMessage);
					AddParameter(DbCommand, "@command", m_strCommand);
					// @oldkeyword is used only in the where clause; the other three set the
					// columns.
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
					DbCommand.CommandText="update tblPermittedTags set " +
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
				throw new Exception("Failed to update Permitted Tag.",e);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}
		}

		/// <summary>
		/// Removes every row whose keyword equals the current Trigger; the other fields play no
		/// part and stay set, so Add could restore the row.
		/// </summary>
		public void Delete(IDbCommand DbCommand)
		{
			String DbTrigger = m_strTrigger;
			
			try
			{
				DbCommand.Parameters.Clear();
				DbCommand.CommandText="delete from tblPermittedTags where " +
										"keyword = @keyword;";
				AddParameter(DbCommand, "@keyword", DbTrigger);

				DbCommand.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw new Exception("Failed to delete Permitted Tag.",e);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}
		}

		/// <summary>
		/// Trigger is the keyword column and the key that Update and Delete match on.
		/// </summary>
		private String m_strTrigger;
		private Boolean m_boolWhisper;
		private String m_strMessage;
		private String m_strCommand;
		private Boolean m_boolEnabled;
		//public accessors
		public String Trigger
		{
			set{m_strTrigger = value;}
			get{return m_strTrigger;}
		}
		public Boolean Whisper
		{
			set{m_boolWhisper = value;}
			get{return m_boolWhisper;}
		}
		public String Message
		{
			set{m_strMessage = value;}
			get{return m_strMessage;}
		}
		public String Command
		{
			set{m_strCommand = value;}
			get{return m_strCommand;}
		}
		public Boolean Enabled
		{
			set{m_boolEnabled = value;}
			get{return m_boolEnabled;}
		}

	}


    /// <summary>
	/// Summary description for Report.
	/// </summary>
	public class Report
	{
		/// <summary>
		/// Constructor.
		/// </summary>
		public Report()
		{
			Initialize();
		}

		/// <summary>
		/// Constructor for Report object. Builds reports from data mysql data reader.
		/// </summary>
		/// <param name="myreader">MySQL data reader containing the Report data.</param>
		public Report(IDataReader myreader)
		{
			// Reads the reader's current row, so the caller must already have called Read.
			// ReportDate keeps the column's ToString text, so its format depends on the provider
			// and culture.
			Initialize();

			m_intReportId = myreader.GetInt32(myreader.GetOrdinal("ReportId"));
			m_strReportedAccount = myreader["ReportedAccount"].ToString();
			m_strReportingAccount = myreader["ReportingAccount"].ToString();
			m_strReason = myreader["Reason"].ToString();
			m_strReportDate = myreader["ReportDate"].ToString();
		}

		/// <summary>
		/// Load default value in member variables.
		/// </summary>
		private void Initialize()
		{
			// -1 marks a report not loaded from the database; ReportId has no setter, so only the
			// reader constructor replaces it.
			m_intReportId = -1;
			m_strReportedAccount = "";
			m_strReportingAccount = "";
			m_strReason = "";
			// The default date is the local time at construction, formatted with the current
			// culture.
			m_strReportDate = DateTime.Now.ToString();
		}

		#region Static function
		/// <summary>
		/// Get a limited amount of recent reports.
		/// </summary>
		/// <param name="DbCommand">MySql db command object.</param>
		/// <param name="ReportsToGet">The number of recent reports to return.</param>
		/// <returns>The ArrayList of reports.</returns>
		public static ArrayList GetRecentReports(IDbCommand DbCommand, int ReportsToGet)
		{
			// With ReportsToGet at zero or below, this empty list is returned without touching the
			// database.
			ArrayList arrayReports = new ArrayList();

			//If at least one report is desired.
			if(ReportsToGet > 0)
			{
				try
				{
					//get the count of all reports
					DbCommand.CommandText = "select count(*) from tblReport;";

                    // Convert.ToInt32 accepts whichever integer type the provider returns for
                    // count(*).
                    int reportcount = Convert.ToInt32(DbCommand.ExecuteScalar());

					//If no reports, do nothing.
					if (reportcount < 1)
					{

					}
					else if (reportcount <= ReportsToGet )
					{ //if there are fewer reports than the number desired to be returned, return all reports.
						// With the count at or under the limit every row is read, in whatever
						// order the database returns them.
						DbCommand.CommandText="select * from tblReport;";
						IDataReader myreader = null;
						try
						{
							myreader = DbCommand.ExecuteReader();

							while(myreader.Read())
							{
								Report report = new Report(myreader);
								arrayReports.Add(report);
							}
						}
						catch(Exception e)
						{
							throw new Exception(e.Message,e);
						}
						finally
						{
							//close the data reader
							if (myreader != null)
								myreader.Close();
						}
					}
                    else
					{ //if there are more reports than the number desired to be returned, return the number desired.
						//newest first, as ids may have gaps where reports were deleted
						DbCommand.CommandText="select * from tblReport order by ReportId desc;";
						IDataReader myreader = null;

						try
						{
							myreader = DbCommand.ExecuteReader();

							//keep them oldest first, as the other branch returns them
							while(arrayReports.Count < ReportsToGet && myreader.Read())
							{
								// Count is tested before Read, so the reader never advances past
								// the last wanted row.
								Report report = new Report(myreader);
								// Example: with ids 1 to 10 and ReportsToGet 3, the reader yields
								// 10, 9, 8, and inserting each at index 0 leaves the list as 8, 9,
								// 10.
								arrayReports.Insert(0, report);
							}
						}
						catch(Exception e)
						{
							throw new Exception(e.Message,e);
						}
						finally
						{
							//close the data reader
							if (myreader != null)
								myreader.Close();
						}
					}
				}
				catch(Exception e)
				{
					// Failures from the count query and from either branch reach the caller under
					// this message.
					throw new Exception("Failed to get Reports from database.", e);
				}
			}
			return arrayReports;
		}
		/// <summary>
		/// Deletes all reports.
		/// </summary>
		/// <param name="DbCommand">MySql db command object.</param>
		public static void DeleteAllReports(IDbCommand DbCommand)
		{
			try
			{
				// No where clause, so every report row is removed.
				DbCommand.CommandText="delete from tblReport;";
				DbCommand.ExecuteNonQuery();
			}
			catch (Exception e)
			{
				throw new Exception("Failed to delete Reports from database.", e);
			}
		}
		/// <summary>
		/// Deletes all reports for the account specified
		/// </summary>
		/// <param name="DbCommand">MySql db command object.</param>
		/// <param name="AccountName">The account name</param>
		public static void DeleteReportsForAccount(IDbCommand DbCommand, string AccountName)
		{
			try
			{
				// Matches only the reported account; reports that AccountName filed against others
				// are kept.
				DbCommand.Parameters.Clear();
				DbCommand.CommandText="delete from tblReport where ReportedAccount = @account;";
				IDbDataParameter param = DbCommand.CreateParameter();
				param.ParameterName = "@account";
				param.Value = AccountName;
				DbCommand.Parameters.Add(param);
				DbCommand.ExecuteNonQuery();
			}
			catch(Exception e)
			{
				throw new Exception("Failed to delete Reports from database.",e);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}
		}
		#endregion

		#region Accessors:
		/// <summary>
		/// Filled from the ReportId column by the reader constructor, otherwise -1.
		/// </summary>
		int m_intReportId;
		public int ReportId
		{
			get{return m_intReportId;}
		}
		String m_strReportedAccount;
		public String ReportedAccount
		{
			set{m_strReportedAccount = value;}
			get{return m_strReportedAccount;}
		}
		String m_strReportingAccount;
		public String ReportingAccount
		{
			set{m_strReportingAccount = value;}
			get{return m_strReportingAccount;}
		}
		String m_strReason;
		public String Reason
		{
			set{m_strReason = value;}
			get{return m_strReason;}
		}
		String m_strReportDate;
		public String ReportDate
		{
			set{m_strReportDate = value;}
			get{return m_strReportDate;}
		}
		#endregion 
	}
}
