/*
 * Runs the program's main window against a chat server, with other accounts joined as plain TCP
 * clients, and checks both what the window shows and the protocol lines those accounts receive.
 * Each test builds a BotHarness, sometimes with a database setup delegate and settings given as
 * alternating name and value strings. It then drives the window by typing, invoking handlers by
 * name or picking actions, and waits for display text or received lines within a timeout in
 * milliseconds. Failure messages carry the display or list text so a timeout shows what the window
 * held. The Form1 collection runs these tests one at a time with any other class in that
 * collection.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using xbot;
using Xunit;

namespace Xbot.Tests
{
	/// <summary>
	/// The bot's jobs with a chat server: the program's own Form1 against the stand-in, driven as
	/// a user clicks and types, with other accounts as plain TCP clients.
	/// </summary>
	[Collection("Form1")]
	public class ConnectedTests
	{
		[Fact]
		public void ConnectsOnStartupListsOperatorsFirstReconnectsAndDisconnects()
		{
			// The bot connects at launch, so there is no Connect call; the password given here is
			// later checked to be absent from both display and log.
			using (BotHarness h = new BotHarness("AutoConnectOnLaunch", "True", "AccountPassword", "s3cret"))
			{
				h.WaitJoined();
				Assert.Equal(BotHarness.Bot, h.Label("lblLoggedInAs"));
				ChatUser bob = h.User("bob");
				Assert.True(BotHarness.Pump(() => h.InList("bob"), 5000));
				// The bot is the operator on joining, so it heads the list ahead of bob.
				Assert.Equal(new string[] {"xbot", "bob"}, h.List);

				// The bot resigns: bob is the operator now and goes to the top.
				h.Type("/resign");
				// Once resigned, bob becomes operator and moves to index 0; the 10 second wait
				// covers the server handing the role over.
				Assert.True(BotHarness.Pump(() => h.List[0] == "bob", 10000), string.Join(",", h.List));
				ChatUser carol = h.User("carol");
				Assert.True(BotHarness.Pump(() => h.InList("carol"), 5000));
				// The operator heads the list and the others follow, xbot ahead of carol, who
				// joined later.
				Assert.Equal(new string[] {"bob", "xbot", "carol"}, h.List);

				// The server goes away and comes back; the retry timer's tick is called here.
				h.StopServer();
				// Waiting for the failure text makes sure the connection is known to be lost
				// before the server comes back.
				h.WaitDisplay("Communication to the remote host has failed.");
				// Lines typed just before the retry that succeeds go out after the logon, and the
				// password is neither shown nor logged.
				h.StartServer();
				h.Type("one");
				h.Type("two");
				// Invoking the retry timer's tick by name runs one reconnect attempt now instead
				// of waiting for the timer.
				h.Click("timer3_Tick");
				// bob and carol belonged to the stopped server, so after the reconnect only the
				// bot itself is in the list.
				Assert.True(BotHarness.Pump(() => h.List.Length == 1 && h.List[0] == "xbot", 15000), h.Display);
				Assert.Equal(BotHarness.Bot, h.Label("lblLoggedInAs"));
				// Display and log are joined so one assertion checks both for the password.
				Assert.DoesNotContain("s3cret", h.Display + h.Log);

				ChatUser dave = h.User("dave");
				h.Click("mnuDisconnect_Click");
				// dave sees the disconnect as a LEAVE line, after which the label reverts and the
				// list is emptied.
				h.WaitFor(dave, "1003 LEAVE xbot");
				Assert.Equal("(disconnected)", h.Label("lblLoggedInAs"));
				Assert.Empty(h.List);
			}
		}

		[Fact]
		public void ShowsTalkEmoteWhisperInfoAndErrorAndSendsTypedTextThroughTheQueue()
		{
			using (BotHarness h = new BotHarness())
			{
				h.Connect();
				ChatUser bob = h.User("bob");
				bob.Send("hello there");
				bob.Send("/me waves");
				bob.Send("/w xbot psst");
				h.Type("/whois bob");
				h.Type("/frobnicate");
				h.Type("hi all");
				// Typed text goes out through the send queue; bob gets it as a TALK line in
				// protocol form.
				h.WaitFor(bob, "1005 TALK xbot 0002 \"hi all\"");

				// Flushing the send queue drops what has not gone out yet.
				h.Type("one");
				h.Type("two");
				// Flush runs right after one and two are queued and before they are sent.
				h.Click("mnuFlush_Click");
				h.Type("three");
				// three is typed after the flush, so it shows the queue still works; once it has
				// arrived, one and two would already be in bob.Text had they gone out.
				h.WaitFor(bob, "\"three\"");
				Assert.DoesNotContain("\"one\"", bob.Text);
				Assert.DoesNotContain("\"two\"", bob.Text);
				// The expected lines cover a talk, an emote, a whisper, the whois answer, the
				// error for an unknown command and the bot's own talk.
				foreach (string line in new string[] {"<bob> hello there", "*bob waves*", "*bob whispers: psst", "bob is using a Chat client in the channel Home.", "That is not a valid command.", "<xbot> hi all"})
					h.WaitDisplay(line);
			}
		}

		[Fact]
		public void WhisperWindowShowsWhispersAndSendsTypedText()
		{
			using (BotHarness h = new BotHarness())
			{
				h.Connect();
				ChatUser bob = h.User("bob");
				h.Click("mnuWhisperWindow_Click");
				WhisperForm wf = (WhisperForm)h.Get("whisperform");
				Assert.True(wf.Visible);
				bob.Send("/w xbot psst");
				// The failure message holds both the whisper window and the main display, since
				// whispers could land in either.
				Assert.True(BotHarness.Pump(() => wf.xWhisperWindow.Text.Contains("*bob whispers: psst"), 10000), wf.xWhisperWindow.Text + "\n" + h.Display);

				((TextBox)BotHarness.Field(wf, "txtMessage")).Text = "/w bob hey";
				BotHarness.Invoke(wf, "btnSend_Click", null, EventArgs.Empty);
				h.WaitFor(bob, "1004 WHISPER xbot 0002 \"hey\"");
				// The echo of a sent whisper is accepted in either window.
				Assert.True(BotHarness.Pump(() => wf.xWhisperWindow.Text.Contains("You said to *bob: hey") || h.Display.Contains("You said to *bob: hey"), 5000));
			}
		}

		[Fact]
		public void ActionDropDownContextMenuAndAccountHistoryActOnAccounts()
		{
			using (BotHarness h = new BotHarness())
			{
				h.Connect();
				ChatUser bob = h.User("bob");
				Assert.True(BotHarness.Pump(() => h.InList("bob"), 5000));

				// Action picks the drop-down entry, fills the text and targets the named account.
				h.Action("Whisper", "hello bob", "bob");
				h.WaitFor(bob, "1004 WHISPER xbot 0002 \"hello bob\"");
				h.Action("Emote", "smiles", "bob");
				h.WaitFor(bob, "1023 EMOTE xbot 0002 \"smiles\"");
				h.Action("Profile", "", "bob");
				h.WaitDisplay("bob has no profile.");
				h.Action("Whois", "", "bob");
				h.WaitDisplay("bob is using a Chat client");
				h.Action("User Info", "", "bob");
				h.WaitDisplay("Account Name: bob, Rank: Guest");
				h.Action("Last Seen", "", "bob");
				h.WaitDisplay("The account bob was last seen");
				h.Action("Show Linked", "", "bob");
				h.WaitDisplay("That account is not linked.");
				h.Action("Show Report", "", "bob");
				h.WaitDisplay("The following reports are on file:");
				h.Action("Squelch", "", "bob");
				h.WaitDisplay("bob has been squelched.");
				// A squelched account is drawn in orange; index 1 is bob because the bot is listed
				// first.
				Assert.True(BotHarness.Pump(() => ((ListView)h.Get("lvInChannel")).Items[1].ForeColor == System.Drawing.Color.Orange, 5000));
				h.Action("Unsquelch", "", "bob");
				h.WaitDisplay("bob has been unsquelched.");
				h.Action("Kick", "out", "bob");
				h.WaitFor(bob, "bob was kicked out of the channel by xbot (out).");

				// The kick removed bob from the channel, so he rejoins before the context menu
				// actions, which need him in the list.
				bob.Send("/join Home");
				Assert.True(BotHarness.Pump(() => h.InList("bob"), 5000));
				h.Context("mnuContextPromote_Click", "", "bob");
				// Promote raises bob from Guest (10) to Member (50); demote brings him back to 10.
				Assert.True(BotHarness.Pump(() => new Account(h.Db.Cmd, "bob").Priv == 50, 5000), h.Display);
				h.Context("mnuContextDemote_Click", "", "bob");
				Assert.True(BotHarness.Pump(() => new Account(h.Db.Cmd, "bob").Priv == 10, 5000), h.Display);
				h.Context("mnuContextDesignate_Click", "", "bob");
				h.WaitDisplay("bob is your new designated heir.");
				h.Context("mnuEditUser_Click", "", "bob");
				// Single asserts that exactly one ModifyAccount window opened; closing it keeps it
				// from lingering into later steps.
				Form edit = Application.OpenForms.Cast<Form>().Single(f => f is ModifyAccount);
				edit.Close();
				// The strike asks a yes/no question, which AnswerYes answers yes.
				h.AnswerYes(() => h.Context("mnuContextStrike_Click", "spam", "bob"));
				h.WaitFor(bob, "bob was banned by xbot (spam).");
				// A first strike stores status "1" and bans bob from the channel.
				Assert.Equal("1", new Account(h.Db.Cmd, "bob").Status);

				// The account history keeps bob after he has left; the action takes it from there.
				ComboBox history = (ComboBox)h.Get("drpAcctHistory");
				// bob has left, so only the account history still names him; selecting him and
				// committing the change makes him the target.
				history.SelectedIndex = history.FindStringExact("bob");
				h.Click("drpAcctHistory_SelectionChangeCommitted");
				((CheckBox)h.Get("chkAcctHistory")).Checked = true;
				// With the history box checked, the action takes no account name and uses the
				// history selection.
				h.Action("Whois", "");
				h.WaitDisplay("bob is using a Chat client in the channel Void.");
				h.AnswerYes(() => h.Action("Ban", "flood"));
				Assert.True(BotHarness.Pump(() => new Account(h.Db.Cmd, "bob").Status == "Banned", 5000), h.Display);
			}
		}

		[Fact]
		public void AnswersCommandsTalkedAndWhisperedByRankAutoResponsesAndPages()
		{
			// Setup makes bob Owner and adds a talked auto-response for badword that also kicks.
			// The 60000 ms repeat interval appears as "60 seconds" in the page reply.
			using (BotHarness h = new BotHarness(db =>
			{
				db.Join("bob", "Owner");
				db.Exec("insert into tblAutoResponses (keyword, whisper, message, command, enabled) values ('badword', 0, 'Watch your language.', 'KICK', 1);");
			}, "PageStartEnabled", "True", "PageRepeat", "True", "PageRepeatInterval", "60000"))
			{
				h.Connect();
				ChatUser carol = h.User("carol");
				ChatUser bob = h.User("bob");
				Assert.True(BotHarness.Pump(() => h.InList("bob") && h.InList("carol"), 5000));

				bob.Send("/w xbot @version");
				// A whispered command is answered by whisper to bob; the talked one is answered in
				// the channel, as carol sees.
				h.WaitFor(bob, "1004 WHISPER xbot 0002 \"Xbot version 1.3.31\"");
				bob.Send("@version");
				h.WaitFor(carol, "1005 TALK xbot 0002 \"Xbot version 1.3.31\"");
				// time answers whispers only; a talked one goes unanswered.
				bob.Send("@time");
				bob.Send("/w xbot @time");
				h.WaitFor(bob, "1004 WHISPER xbot 0002 \"The local time is: ");
				bob.Send("/w xbot @say hello all");
				h.WaitFor(carol, "1005 TALK xbot 0002 \"hello all\"");
				bob.Send("/w xbot @who");
				// The who list follows the channel list: the bot, then carol, who joined before
				// bob.
				h.WaitFor(bob, "1004 WHISPER xbot 0002 \"xbot, carol, bob\"");
				carol.Send("/w xbot @page");
				h.WaitFor(carol, "1004 WHISPER xbot 0002 \"You have insufficient rights.\"");
				// Exactly one time answer across both texts proves the talked @time went
				// unanswered.
				Assert.Single(System.Text.RegularExpressions.Regex.Matches(bob.Text + carol.Text, "The local time is"));

				bob.Send("/w xbot @page");
				h.WaitFor(bob, "1004 WHISPER xbot 0002 \"Paging. . . Set to repeat every 60 seconds.\"");
				// A repeating page enables the repeat timer; silencing the pager disables it
				// again.
				Assert.True(((Timer)h.Get("tmrPageRepeater")).Enabled);
				h.Click("mnuSilencePage_Click");
				h.WaitDisplay("Pager Silenced.");
				Assert.False(((Timer)h.Get("tmrPageRepeater")).Enabled);

				// Upper-case BADWORD still triggers the keyword badword.
				carol.Send("you BADWORD");
				h.WaitFor(bob, "1005 TALK xbot 0002 \"Watch your language.\"");
				h.WaitFor(bob, "carol was kicked out of the channel by xbot.");

				bob.Send("/w xbot @cleardisplay");
				// cleardisplay, sent by whisper, wipes the display, including that whisper's own
				// line.
				Assert.True(BotHarness.Pump(() => !h.Display.Contains("bob whispers"), 10000), h.Display);
			}
		}

		[Fact]
		public void OnJoinRecordsGreetsByRankDeliversBotmailAndRebans()
		{
			// Setup blanks the Guest (level 10) join message, makes alice and bob Members, leaves
			// botmail from bob to carol, and bans dave with the reason cheater.
			using (BotHarness h = new BotHarness(db =>
			{
				db.Exec("update tblPriv set PrivJoinMsg = '' where PrivLevel = 10;");
				db.Join("alice", "Member");
				db.Join("bob", "Member");
				db.Say("bob", "@sendmail carol hello carol");
				db.Join("dave");
				db.Exec("update tblUsers set status = 'Banned', statusreason = 'cheater' where accountname = 'dave';");
			}, "GreetingsEnabled", "True", "CheckBotMailOnJoin", "True", "Moderate", "True"))
			{
				h.Connect();
				ChatUser alice = h.User("alice");
				// The greeting goes to the channel as a talk line naming the joiner.
				h.WaitFor(alice, "1005 TALK xbot 0002 \"Hello alice.\"");
				ChatUser carol = h.User("carol");
				ChatUser dave = h.User("dave");
				// Botmail arrives as two whispers, the sender and date first, then the message.
				h.WaitFor(carol, "1004 WHISPER xbot 0002 \"Botmail From: bob, Sent: ");
				h.WaitFor(carol, "1004 WHISPER xbot 0002 \"Msg: hello carol\"");
				// dave is rebanned on joining with the reason stored in his row.
				h.WaitFor(dave, "dave was banned by xbot (cheater).");
				Account recorded = new Account(h.Db.Cmd, "carol");
				Assert.Equal("Guest", recorded.PrivName);
				Assert.InRange(DateTime.Now - Convert.ToDateTime(recorded.LastSeenDate), TimeSpan.Zero, TimeSpan.FromMinutes(1));
				// With the Guest join message blanked, carol is greeted with no welcome text.
				Assert.DoesNotContain("Welcome", carol.Text);
			}
		}

		[Fact]
		public void LockoutClientLockoutTagBansAndSpambotModeTurnJoinersAway()
		{
			using (BotHarness h = new BotHarness(db =>
			{
				// The restricted tag spam whispers its message and kicks; the permitted tag ok
				// takes no action.
				db.Exec("insert into tblRestrictedTags (keyword, whisper, message, command, enabled) values ('spam', 1, 'No spam tags.', 'KICK', 1);");
				db.Exec("insert into tblPermittedTags (keyword, whisper, message, command, enabled) values ('ok', 0, '', 'NONE', 1);");
			}, "Moderate", "True", "LockoutEnabled", "True", "LockoutRank", "10"))
			{
				h.Connect();
				ChatUser eve = h.User("eve");
				// Lockout rank 10 covers Guests, so a new account such as eve is kicked on
				// joining.
				h.WaitFor(eve, "eve was kicked out of the channel by xbot (You are a victim of lockout mode.).");

				// Settings are changed on the live harness, and each later joiner meets the new
				// rules.
				h.Settings.LockoutEnabled = false;
				h.Settings.LockCHAT = true;
				h.Settings.ClientLockPrivLevel = 50;
				h.Settings.ClientLockMethod = "BAN";
				ChatUser frank = h.User("frank");
				// Client lock at rank 50 with method BAN bans the Guest frank.
				h.WaitFor(frank, "frank was banned by xbot (Unauthorized clients are not permitted.).");

				h.Settings.LockCHAT = false;
				h.Settings.TagBanEnabled = true;
				ChatUser spammer = h.User("bigspam");
				h.WaitFor(spammer, "1004 WHISPER xbot 0002 \"No spam tags.\"");
				// bigspam contains the restricted tag spam, so it is whispered the tag's message
				// and kicked.
				h.WaitFor(spammer, "bigspam was kicked out of the channel by xbot.");
				// Switching restrict mode off bans joiners lacking a permitted tag: gok contains
				// ok and is spared, harry is banned.
				h.Settings.TagBanRestrictMode = false;
				h.User("gok");
				ChatUser harry = h.User("harry");
				h.WaitFor(harry, "harry was banned by xbot (Tag banned.).");
				// harry joined after gok, so any action on gok would already be in harry's text.
				Assert.DoesNotContain("gok was", harry.Text);

				h.Settings.TagBanEnabled = false;
				h.Click("mnuSpamBotMode_Click");
				ChatUser ivan = h.User("ivan");
				h.Type("/squelch ivan");
				// In spam bot mode a squelch turns into a ban with the autospam reason.
				h.WaitFor(ivan, "ivan was banned by xbot (Autospam protection.).");
			}
		}

		[Fact]
		public void TimersUnbanExpiredStrikesRejoinForUnbansKeepAliveRunWebCommandsAndCaptureTheAddress()
		{
			// One strike level lasting 10 minutes; the strike and address timers run every 300 ms
			// and the unban scan every 1 ms, so each fires within the waits below.
			using (BotHarness h = new BotHarness(db => db.Exec("insert into tblStrike (StrikeNumber, StrikeLength) values (1, 10);"),
				"StrikeCheckInterval", "300", "RegistrationUnbanEnabled", "True", "RegistrationUnbanScanInterval", "1", "CaptureIP", "True", "CaptureIPInterval", "300"))
			{
				h.Connect();
				ChatUser bob = h.User("bob");
				// With CaptureIP on, the address file exists right after connecting.
				Assert.True(File.Exists("c:\\xbotwebaddress.txt"));

				// A strike given an hour ago with a ten minute length has run out.
				h.Type("/ban fred");
				h.WaitDisplay("fred was banned by xbot.");
				h.Db.Join("fred");
				// fred is set to strike one with a status date an hour back, well past the 10
				// minute length, so the strike timer unbans him.
				h.Db.Exec("update tblUsers set status = '1', strikestate = 1, statusdate = '" + DateTime.Now.AddHours(-1).ToString("yyyy-MM-dd HH:mm:ss") + "' where accountname = 'fred';");
				h.WaitDisplay("fred was unbanned by xbot.");
				Assert.False(new Account(h.Db.Cmd, "fred").StrikeState);

				h.Db.Exec("insert into tblUnban (AccountName) values ('gina');");
				// A row in tblUnban makes the bot leave and rejoin, which bob sees as LEAVE then
				// JOIN.
				h.WaitFor(bob, "1003 LEAVE xbot");
				h.WaitFor(bob, "1002 JOIN xbot");

				// The web command file is read, run as if typed, and then deleted.
				File.WriteAllText("c:\\xbotwebcommand.txt", "/emote says hi from the web");
				h.WaitFor(bob, "1023 EMOTE xbot 0002 \"says hi from the web\"");
				Assert.False(File.Exists("c:\\xbotwebcommand.txt"));

				((Timer)h.Get("timer2")).Interval = 300;
				Assert.True(BotHarness.Pump(() => h.Log.Contains("<XBOT> /whoami"), 5000));
				h.Wait(1000);
				Assert.DoesNotContain("You are xbot", h.Display);
			}
		}
	}
}
