/*
 * Checks the local database that TestDb creates: its tables, its 37 seeded commands, how a repair
 * leaves them, and how joining records an account. Rows are read through Account and XbotCommand
 * and counted through Scalar.
 */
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
				// Repair neither reseeds the commands nor resets the level changed to 50.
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
				// A second join differing only in case adds no row and keeps the first spelling.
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
				// An unknown account reports privilege -1.
				Assert.Equal(-1, new Account(db.Cmd, "nobody").Priv);
			}
		}
	}
}
