/*
 * Runs the bot's data jobs through TestDb(true), so every command goes to the MySQL test database
 * built from the shipped schema. It then checks the places where reading back differs from the
 * local database. Accounts are set up with TestDb.Join and commands go through TestDb.Say, which
 * returns the lines the bot would send; state is then read back through XbotData, Account and the
 * helper queries. Each test builds its own TestDb, whose constructor drops and recreates the
 * tables, so no test sees another's rows.
 */
using System;
using System.Collections;
using xbot;
using Xunit;

namespace Xbot.Tests
{
	/// <summary>
	/// The data jobs in MySQL mode, against MariaDB with the shipped schema, where that mode
	/// differs from the local one: counts come back as 64-bit numbers, Yes/No columns as
	/// TINYINT, NULL fields, named parameters, dates and self-numbering ids.
	/// </summary>
	public class MySqlModeTests
	{
		[Fact]
		public void JoiningAccountIsRecordedGreetedAndTheOwnerGetsTheTopRank()
		{
			using (TestDb db = new TestDb(true))
			{
				db.Join("Alice");
				// Differs from the first join only in case, so it must not add a row; the count is
				// compared as 1L because the boxed scalar must be a 64-bit number for Assert.Equal
				// to match.
				db.Join("ALICE");
				Assert.Equal(1L, db.Scalar("select count(*) from tblUsers;"));
				Assert.True(XbotData.IsAccountInDb(db.Cmd, "alice"));
				Account alice = new Account(db.Cmd, "alice");
				Assert.Equal("Guest", alice.PrivName);
				Assert.False(alice.StrikeState);
				// LastSeenDate comes back as a string, so it is parsed and must lie within the
				// last minute.
				Assert.InRange(DateTime.Now - Convert.ToDateTime(alice.LastSeenDate), TimeSpan.Zero, TimeSpan.FromMinutes(1));

				bool whisper;
				// TestDb gave rank 10 the greeting "Welcome %a." with whispering, and a new
				// account reads as Guest; the %a comes back unreplaced.
				Assert.Equal("Welcome %a.", XbotData.GetGreeting(db.Cmd, "alice", out whisper));
				Assert.True(whisper);
				db.Join("bob", "Member");
				Assert.Equal("Hello %a.", XbotData.GetGreeting(db.Cmd, "bob", out whisper));
				Assert.False(whisper);

				// Added by command, never seen: its NULL last-seen date reads as empty.
				db.Join("mod", "Moderator");
				// The reply goes back to the command's sender as a whisper line.
				Assert.Equal(new object[] {"/w mod Successfully added."}, db.Say("mod", "@adduser carol").ToArray());
				Assert.Equal("", new Account(db.Cmd, "carol").LastSeenDate);

				// Gives 200 both to an account not yet recorded and to bob, who already holds
				// Member.
				XbotData.BotOwnerDbCheck(db.Cmd, "owner");
				Assert.Equal(200, new Account(db.Cmd, "owner").Priv);
				XbotData.BotOwnerDbCheck(db.Cmd, "bob");
				Assert.Equal(200, new Account(db.Cmd, "bob").Priv);

				// Guests alice and carol go; the named parameter and the affected-row count.
				Assert.Equal(new object[] {"/w owner Deleted 2 guest account(s) from the database."}, db.Say("owner", "@purgeguests").ToArray());
				// Five accounts (alice, bob, mod, carol, owner) less the two guests leaves three.
				Assert.Equal(3L, db.Scalar("select count(*) from tblUsers;"));
			}
		}

		[Fact]
		public void StrikesExpireAndBansAreLiftedThroughTheUnbanTable()
		{
			using (TestDb db = new TestDb(true))
			{
				db.Join("mod", "Moderator");
				db.Join("bob");
				XbotData.AddNewStrike(db.Cmd, 5);
				XbotData.AddNewStrike(db.Cmd, 10);
				Assert.Equal(2, XbotData.GetMaxStrike(db.Cmd));

				db.Say("mod", "@strike bob flooding");
				Assert.Equal(new object[] {"bob"}, XbotData.GetStrikeStateAccounts(db.Cmd).ToArray());
				Assert.True(Moderate.Reban(db.Cmd, new Account(db.Cmd, "bob")));
				// Moves bob's status date six minutes back, past the 5 given to the first strike
				// level, in the yyyy-MM-dd HH:mm:ss form a MySQL datetime takes.
				db.Exec("update tblUsers set statusdate = '" + DateTime.Now.AddMinutes(-6).ToString("yyyy-MM-dd HH:mm:ss") + "' where accountname = 'bob';");
				Assert.Equal(new object[] {"bob"}, Moderate.GetListOfExpiredStrikes(db.Cmd).ToArray());

				// clearstrike writes its date with a 12-hour clock.
				Assert.Equal(new object[] {"/w mod Strike successfully removed."}, db.Say("mod", "@clearstrike bob sorry").ToArray());
				Account bob = new Account(db.Cmd, "bob");
				Assert.Equal("Normal", bob.Status);
				// The 12-hour date written by clearstrike must still parse back to within a minute
				// of now.
				Assert.InRange(DateTime.Now - Convert.ToDateTime(bob.StatusDate), TimeSpan.Zero, TimeSpan.FromMinutes(1));

				db.Say("mod", "@ban bob spam");
				Assert.Equal("Banned", new Account(db.Cmd, "bob").Status);
				db.Exec("insert into tblUnban (AccountName) values ('bob');");
				// The first check acts on the unban row and the second finds nothing left to act
				// on.
				Assert.True(XbotData.CheckForUnban(db.Cmd));
				Assert.False(XbotData.CheckForUnban(db.Cmd));
			}
		}

