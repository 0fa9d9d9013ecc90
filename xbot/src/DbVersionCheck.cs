/*
 * Makes sure the local OleDb database holds the tables the bot uses, creating any that cannot be
 * read. RepairDb opens one connection and passes a single shared command through the per-table
 * checks in a fixed order. Each check probes its table with VerifyTableExists and runs its create
 * and index statements only when the probe fails. Errors inside a check are swallowed, so one
 * failing table does not stop the rest. The tblPriv check also seeds tblCommand with default
 * command rows, which is why tblCommand is checked before it. AddAlterColumns offers an
 * alter-then-add path for changing existing columns.
 */
using System;
using System.Collections;
using System.Data.OleDb;

namespace xbot
{
	public class DbVersionCheck
	{
		//this class accesses the local db and creates missing tables as necessary
		public DbVersionCheck()
		{
		}

		/// <summary>
		/// Opens the local OleDb database and runs each table check on one shared command, then
		/// closes it. An error the table checks do not catch themselves, such as a failed open,
		/// is rethrown.
		/// </summary>
		public static void RepairDb()
		{
			OleDbConnection  myconn = null;
			OleDbCommand mycmd = null;

			try
			{
				// Only the OleDb provider is used here, whatever DbSelector is set to.
				myconn = new OleDbConnection (XbotData.myconnstring());
				myconn.Open();
				mycmd = new OleDbCommand();
				// Every check below reuses this one command and overwrites CommandText before each
				// statement, so no statement depends on the text left by the one before.
				mycmd.Connection = myconn;

				//call verification methods on all local tables
				RepairVerifytbl8Ball(mycmd);
				RepairVerifytblAutoResponses(mycmd);
				RepairVerifytblBotMail(mycmd);
				// tblCommand must exist before RepairVerifytblPriv runs, because that check
				// inserts the default command rows into it. On a fresh database, swapping these
				// two calls would make every insert fail into its empty catch and leave the
				// command table empty.
				RepairVerifytblCommand(mycmd);
				RepairVerifytblPriv(mycmd);
				RepairVerifytblProxyMods(mycmd);
				RepairVerifytblReport(mycmd);
				RepairVerifytblStrike(mycmd);
				RepairVerifytblUnban(mycmd);
				RepairVerifytblUsers(mycmd);
				RepairVerifytblPermittedTags(mycmd);
				RepairVerifytblRestrictedTags(mycmd);

			}
			catch(Exception ex)
			{
				throw new Exception("Failed to repair the local database.", ex);
			}
			finally
			{
				// mycmd is still null when the connection constructor or Open throws, and myconn
				// is null only when its constructor threw. The command is disposed before the
				// connection it uses is closed.
				if (mycmd != null)
					mycmd.Dispose();
				if (myconn != null)
					myconn.Close();
			}
		}

		private static bool AlterColumn(OleDbCommand dbcmd, Tabledef mydef)
		{
			// For a Tabledef with TableName tbl8Ball, FieldName Saying and FieldType Text(100),
			// this builds "alter table tbl8Ball alter column Saying Text(100);". The three values
			// are joined in unquoted, so they must already be valid table names, column names and
			// type text.
			dbcmd.CommandText = "alter table " + mydef.TableName + " alter column " + mydef.FieldName + " " + mydef.FieldType + ";";

			// Any provider error, such as the column not existing, propagates to the caller. The
			// true return is reached only on success.
			dbcmd.ExecuteNonQuery();
			return true;
		}

		//when trying to alter a column actually fails, it means that it does not exist.  just add it instead.
		private static bool AddColumn(OleDbCommand dbcmd, Tabledef mydef)
		{
			// Same shape as AlterColumn but with add column, so it throws when the column is
			// already present.
			dbcmd.CommandText = "alter table " + mydef.TableName + " add column " + mydef.FieldName + " " + mydef.FieldType + ";";
			dbcmd.ExecuteNonQuery();
			return true;
		}

