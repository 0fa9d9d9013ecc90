using System;
using System.Collections;
using System.Data;
using System.IO;
using DbInterfaces;
using xbot;
using Xunit;

// The tests change the process's working directory and DbSelector's static settings.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Xbot.Tests
{
	/// <summary>
	/// A throwaway working directory with a new local database, set up as Form1 does it
	/// (DbSelector in Local mode, DbVersionCheck.RepairDb, DbSelector.GetCommand), and the ranks
	/// Guest 10, Member 50, Moderator 100, Owner 200.
	/// </summary>
	public class TestDb : IDisposable
	{
		private string m_strOldDirectory;
		private string m_strDirectory;
		private IDbCommand m_cmd;
		private XbotConfig m_settings;

		public IDbCommand Cmd
		{
			get{return m_cmd;}
		}

		public XbotConfig Settings
		{
			get{return m_settings;}
		}

		public TestDb() : this(false)
		{
		}

		/// <summary>
		/// With mysql, the bot's tables are made anew in the MariaDB test database (XBOT_MYSQL_HOST,
		/// _PORT, _DB, _USER, as test.sh exports them) from the shipped schema file, and the
		/// commands go there in MySQL mode, as Form1.ResetDbConnection sets it; the always-local
		/// tables stay in the local database.
		/// </summary>
		public TestDb(bool mysql)
		{
			m_strOldDirectory = Directory.GetCurrentDirectory();
			m_strDirectory = Path.Combine(Path.GetTempPath(), "xbot-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_strDirectory);
			Directory.SetCurrentDirectory(m_strDirectory);

			DbSelector.ConnectionType = DbSelector.ConnectionTypeEnum.OleDB;
			DbSelector.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + XbotConfig.GetAppDirectory() + "xbotdb.mdb";
			DbVersionCheck.RepairDb();
			m_settings = new XbotConfig();
			m_settings.XbotVersion = "1.3.31";
			if (mysql)
				UseMySql();
			m_cmd = DbSelector.GetCommand();
			if (mysql)
				LoadSchema();

			XbotData.AddPriv(m_cmd, 10, "Guest", "Welcome %a.", true);
			XbotData.AddPriv(m_cmd, 50, "Member", "Hello %a.", false);
			XbotData.AddPriv(m_cmd, 100, "Moderator", "", true);
			XbotData.AddPriv(m_cmd, 200, "Owner", "", true);
		}

		private static string Env(string name, string fallback)
		{
			string val = Environment.GetEnvironmentVariable(name);
			return (val == null || val == "") ? fallback : val;
		}

		private void UseMySql()
		{
			m_settings.DatabaseType = "MySQL";
			m_settings.MySQLIp = Env("XBOT_MYSQL_HOST", "127.0.0.1");
			m_settings.MySQLDb = Env("XBOT_MYSQL_DB", "xbot_test");
			m_settings.MySQLUser = Env("XBOT_MYSQL_USER", "xbot");
			m_settings.MySQLPassword = "";
			DbSelector.ConnectionType = DbSelector.ConnectionTypeEnum.MySQL;
			// Form1's string, with the test server's port, which Form1 leaves at the default.
			DbSelector.ConnectionString = "Data Source=" + m_settings.MySQLIp + ";Database=" + m_settings.MySQLDb + ";User ID=" + m_settings.MySQLUser + ";Password=" + m_settings.MySQLPassword + ";COMMAND LOGGING=false" + ";Port=" + Env("XBOT_MYSQL_PORT", "3306");
		}

		/// <summary>
		/// Drops the tables of an earlier test, then runs the schema file a statement at a time.
		/// </summary>
		private void LoadSchema()
		{
			foreach (string table in new string[] {"tblAutoResponses", "tblBotMail", "tblPriv", "tblReport", "tblStrike", "tblUnban", "tblUsers", "tblPermittedTags", "tblRestrictedTags"})
				Exec("drop table if exists " + table + ";");
			foreach (string sql in File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(TestDb).Assembly.Location), "mysql/xbotdb_mysql.sql")).Split(';'))
				if (sql.Trim() != "")
					Exec(sql);
		}

		/// <summary>
		/// What Form1 does for a JOIN line: record the account, then its last-seen time.
		/// </summary>
		public void Join(string account)
		{
			XbotData.AddUser(m_cmd, account, -1, "Normal", "Added to database.");
			XbotData.UpdateLastSeen(m_cmd, account);
		}

		/// <summary>
		/// Joins the account and gives it the rank with that description.
		/// </summary>
		public void Join(string account, string rank)
		{
			Join(account);
			Exec("update tblUsers set priv = " + XbotData.GetPrivLevel(m_cmd, rank) + " where accountname = '" + account + "';");
		}

		/// <summary>
		/// A command line from a channel user, whispered unless said otherwise, as Form1.XbotCmd
		/// runs it; returns the lines to send.
		/// </summary>
		public ArrayList Say(string account, string message, bool whispered = true)
		{
			ArrayList send;
			string display;
			new XbotCommand(m_cmd, XbotCommand.CommandLocator(message)).Process(account, message, whispered, m_settings, out send, out display);
			return send;
		}

		public void Exec(string sql)
		{
			m_cmd.CommandText = sql;
			m_cmd.ExecuteNonQuery();
		}

		public object Scalar(string sql)
		{
			m_cmd.CommandText = sql;
			return m_cmd.ExecuteScalar();
		}

		public void Dispose()
		{
			m_cmd.Connection.Close();
			Directory.SetCurrentDirectory(m_strOldDirectory);
			Directory.Delete(m_strDirectory, true);
		}
	}
}
