/*
 * Drives the moderation chat commands through TestDb.Say, whose returned lines become an object
 * array, and checks both the replies and the stored account rows. Strikes store their number in
 * status until the last strike level is passed, then status becomes Banned. Moderate.Reban decides
 * whether a joiner is banned again, and GetListOfExpiredStrikes finds and clears strikes that have
 * run out. BackdateStatus moves statusdate back to get past time windows.
 */
using System;
using System.Collections;
using xbot;
using Xunit;

namespace Xbot.Tests
{
	/// <summary>
	/// Strikes, bans, kicks and the Moderate checks of the join and the strike expiry timer.
	/// </summary>
	public class ModerationTests
	{
		private static void BackdateStatus(TestDb db, string account, int minutes)
		{
			// The date is written as yyyy-MM-dd HH:mm:ss, minutes before now.
			db.Exec("update tblUsers set statusdate = '" + DateTime.Now.AddMinutes(-minutes).ToString("yyyy-MM-dd HH:mm:ss") + "' where accountname = '" + account + "';");
		}

		[Fact]
		public void StrikesCountUpAtMostEveryTwoMinutesAndTheLastOneBansUntilUnbanned()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("mod", "Moderator");
				db.Join("owner", "Owner");
				db.Join("bob");
				XbotData.AddNewStrike(db.Cmd, 5);
				XbotData.AddNewStrike(db.Cmd, 10);

				// With two strike levels, the first strike bans from the channel, sets status "1"
				// and stores the reason with the moderator's name.
				Assert.Equal(new object[] {"/ban bob flooding", "/w mod Account Struck: bob"}, db.Say("mod", "@strike bob flooding").ToArray());
				Account bob = new Account(db.Cmd, "bob");
				Assert.Equal("1", bob.Status);
				Assert.True(bob.StrikeState);
				Assert.Equal("By mod: flooding", bob.StatusReason);
				// A second strike within two minutes is refused; backdating by 3 minutes gets past
				// that.
				Assert.Equal(new object[] {"/w mod A strike was issued to bob less than 2 minutes ago. Canceled."}, db.Say("mod", "@strike bob again").ToArray());

				BackdateStatus(db, "bob", 3);
				db.Say("mod", "@strike bob again");
				Assert.Equal("2", new Account(db.Cmd, "bob").Status);
				BackdateStatus(db, "bob", 3);
				// Past the last of the two levels, the third strike turns status into Banned.
				Assert.Equal(new object[] {"/ban bob last", "/w mod Account Struck: bob"}, db.Say("mod", "@strike bob last").ToArray());
				Assert.Equal("Banned", new Account(db.Cmd, "bob").Status);
				Assert.Equal(new object[] {"/w mod Note: The account bob is already banned in the local database. Action canceled."}, db.Say("mod", "@strike bob again").ToArray());
				// A Moderator may not strike an Owner.
				Assert.Equal(new object[] {"/w mod You may not give a strike to a person of that rank."}, db.Say("mod", "@strike owner").ToArray());

				// Unbanned, the account is neither struck nor rebanned when it joins.
				db.Say("mod", "@unban bob");
				bob = new Account(db.Cmd, "bob");
				Assert.Equal("Normal", bob.Status);
				Assert.False(Moderate.Reban(db.Cmd, bob));
			}
		}

		[Fact]
		public void ClearstrikeRemovesOneStrikeAndClearstatusResetsToNormal()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("mod", "Moderator");
				db.Join("bob");
				db.Exec("update tblUsers set status = '2', strikestate = 1 where accountname = 'bob';");

				Assert.Equal(new object[] {"/w mod Strike successfully removed."}, db.Say("mod", "@clearstrike bob sorry").ToArray());
				Account bob = new Account(db.Cmd, "bob");
				// Clearing one strike moves status 2 to 1, ends the strike state and restamps the
				// status date.
				Assert.Equal("1", bob.Status);
				Assert.False(bob.StrikeState);
				Assert.Equal("By mod: (unstruck) sorry", bob.StatusReason);
				Assert.InRange(DateTime.Now - Convert.ToDateTime(bob.StatusDate), TimeSpan.Zero, TimeSpan.FromMinutes(1));

				db.Exec("update tblUsers set status = 'Banned' where accountname = 'bob';");
				// clearstatus on a banned account also sends an unban.
				Assert.Equal(new object[] {"/w mod Status set to Normal...", "/unban bob"}, db.Say("mod", "@clearstatus bob").ToArray());
				Assert.Equal("Normal", new Account(db.Cmd, "bob").Status);
				Assert.Equal(new object[] {"/w mod That account does not have any strikes. Canceled."}, db.Say("mod", "@clearstrike bob").ToArray());
			}
		}

		[Fact]
		public void BanIsReappliedOnJoinUntilUnbanned()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("mod", "Moderator");
				db.Join("bob");

				Assert.Equal(new object[] {"/ban bob spam", "/w mod Account Banned: bob"}, db.Say("mod", "@ban bob spam").ToArray());
				Account bob = new Account(db.Cmd, "bob");
				Assert.Equal("Banned", bob.Status);
				Assert.Equal("By mod: spam", bob.StatusReason);
				Assert.True(Moderate.Reban(db.Cmd, bob));

				Assert.Equal(new object[] {"/unban bob", "/w mod Account Unbanned: bob"}, db.Say("mod", "@unban bob").ToArray());
				Assert.False(Moderate.Reban(db.Cmd, new Account(db.Cmd, "bob")));
				// An account with no row is never rebanned.
				Assert.False(Moderate.Reban(db.Cmd, new Account(db.Cmd, "nobody")));
			}
		}

		[Fact]
		public void KickSparesTheTopRank()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("mod", "Moderator");
				db.Join("owner", "Owner");
				db.Join("bob");

				Assert.Equal(new object[] {"/kick bob rude", "/w mod Account Kicked: bob"}, db.Say("mod", "@kick bob rude").ToArray());
				// Owner is the top rank and cannot be kicked.
				Assert.Equal(new object[] {"/w mod That rank may not be kicked."}, db.Say("mod", "@kick owner").ToArray());
			}
		}

		[Fact]
		public void ExpiredStrikeIsListedOnceAndCleared()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("bob");
				db.Join("carol");
				XbotData.AddNewStrike(db.Cmd, 5);
				XbotData.AddNewStrike(db.Cmd, 10);
				db.Exec("update tblUsers set strikestate = 1, status = '1' where accountname = 'bob';");
				db.Exec("update tblUsers set strikestate = 1, status = '2' where accountname = 'carol';");
				// Both are backdated 6 minutes: bob's strike 1 lasts 5 minutes and has expired,
				// carol's strike 2 lasts 10 and has not.
				BackdateStatus(db, "bob", 6);
				BackdateStatus(db, "carol", 6);

				Assert.Equal(new object[] {"bob"}, Moderate.GetListOfExpiredStrikes(db.Cmd).ToArray());
				Assert.False(new Account(db.Cmd, "bob").StrikeState);
				Assert.True(new Account(db.Cmd, "carol").StrikeState);
				// Listing clears the expired strike, so a second call finds none.
				Assert.Empty(Moderate.GetListOfExpiredStrikes(db.Cmd));
			}
		}
	}
}