		//this method first tries to alter each column, and if the alter fails, performs an add instead
		//ie. items in the columninfo arraylist are modified from db version to current version
		private static bool AddAlterColumns(OleDbCommand dbcmd, ArrayList columninfo)
		{

			// Columns are handled in list order with no transaction. If the third entry fails both
			// ways, the first two stay changed and false is returned. An empty list returns true
			// without touching the database.
			foreach (Tabledef mydef in columninfo)
			{
				try
				{
					AlterColumn(dbcmd,mydef);
				}
					//if the alter column fails, perform a add column
				catch
				{
					try
					{
						AddColumn(dbcmd,mydef);
					}
					catch
					{
						// Stops at the first column that can be neither altered nor added, so
						// later entries are not attempted.
						return false;
					}
				}
			}
			
			//made it through the array without error
			return true;
		}
		
		//checks to make sure the specified table exists
		private static bool VerifyTableExists(OleDbCommand dbcmd, string tablename)
		{
			OleDbDataReader myreader = null;
			bool exists = true;

			// Any error from this query, not only a missing table, makes the table count as
			// missing, and the caller then tries to create it.
			dbcmd.CommandText = "select * from " + tablename + ";";

			try
			{
				myreader = dbcmd.ExecuteReader();
				// Read's result is ignored, so an empty but existing table still counts as
				// present.
				myreader.Read();
			}
			catch
			{
				exists = false;
			}

			finally
			{
				// The reader is closed before the shared command runs its next statement on the
				// same connection.
				if (myreader != null)
					myreader.Close();
			}

			return exists;
		}

		//here are methods for each table
		
		private static bool RepairVerifytbl8Ball(OleDbCommand dbcmd)
		{
			// result is never changed, so this check and every other per-table check return true.
			bool result = true;

			string tablename = "tbl8Ball";
			ArrayList columninfo = new ArrayList(); 

			columninfo.Add(new Tabledef(tablename, "Saying", "Text(100)", "", "PRIMARY"));

			// Each per-table check follows this pattern: probe the table, and only if the probe
			// fails, create the table and its indexes inside one try block.
			if (!VerifyTableExists(dbcmd, tablename))
			{
				//table does not exist
				try
				{
					// If the create succeeds but the index statement then fails, the table stays
					// without its index and the error is dropped by the empty catch.
					dbcmd.CommandText = "create table tbl8Ball (Saying text(100));";
					dbcmd.ExecuteNonQuery();
					// The index is not unique, so the same saying may be stored more than once.
					dbcmd.CommandText = "create index new8ballindex on tbl8Ball (Saying);";
					dbcmd.ExecuteNonQuery();
				}
				catch
				{
				}
			}

			return result;
		}

		private static bool RepairVerifytblAutoResponses(OleDbCommand dbcmd)
		{
			bool result = true;

			string tablename = "tblAutoResponses";

			if (!VerifyTableExists(dbcmd, tablename))
			{
				//table does not exist
				try
				{
					// tblAutoResponses, tblPermittedTags and tblRestrictedTags are created with
					// the same five columns.
					dbcmd.CommandText = "create table " + tablename + " (keyword text(50), whisper bit, message text(100), command text(8), enabled bit);";
					dbcmd.ExecuteNonQuery();
				}
				catch
				{
				}
			}

			return result;
		}

		private static bool RepairVerifytblBotMail(OleDbCommand dbcmd)
		{
			bool result = true;

			string tablename = "tblBotMail";

			if (!VerifyTableExists(dbcmd, tablename))
			{
				//table does not exist
				try
				{
					// Mail rows are indexed by ToUserId, not by either account-name column.
					dbcmd.CommandText = "create table " + tablename + " (ToAcctName text(50), ToUserId INTEGER, FromAcctName text(50), SendDate DATETIME, Subject text(50), Message text(255), Unread BIT);";
					dbcmd.ExecuteNonQuery();
					dbcmd.CommandText = "create index newbotmailidx on tblBotMail (ToUserId);";
					dbcmd.ExecuteNonQuery();
				}
				catch
				{
				}
			}

			return result;
		}