		[Fact]
		public void BotmailGoesToLinkedAccountsAndTheLastFiveReportsAreTheNewest()
		{
			using (TestDb db = new TestDb(true))
			{
				db.Join("alice", "Member");
				db.Join("bob", "Member");
				db.Join("bob2");
				db.Join("mod", "Moderator");
				// Giving bob and bob2 the same userid links them, so mail sent to bob is handed to
				// bob2 when it joins.
				db.Exec("update tblUsers set userid = 7 where accountname like 'bob%';");

				Assert.Equal(new object[] {"/w alice The botmail to bob was sent successfully."}, db.Say("alice", "@sendmail bob hello there").ToArray());
				ArrayList delivered = BotMail.DeliverBotMailOnJoin(db.Cmd, "bob2");
				// Two lines come back for the one message, the text being the second; afterwards
				// bob has no unread mail.
				Assert.Equal(2, delivered.Count);
				Assert.Equal("/w bob2 Msg: hello there", delivered[1]);
				Assert.Equal(new object[] {"/w bob Sorry, %a, you have no unread botmail."}, db.Say("bob", "@readmail").ToArray());

				// Six reports, so the five returned must skip reason1 and run oldest first,
				// reason2 to reason6.
				for (int i = 1; i <= 6; i++)
					db.Say("alice", "@report bob reason" + i);
				ArrayList last = db.Say("mod", "@last5reports");
				Assert.Equal(5, last.Count);
				Assert.StartsWith("/w mod Who: bob, Re: reason2, By: alice on ", (string)last[0]);
				Assert.StartsWith("/w mod Who: bob, Re: reason6, By: alice on ", (string)last[4]);
			}
		}

		[Fact]
		public void RanksAutoResponsesAndTagsAreEditedAndReadBack()
		{
			using (TestDb db = new TestDb(true))
			{
				// Renames the existing rank 50; the level is passed as a string here.
				XbotData.ModifyPriv(db.Cmd, "50", "Regular", "Hi %a.", true);
				Assert.Equal("Regular", XbotData.GetPrivDesc(db.Cmd, 50));
				XbotData.DeletePriv(db.Cmd, "50");
				Assert.Equal(new object[] {"Guest", "Moderator", "Owner"}, XbotData.GetAllPrivDesc(db.Cmd).ToArray());

				AutoResponse ar = new AutoResponse();
				ar.Trigger = "hello";
				ar.Whisper = true;
				ar.Message = "Hi there.";
				ar.Add(db.Cmd);
				ar.Message = "Hi!";
				// Update finds the row by the old trigger passed in; the lookup below with HELLO
				// shows a trigger matches regardless of case.
				ar.Update(db.Cmd, "hello");
				AutoResponse loaded = (AutoResponse)XbotData.GetAutoResponses(db.Cmd)[0];
				Assert.True(loaded.Whisper);
				Assert.Equal("Hi!", loaded.Message);
				Assert.Equal("Hi!", new AutoResponse(db.Cmd, "HELLO").Message);
				ar.Delete(db.Cmd);
				Assert.Empty(XbotData.GetAutoResponses(db.Cmd));

				PermittedTag permitted = new PermittedTag();
				permitted.Trigger = "[ok]";
				permitted.Add(db.Cmd);
				permitted.Trigger = "[fine]";
				permitted.Update(db.Cmd, "[ok]");
				Assert.Equal("[fine]", ((PermittedTag)XbotData.GetPermittedTags(db.Cmd)[0]).Trigger);
				permitted.Delete(db.Cmd);
				Assert.Empty(XbotData.GetPermittedTags(db.Cmd));

				RestrictedTag restricted = new RestrictedTag();
				restricted.Trigger = "[bad]";
				restricted.Whisper = true;
				restricted.Add(db.Cmd);
				Assert.True(((RestrictedTag)XbotData.GetRestrictedTags(db.Cmd)[0]).Whisper);
			}
		}
	}
}
