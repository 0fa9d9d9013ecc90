/*
 * Checks the bot's chat commands against a local test database. Each test opens its own TestDb,
 * adds accounts with Join (a Guest unless a rank is given), and feeds a typed line through Say,
 * which returns the bot's replies as an ArrayList; the test compares that list with exact strings.
 * Replies are whispers, "/w <caller> ...". The calls that pass false get either no reply at all
 * (@say) or a reply with no whisper prefix (@version). The asserts fix the privilege numbers as
 * Guest 10, Member 50 and Moderator 100.
 */
using System;
using System.Collections;
using xbot;
using Xunit;

namespace Xbot.Tests
{
	/// <summary>
	/// Bot commands typed by channel users, through XbotCommand as Form1.XbotCmd runs them.
	/// </summary>
	public class CommandTests
	{
		[Fact]
		public void HelpListsTheCommandsOfTheCallersRankAndGivesTheHelpOfOne()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("alice");
				// The help list comes back as two whispers, and the %c placeholder stays in the
				// text Say returns.
				Assert.Equal(new object[] {"/w alice Type %chelp <cmd> where <cmd> is one of the following:  help, lastseen, listranks, report, time, version", "/w alice whois"}, db.Say("alice", "@help").ToArray());
				Assert.Equal(new object[] {"/w alice Displays db info about a user. Format: %cwhois <accountname>"}, db.Say("alice", "@help whois").ToArray());
				// For a command the Guest may not use, help gives the same reply as for one that
				// does not exist.
				Assert.Equal(new object[] {"/w alice Command does not exist or you do not have sufficient rights."}, db.Say("alice", "@help kick").ToArray());
			}
		}

		[Fact]
		public void LowRankGetsInsufficientRightsAndWhisperOnlyCommandsIgnoreChannelTalk()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("alice");
				db.Join("bob", "Moderator");
				Assert.Equal(new object[] {"/w alice You have insufficient rights."}, db.Say("alice", "@kick bob").ToArray());
				// Said with false, @say gets no reply at all, not even the insufficient-rights
				// message.
				Assert.Empty(db.Say("bob", "@say hello", false));
			}
		}

		[Fact]
		public void WhoisLastseenListranksAndShowlinkedDescribeAccounts()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("alice");
				db.Join("mod", "Moderator");
				db.Join("bob");
				db.Join("bob2");
				// The pattern 'bob%' matches both bob and bob2, so the two now share userid 7.
				// That is what makes @showlinked bob list bob2, and only bob2.
				db.Exec("update tblUsers set userid = 7 where accountname like 'bob%';");
				// The account is read back so that the expected reply can use the exact StatusDate
				// stored for bob.
				Account bob = new Account(db.Cmd, "bob");

				Assert.Equal(new object[] {"/w alice Account Name: bob, Rank: Guest, Status: Normal, Status Date: " + bob.StatusDate, "/w alice Reason for current status: Added to database."}, db.Say("alice", "@whois bob").ToArray());
				// clearstatus leaves no reason, so the summary is the only line.
				db.Say("mod", "@clearstatus bob");
				// Read again, because the expected replies below use the StatusDate and
				// LastSeenDate stored after clearstatus.
				bob = new Account(db.Cmd, "bob");
				Assert.Equal(new object[] {"/w alice Account Name: bob, Rank: Guest, Status: Normal, Status Date: " + bob.StatusDate}, db.Say("alice", "@whois bob").ToArray());
				// The lookup ignores case, but the reply uses the stored name, "bob".
				Assert.Equal(new object[] {"/w alice The account bob was last seen " + bob.LastSeenDate + "."}, db.Say("alice", "@lastseen BOB").ToArray());
				Assert.Equal(new object[] {"/w alice That user does not exist in the database."}, db.Say("alice", "@lastseen nobody").ToArray());
				Assert.Equal(new object[] {"/w alice Currents privilege levels are: Guest, Member, Moderator, Owner"}, db.Say("alice", "@listranks").ToArray());
				Assert.Equal(new object[] {"/w mod bob2"}, db.Say("mod", "@showlinked bob").ToArray());
				// alice keeps her own userid, so no other account shares it.
				Assert.Equal(new object[] {"/w mod That account is not linked."}, db.Say("mod", "@showlinked alice").ToArray());
			}
		}

		[Fact]
		public void AdduserPromoteDemoteSetprivAndPwpromoteChangeRanks()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("mod", "Moderator");
				db.Join("alice");

				Assert.Equal(new object[] {"/w mod Successfully added."}, db.Say("mod", "@adduser bob").ToArray());
				Account bob = new Account(db.Cmd, "bob");
				// adduser stores a Guest (10) with a status reason of its own, unlike the "Added
				// to database." that Join gives.
				Assert.Equal(10, bob.Priv);
				Assert.Equal("Manually added to database.", bob.StatusReason);
				// The duplicate check ignores case, so BOB matches bob.
				Assert.Equal(new object[] {"/w mod That account already exists in the database. Canceled."}, db.Say("mod", "@adduser BOB").ToArray());

				// promote moves one rank at a time. Guest 10 becomes Member 50 here, demote takes
				// bob back to 10, and a second demote is refused at the bottom rank.
				Assert.Equal(new object[] {"/w mod bob set to Member."}, db.Say("mod", "@promote bob").ToArray());
				Assert.Equal(50, new Account(db.Cmd, "bob").Priv);
				Assert.Equal(new object[] {"/w mod bob set to Guest."}, db.Say("mod", "@demote bob").ToArray());
				Assert.Equal(new object[] {"/w mod Already at lowest rank."}, db.Say("mod", "@demote bob").ToArray());
				Assert.Equal(new object[] {"/w mod bob set to Moderator."}, db.Say("mod", "@setpriv bob Moderator").ToArray());
				Assert.Equal(100, new Account(db.Cmd, "bob").Priv);
				// From Moderator, the next rank up is Owner, which promote refuses, just as
				// setpriv refuses Owner below.
				Assert.Equal(new object[] {"/w mod You may not remotely promote to the highest rank."}, db.Say("mod", "@promote bob").ToArray());
				Assert.Equal(new object[] {"/w mod Remotely setting rank of Owner is not allowed."}, db.Say("mod", "@setpriv bob Owner").ToArray());

				// With the wrong password alice stays at 10; with "xbot" she goes to Member, 50.
				Assert.Equal(new object[] {"/w alice Incorrect password. Canceled."}, db.Say("alice", "@pwpromote alice guess").ToArray());
				Assert.Equal(10, new Account(db.Cmd, "alice").Priv);
				Assert.Equal(new object[] {"/w alice alice set to Member."}, db.Say("alice", "@pwpromote alice xbot").ToArray());
				Assert.Equal(50, new Account(db.Cmd, "alice").Priv);
			}
		}

		[Fact]
		public void PurgeguestsDeletesOnlyTheLowestRankAndIsForOwners()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("alice");
				db.Join("bob");
				db.Join("member", "Member");
				db.Join("owner", "Owner");

				Assert.Equal(new object[] {"/w member You have insufficient rights."}, db.Say("member", "@purgeguests").ToArray());
				Assert.Equal(4, db.Scalar("select count(*) from tblUsers;"));
				// alice and bob are the two Guests. member and owner stay, as the checks below
				// confirm.
				Assert.Equal(new object[] {"/w owner Deleted 2 guest account(s) from the database."}, db.Say("owner", "@purgeguests").ToArray());
				Assert.Equal(0, db.Scalar("select count(*) from tblUsers where priv = 10;"));
				Assert.True(XbotData.IsAccountInDb(db.Cmd, "member"));
				Assert.True(XbotData.IsAccountInDb(db.Cmd, "owner"));
			}
		}

		[Fact]
		public void ReportsAreStoredShownAndTheLastFiveListed()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("alice");
				db.Join("mod", "Moderator");
				db.Join("bob");

				Assert.Equal(new object[] {"/w alice Your report has been added to the database."}, db.Say("alice", "@report bob spamming").ToArray());
				Assert.Equal(new object[] {"/w alice The account, nobody, does not exist in the database (wrong spelling?).. report added anyway."}, db.Say("alice", "@report nobody flooding").ToArray());
				Assert.Equal(new object[] {"/w alice You did not give a reason for your report. Canceled."}, db.Say("alice", "@report bob").ToArray());

				// The header comes first, then one line per report on bob; the report on nobody is
				// not included, which gives 2 lines.
				ArrayList shown = db.Say("mod", "@showreport bob");
				Assert.Equal(2, shown.Count);
				Assert.Equal("/w mod Account Name: bob Status: Normal The following reports are on file:", shown[0]);
				Assert.EndsWith(": spamming (By: alice)", (string)shown[1]);

				// Six reports now exist: bob spamming, nobody flooding, and bob reason1 to
				// reason4. The newest five, oldest first, run from "nobody flooding" to reason4.
				for (int i = 1; i <= 4; i++)
					db.Say("alice", "@report bob reason" + i);
				ArrayList last = db.Say("mod", "@last5reports");
				Assert.Equal(5, last.Count);
				Assert.StartsWith("/w mod Who: nobody, Re: flooding, By: alice on ", (string)last[0]);
				Assert.StartsWith("/w mod Who: bob, Re: reason4, By: alice on ", (string)last[4]);

				// Deleted reports leave gaps in the ids; the newest five are still listed.
				db.Say("alice", "@report nobody again");
				db.Say("alice", "@report bob reason5");
				// Deleting nobody's two reports leaves bob spamming and reason1 to reason5, so the
				// newest five are reason1 to reason5.
				Report.DeleteReportsForAccount(db.Cmd, "nobody");
				last = db.Say("mod", "@last5reports");
				Assert.Equal(5, last.Count);
				Assert.StartsWith("/w mod Who: bob, Re: reason1, By: alice on ", (string)last[0]);
				Assert.StartsWith("/w mod Who: bob, Re: reason5, By: alice on ", (string)last[4]);
			}
		}

		[Fact]
		public void BotmailIsSentReadOnceAndDeliveredOnJoin()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("alice", "Member");
				db.Join("bob", "Member");

				Assert.Equal(new object[] {"/w alice The botmail to bob was sent successfully."}, db.Say("alice", "@sendmail bob hello there").ToArray());
				// Each mail comes as two whispers, a From/Sent line and a Msg line.
				ArrayList read = db.Say("bob", "@readmail");
				Assert.Equal(2, read.Count);
				Assert.StartsWith("/w bob Botmail From: alice, Sent: ", (string)read[0]);
				Assert.Equal("/w bob Msg: hello there", read[1]);
				// Reading marks the mail as read, so a second @readmail finds none; the %a
				// placeholder stays in the text.
				Assert.Equal(new object[] {"/w bob Sorry, %a, you have no unread botmail."}, db.Say("bob", "@readmail").ToArray());

				// Addressed as BOB, the mail still reaches bob.
				db.Say("alice", "@sendmail BOB see you");
				ArrayList delivered = BotMail.DeliverBotMailOnJoin(db.Cmd, "bob");
				Assert.Equal(2, delivered.Count);
				Assert.StartsWith("/w bob Botmail From: alice, Sent: ", (string)delivered[0]);
				Assert.Equal("/w bob Msg: see you", delivered[1]);
				// The table is empty afterwards, so neither the mail read with @readmail nor the
				// one delivered on join is kept.
				Assert.Equal(0, (int)db.Scalar("select count(*) from tblBotMail;"));
			}
		}

		[Fact]
		public void EightballRandomTimeVersionWhoAndSayAnswer()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("alice", "Member");
				db.Join("mod", "Moderator");
				XbotData.Add8BallSaying("Outlook good.");
				db.Settings.CurrentChannel = "Lobby";
				// @who below takes the channel name from CurrentChannel and the names from
				// UtilityObject, joined with ", ".
				db.Settings.UtilityObject = new ArrayList(new string[] {"alice", "mod"});

				Assert.Equal(new object[] {"/w alice The Magic 8 Ball says: Outlook good."}, db.Say("alice", "@8ball will it work?").ToArray());
				Assert.Equal(new object[] {"/w alice The Magic 8 Ball says: You didn't ask a question, silly."}, db.Say("alice", "@8ball").ToArray());
				// With the minimum equal to the maximum, the only possible number is 4.
				Assert.Equal(new object[] {"/w alice The random number is: 4"}, db.Say("alice", "@random 4 4").ToArray());
				Assert.Equal(new object[] {"/w alice You must supply both a minimum and maximum number."}, db.Say("alice", "@random 4").ToArray());
				Assert.Equal(new object[] {"/w alice You must supply both a minimum and maximum number."}, db.Say("alice", "@random").ToArray());
				// A minimum above the maximum gets this message, even though both numbers are
				// positive.
				Assert.Equal(new object[] {"/w alice Max and min values must be positive integers."}, db.Say("alice", "@random 6 1").ToArray());
				Assert.StartsWith("/w alice The local time is: ", (string)db.Say("alice", "@time")[0]);
				// With false, @version answers in plain text, without a whisper prefix.
				Assert.Equal(new object[] {"Xbot version 1.3.31"}, db.Say("alice", "@version", false).ToArray());
				Assert.Equal(new object[] {"/w alice The following people are in channel Lobby with BnetAccountName: ", "/w alice alice, mod"}, db.Say("alice", "@who").ToArray());
				// A Moderator's @say repeats the text alone, without a whisper prefix.
				Assert.Equal(new object[] {"hello all"}, db.Say("mod", "@say hello all").ToArray());
			}
		}
	}
}