		private static bool RepairVerifytblCommand(OleDbCommand dbcmd)
		{
			bool result = true;

			string tablename = "tblCommand";

			if (!VerifyTableExists(dbcmd, tablename))
			{
				//table does not exist
				try
				{
					// CommandName is the primary key. This is what lets the default inserts in
					// RepairVerifytblPriv skip commands that are already present.
					dbcmd.CommandText = "create table tblCommand (CommandName text(15) CONSTRAINT mycmdcontraint PRIMARY KEY, CommandLevel INTEGER, Enabled BIT, CommandHelp text(250), TriggerType text(10), OutputType text(10), Configurable BIT);";
					dbcmd.ExecuteNonQuery();
				}
				catch
				{
				}
			}

			return result;
		}

		private static bool RepairVerifytblPriv(OleDbCommand dbcmd)
		{
			bool result = true;

			string tablename = "tblPriv";

			if (!VerifyTableExists(dbcmd, tablename))
			{
				//table does not exist
				try
				{
					// PrivLevel is the primary key, so each level number can appear only once.
					dbcmd.CommandText = "create table tblPriv (PrivLevel INTEGER CONSTRAINT myprivcontraint PRIMARY KEY, PrivDescription text(30), PrivJoinMsg text(100), Whisper BIT);";

					dbcmd.ExecuteNonQuery();
					dbcmd.CommandText = "create index newprividx on tblPriv (PrivDescription);";
					dbcmd.ExecuteNonQuery();
				}
				catch
				{
				}
			}

			// These default commands are inserted on every repair, whether tblPriv was just
			// created or already existed.
			ArrayList commandstrings = new ArrayList();
			// Each row sets CommandName, CommandLevel, Enabled, CommandHelp, TriggerType,
			// OutputType and Configurable in that order. Every default has Enabled 1 and
			// Configurable 0.
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('8ball', 50, 1, 'The Magic 8 Ball answers all of lifes questions once and for all. Format: %c8ball <ask a yes or no question>', 'WHISPER', 'TRIGGER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('adduser', 100, 1, 'Adds a user to the database with the lowest rank. Format: %cadduser <accountname>', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('ban', 100, 1, 'Permanently bans the specified account. Format: %cban <account> <reason>', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('cleardisplay', 200, 1, 'Clears the local chat display.', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('clearlog', 200, 1, 'Clears the local bot log.', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('clearstatus', 100, 1, 'Use this command to set a users status back to Normal. Does an unban. Format: %cclearstatus <accountname>', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('clearstrike', 100, 1, 'Removes one strike from specified user. Format: %cclearstrike <accountname> <reason>', 'WHISPER', 'TRIGGER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('dbmode', 100, 1, 'Changes the database mode. Format: %cdbmode <local | mysql> <password>', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('demote', 100, 1, 'Use this command to demote someone to the next lowest rank. Will not demote to ban, that must be done explicitly. Format: %cdemote <accountname>', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('endpage', 50, 1, 'Turns off the audible alert triggered by the page command. Format %cendpage', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('help', 10, 1, 'Gives a list of available commands', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('kick', 100, 1, 'Kicks the specified account out of the channel. Format: %ckick <acctname>', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('last5reports', 100, 1, 'Displays the last 5 reports submitted to xbot. Format: %clast5reports', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('lastseen', 10, 1, 'Displays when the specified account was last seen by the bot. Format: %clastseen <accountname>', 'WHISPER', 'TRIGGER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('listranks', 10, 1, 'Use this command to list the ranks this bot has configured. Format: %clistranks', 'WHISPER', 'TRIGGER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('lockout', 100, 1, 'Toggles lockout, or displays current mode. Format: %clockout <on | off>', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('page', 50, 1, 'Pages the person running the bot with an audible alert. Format: %cpage', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('promote', 100, 1, 'Use this command to promote someone to the next higher rank. The highest rank promotable is one below the maximum.  Format: %cpromote <accountname>', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('purgeguests', 200, 1, 'Deletes all guests from user database.', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('pwpromote', 100, 1, 'Promotes the specified account to the next highest rank. Format: %cpwpromote <accountname> <password>', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('random', 50, 1, 'Generates a random number. Format: %crandom <min value> <max value>', 'WHISPER', 'TRIGGER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('readmail', 50, 1, 'Reads any waiting botmail across linked accounts, then deletes them. Format: %creadmail', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('rejoin', 100, 1, 'Causes the bot to rejoin the current channel. Format: %crejoin', 'WHISPER', 'TALK', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('report', 10, 1, 'Submit a report about another account. Format %creport <accountname> <reason_for_report>', 'WHISPER', 'TRIGGER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('resign', 100, 1, 'Causes the bot to resign ops. Format: %cresign', 'WHISPER', 'TALK', 0);");
			// The doubled quote in you''d is SQL escaping for a single apostrophe inside the
			// string literal.
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('say', 100, 1, 'Use this command to talk via the bot. Format: %csay <text you''d like the bot to say>', 'WHISPER', 'TALK', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('sendmail', 50, 1, 'Sends botmail to the specified account. Format %csendmail <accountname>', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('setpriv', 100, 1, 'Gives a user a specific privelege level. Cannot be used to set to highest rank. Use %clistranks to see a list of rank names.  Format: %csetpriv <rankname>', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('showlinked', 100, 1, 'Returns a list of account names linked to the specified account. Format %cshowlinked <accountname>', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('showreport', 100, 1, 'View report data on the specified account. Format %cshowreport <accountname>', 'WHISPER', 'TRIGGER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('strike', 100, 1, 'Gives a strike to the specified account. Strikes ban the account for a configured amount time, each successive strike giving a greater length of time. Format: %cstrike <account> <reason>', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('time', 10, 1, 'Displays the time on the bot owners computer. Format: %ctime', 'WHISPER', 'TRIGGER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('unban', 100, 1, 'Use this command to remove ban status from someone. Format: %cunban <accountname>', 'WHISPER', 'WHISPER', 0);");
			// version is the only default with TriggerType BOTH; all the others use WHISPER.
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('version', 10, 1, 'Displays version information.', 'BOTH', 'TRIGGER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('who', 50, 1, 'This command returns a list of people in the channel with the bot. Format %cwho', 'WHISPER', 'WHISPER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('whois', 10, 1, 'Displays db info about a user. Format: %cwhois <accountname>', 'WHISPER', 'TRIGGER', 0);");
			commandstrings.Add("insert into tblCommand (CommandName, CommandLevel, Enabled, CommandHelp, TriggerType, OutputType, Configurable) values('flush', 100, 1, 'Purges the bot message queue. Format: %cflush', 'WHISPER', 'TRIGGER', 0);");

			// Each insert runs on its own. One that fails, for example on a duplicate CommandName,
			// is skipped and the loop continues. Existing rows therefore keep their current
			// settings, and only missing commands are added.
			foreach (string myinsert in commandstrings)
			{
				try
				{
					dbcmd.CommandText = myinsert;
					dbcmd.ExecuteNonQuery();
				}
				catch
				{
				}
			}

			return result;
		}

		private static bool RepairVerifytblProxyMods(OleDbCommand dbcmd)
		{
			bool result = true;

			string tablename = "tblProxyMods";

			if (!VerifyTableExists(dbcmd, tablename))
			{
				//table does not exist
				try
				{
					// Prefix holds at most one character.
					dbcmd.CommandText = "create table tblProxyMods (accountname text(50), Prefix text(1), Kick text(50), Strike text(50), ban text(50));";
					dbcmd.ExecuteNonQuery();
					// Proxy moderator rows are looked up through this non-unique accountname
					// index.
					dbcmd.CommandText = "create index newproxymodidx on " + tablename + " (accountname);";
					dbcmd.ExecuteNonQuery();
				}
				catch
				{
				}
			}

			return result;
		}

		private static bool RepairVerifytblReport(OleDbCommand dbcmd)
		{
			bool result = true;

	
			string tablename = "tblReport";

			if (!VerifyTableExists(dbcmd, tablename))
			{
				//table does not exist
				try
				{
					// ReportId is a Jet COUNTER, an auto-incrementing number. The unique index
					// created next keeps its values distinct.
					dbcmd.CommandText = "create table tblReport (ReportId COUNTER, ReportedAccount text(50), ReportingAccount text(50), Reason text(100), ReportDate DATETIME);";
					dbcmd.ExecuteNonQuery();
					dbcmd.CommandText = "create unique index newreportidx on tblReport (ReportId);";
					dbcmd.ExecuteNonQuery();
				}
				catch
				{
				}
			}

			return result;
		}

		private static bool RepairVerifytblStrike(OleDbCommand dbcmd)
		{
			bool result = true;

			string tablename = "tblStrike";

			if (!VerifyTableExists(dbcmd, tablename))
			{
				//table does not exist
				try
				{
					// StrikeNumber is the primary key, so each strike number has exactly one
					// StrikeLength row.
					dbcmd.CommandText = "create table tblStrike (StrikeNumber INTEGER CONSTRAINT mystrikecontraint PRIMARY KEY, StrikeLength INTEGER);";
					dbcmd.ExecuteNonQuery();
				}
				catch
				{
				}
			}

			return result;
		}

		private static bool RepairVerifytblUnban(OleDbCommand dbcmd)
		{
			bool result = true;

			string tablename = "tblUnban";

			if (!VerifyTableExists(dbcmd, tablename))
			{
				//table does not exist
				try
				{
					// tblUnban holds only account names, each at most once because the name is the
					// primary key.
					dbcmd.CommandText = "create table tblUnban (AccountName TEXT(50) CONSTRAINT myunbancontraint PRIMARY KEY);";
					dbcmd.ExecuteNonQuery();
				}
				catch
				{
				}
			}

			return result;
		}

		private static bool RepairVerifytblUsers(OleDbCommand dbcmd)
		{
			bool result = true;

			string tablename = "tblUsers";

			if (!VerifyTableExists(dbcmd, tablename))
			{
				//table does not exist
				try
				{
					// id is the primary key, while userid is a separate column with its own
					// non-unique index.
					dbcmd.CommandText = "create table tblUsers (id INTEGER CONSTRAINT myuserscontraint PRIMARY KEY, userid INTEGER, accountname TEXT(50), priv INTEGER, status TEXT(20), statusdate DATETIME, statusreason TEXT(50), strikestate BIT, lastseen DATETIME);";
					dbcmd.ExecuteNonQuery();
					dbcmd.CommandText = "create index newuserididx on " + tablename + " (userid);";
					dbcmd.ExecuteNonQuery();
					// The unique index on accountname makes inserting a second row with an
					// existing account name fail.
					dbcmd.CommandText = "create unique index newacctnameidx on " + tablename + " (accountname);";
					dbcmd.ExecuteNonQuery();
					// priv and status get non-unique indexes, so many users can share a level or a
					// status.
					dbcmd.CommandText = "create index newprividx on " + tablename + " (priv);";
					dbcmd.ExecuteNonQuery();
					dbcmd.CommandText = "create index newstatusidx on " + tablename + " (status);";
					dbcmd.ExecuteNonQuery();
				}
				catch
				{
				}

			}

			return result;
		}

		private static bool RepairVerifytblPermittedTags(OleDbCommand dbcmd)
		{
			bool result = true;

			string tablename = "tblPermittedTags";

			if (!VerifyTableExists(dbcmd, tablename))
			{
				//table does not exist
				try
				{
					// Same five-column layout as tblAutoResponses.
					dbcmd.CommandText = "create table tblPermittedTags (keyword text(50), whisper bit, message text(100), command text(8), enabled bit);";
					dbcmd.ExecuteNonQuery();
				}
				catch
				{
				}
			}

			return result;
		}

		private static bool RepairVerifytblRestrictedTags(OleDbCommand dbcmd)
		{
			bool result = true;

			string tablename = "tblRestrictedTags";

			if (!VerifyTableExists(dbcmd, tablename))
			{
				//table does not exist
				try
				{
					// Same layout again. The table is distinguished from tblPermittedTags only by
					// its name.
					dbcmd.CommandText = "create table tblRestrictedTags (keyword text(50), whisper bit, message text(100), command text(8), enabled bit);";
					dbcmd.ExecuteNonQuery();
				}
				catch
				{
				}
			}

			return result;
		}

	}
}
