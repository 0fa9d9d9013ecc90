using System;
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
		public void ConnectsOnStartupListsOperatorsFirstDisconnectsAndReconnects()
		{
			using (BotHarness h = new BotHarness("AutoConnectOnLaunch", "True"))
			{
				h.WaitJoined();
				Assert.Equal(BotHarness.Bot, h.Label("lblLoggedInAs"));
				ChatUser bob = h.User("bob");
				Assert.True(BotHarness.Pump(() => h.InList("bob"), 5000));
				Assert.Equal(new string[] {"xbot", "bob"}, h.List);

				// The bot resigns: bob is the operator now and goes to the top.
				h.Type("/resign");
				Assert.True(BotHarness.Pump(() => h.List[0] == "bob", 10000), string.Join(",", h.List));
				ChatUser carol = h.User("carol");
				Assert.True(BotHarness.Pump(() => h.InList("carol"), 5000));
				Assert.Equal(new string[] {"bob", "xbot", "carol"}, h.List);

				h.Click("mnuDisconnect_Click");
				h.WaitFor(bob, "1003 LEAVE xbot");
				Assert.Equal("(disconnected)", h.Label("lblLoggedInAs"));
				Assert.Empty(h.List);

				h.Connect();
				h.WaitFor(bob, "1002 JOIN xbot");

				// The server goes away and comes back.
				((Timer)h.Get("timer3")).Interval = 1000;
				h.StopServer();
				h.WaitDisplay("Communication to the remote host has failed.");
				h.StartServer();
				Assert.True(BotHarness.Pump(() => h.List.Length == 1 && h.List[0] == "xbot", 15000), h.Display);
			}
		}

		[Fact]
		public void ShowsTalkEmoteWhisperInfoAndErrorAndSendsTypedText()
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
				h.WaitFor(bob, "1005 TALK xbot 0002 \"hi all\"");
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
				Assert.True(BotHarness.Pump(() => wf.xWhisperWindow.Text.Contains("*bob whispers: psst"), 10000), wf.xWhisperWindow.Text + "\n" + h.Display);

				((TextBox)BotHarness.Field(wf, "txtMessage")).Text = "/w bob hey";
				BotHarness.Invoke(wf, "btnSend_Click", null, EventArgs.Empty);
				h.WaitFor(bob, "1004 WHISPER xbot 0002 \"hey\"");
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
				Assert.True(BotHarness.Pump(() => ((ListView)h.Get("lvInChannel")).Items[1].ForeColor == System.Drawing.Color.Orange, 5000));
				h.Action("Unsquelch", "", "bob");
				h.WaitDisplay("bob has been unsquelched.");
				h.Action("Kick", "out", "bob");
				h.WaitFor(bob, "bob was kicked out of the channel by xbot (out).");

				bob.Send("/join Home");
				Assert.True(BotHarness.Pump(() => h.InList("bob"), 5000));
				h.Context("mnuContextPromote_Click", "", "bob");
				Assert.True(BotHarness.Pump(() => new Account(h.Db.Cmd, "bob").Priv == 50, 5000), h.Display);
				h.Context("mnuContextDemote_Click", "", "bob");
				Assert.True(BotHarness.Pump(() => new Account(h.Db.Cmd, "bob").Priv == 10, 5000), h.Display);
				h.Context("mnuContextDesignate_Click", "", "bob");
				h.WaitDisplay("bob is your new designated heir.");
				h.Context("mnuEditUser_Click", "", "bob");
				Assert.Contains(Application.OpenForms.Cast<Form>(), f => f is ModifyAccount);
				h.AnswerYes(() => h.Context("mnuContextStrike_Click", "spam", "bob"));
				h.WaitFor(bob, "bob was banned by xbot (spam).");
				Assert.Equal("1", new Account(h.Db.Cmd, "bob").Status);

				// The account history keeps bob after he has left; the action takes it from there.
				ComboBox history = (ComboBox)h.Get("drpAcctHistory");
				history.SelectedIndex = history.FindStringExact("bob");
				h.Click("drpAcctHistory_SelectionChangeCommitted");
				((CheckBox)h.Get("chkAcctHistory")).Checked = true;
				h.Action("Whois", "");
				h.WaitDisplay("bob is using a Chat client in the channel Void.");
				h.AnswerYes(() => h.Action("Ban", "flood"));
				Assert.True(BotHarness.Pump(() => new Account(h.Db.Cmd, "bob").Status == "Banned", 5000), h.Display);
			}
		}
	}
}
