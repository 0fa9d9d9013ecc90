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

		public TestDb()
		{
			m_strOldDirectory = Directory.GetCurrentDirectory();
			m_strDirectory = Path.Combine(Path.GetTempPath(), "xbot-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(m_strDirectory);
			Directory.SetCurrentDirectory(m_strDirectory);

			DbSelector.ConnectionType = DbSelector.ConnectionTypeEnum.OleDB;
			DbSelector.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + XbotConfig.GetAppDirectory() + "xbotdb.mdb";
			DbVersionCheck.RepairDb();
			m_cmd = DbSelector.GetCommand();

			XbotData.AddPriv(m_cmd, 10, "Guest", "Welcome %a.", true);
			XbotData.AddPriv(m_cmd, 50, "Member", "Hello %a.", false);
			XbotData.AddPriv(m_cmd, 100, "Moderator", "", true);
			XbotData.AddPriv(m_cmd, 200, "Owner", "", true);

			m_settings = new XbotConfig();
			m_settings.XbotVersion = "1.3.31";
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
