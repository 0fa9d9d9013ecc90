using System;
using System.IO;
using xbot;
using Xunit;

namespace Xbot.Tests
{
	/// <summary>
	/// The local database: creation and seeding, a joining account, compaction.
	/// </summary>
	public class LocalDbTests
	{
		[Fact]
		public void NewDatabaseGetsItsTablesAndSeededCommandsOnce()
		{
			using (TestDb db = new TestDb())
			{
				Assert.True(File.Exists("xbotdb.mdb"));
				foreach (string table in new string[] {"tbl8Ball", "tblAutoResponses", "tblBotMail", "tblCommand", "tblPriv", "tblProxyMods", "tblReport", "tblStrike", "tblUnban", "tblUsers", "tblPermittedTags", "tblRestrictedTags"})
					Assert.Equal(0, (int)db.Scalar("select count(*) from " + table + " where 1 = 0;"));
				Assert.Equal(37, (int)db.Scalar("select count(*) from tblCommand;"));

				db.Exec("update tblCommand set CommandLevel = 50 where CommandName = 'help';");
				DbVersionCheck.RepairDb();
				Assert.Equal(37, (int)db.Scalar("select count(*) from tblCommand;"));
				XbotCommand help = new XbotCommand(db.Cmd, "HELP");
				Assert.True(help.ValidCommand && help.Enabled);
				Assert.Equal(50, help.CommandLevel);
			}
		}

		[Fact]
		public void JoiningAccountIsRecordedOnceWithLowestRankAndLastSeen()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("Alice");
				db.Join("ALICE");

				Assert.Equal(1, (int)db.Scalar("select count(*) from tblUsers;"));
				Account account = new Account(db.Cmd, "alice");
				Assert.True(account.ExistsInDb);
				Assert.Equal("Alice", account.AccountName);
				Assert.Equal(10, account.Priv);
				Assert.Equal("Guest", account.PrivName);
				Assert.Equal("Normal", account.Status);
				Assert.False(account.StrikeState);
				Assert.InRange(DateTime.Now - Convert.ToDateTime(account.LastSeenDate), TimeSpan.Zero, TimeSpan.FromMinutes(1));
				Assert.Equal(-1, new Account(db.Cmd, "nobody").Priv);
			}
		}

		[Fact]
		public void CompactingKeepsTheData()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("Alice");
				XbotData.Add8BallSaying("Ask again later.");

				// As OptionsForm's Compact button does it.
				db.Cmd.Connection.Close();
				new JRO.JetEngineClass().CompactDatabase("Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + XbotConfig.GetAppDirectory() + "xbotdb.mdb", "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + XbotConfig.GetAppDirectory() + "xbotdb_temp.mdb;Jet OLEDB:Engine Type=5");
				File.Delete("xbotdb.mdb");
				File.Move("xbotdb_temp.mdb", "xbotdb.mdb");
				db.Cmd.Connection.Open();

				Assert.True(new Account(db.Cmd, "Alice").ExistsInDb);
				Assert.Equal("Ask again later.", XbotData.Get8BallSaying(1));
				Assert.Equal(37, (int)db.Scalar("select count(*) from tblCommand;"));
			}
		}
	}
}
