/*
 * Opens each dialog the way its caller does, fills controls by name, clicks OK and reads the saved
 * rows back through the data classes. Get looks only in the form's top-level Controls collection,
 * and ClickOK expects the dialog to be hidden once pending messages have run. Most tests work on a
 * fresh TestDb that is disposed at the end of its using block. The first-start test runs in a new
 * temporary directory so that the files it checks are created by that start.
 */
using System;
using System.Collections;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Resources;
using System.Windows.Forms;
using xbot;
using Xunit;

namespace Xbot.Tests
{
	/// <summary>
	/// The dialogs the main window and Options open, driven as the program does: created with the
	/// shared command, controls set, OK clicked. Each must save through its data method. The
	/// dialogs are shown modeless (a hidden button does not click); they need a display, so run
	/// under xvfb-run.
	/// </summary>
	public class FormTests
	{
		private static T Get<T>(Form form, string name) where T : Control
		{
			// The string indexer returns null for an unknown name, and the cast lets null through,
			// so a wrong name shows up later as a NullReferenceException.
			return (T)form.Controls[name];
		}

		private static void ClickOK(Form form)
		{
			Get<Button>(form, "btnOK").PerformClick();
			// DoEvents lets the click's messages run before Visible is checked.
			Application.DoEvents();
			Assert.False(form.Visible);
		}

		[Fact]
		public void FirstStartOpensTheWindowWithoutErrorAndCreatesSettingsDatabaseAndLog()
		{
			string old = Directory.GetCurrentDirectory();
			// A unique temp directory, made current, gives a first start with no config, database
			// or log present.
			string dir = Path.Combine(Path.GetTempPath(), "xbot-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			Directory.SetCurrentDirectory(dir);
			try
			{
				using (Form1 form = new Form1())
				{
					form.Show();
					Application.DoEvents();
					Assert.True(form.Visible);
					// xdisplay is not public; an empty display means no error text was written on
					// start.
					RichTextBox display = (RichTextBox)typeof(Form1).GetField("xdisplay", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
					Assert.Equal("", display.Text.Trim());
					Assert.True(File.Exists("xbotconfig.xml"));
					Assert.True(File.Exists("xbotdb.mdb"));
					Assert.NotEmpty(Directory.GetFiles(".", "*.log"));
					Assert.Equal(16, form.Icon.Width);
					Assert.IsType<Icon>(new ResourceManager(typeof(Form1)).GetObject("notifyIcon1.Icon"));
					Assert.NotNull(new UserFilter().Icon);
					Assert.NotNull(new WhisperForm().Icon);
				}
			}
			finally
			{
				Directory.SetCurrentDirectory(old);
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void DebugWindowHidesOnCloseAndShowsAgain()
		{
			using (DebugForm form = new DebugForm())
			{
				form.Show();
				// Close hides the debug window instead of disposing it, so it can be shown again.
				form.Close();
				Assert.False(form.IsDisposed);
				Assert.False(form.Visible);
				form.Show();
				Assert.True(form.Visible);
			}
		}

		[Fact]
		public void ModifyAccountShowsTheAccountAndSavesRankStatusAndReason()
		{
			using (TestDb db = new TestDb())
			{
				db.Join("Alice");
				using (ModifyAccount form = new ModifyAccount(db.Cmd, "Alice"))
				{
					form.Show();
					Assert.Equal("Guest", Get<ComboBox>(form, "cboRank").Text);
					Assert.Equal("Normal", Get<ComboBox>(form, "cboStatus").Text);
					Get<ComboBox>(form, "cboRank").SelectedItem = "Moderator";
					Get<ComboBox>(form, "cboStatus").Text = "Banned";
					Get<TextBox>(form, "txtReason").Text = "Spam";
					ClickOK(form);
				}
				Account account = new Account(db.Cmd, "Alice");
				// Moderator is saved as privilege 100.
				Assert.Equal(100, account.Priv);
				Assert.Equal("Banned", account.Status);
				Assert.Equal("Spam", account.StatusReason);
			}
		}

		[Fact]
		public void AddAccountAddsTheAccountWithTheChosenRank()
		{
			using (TestDb db = new TestDb())
			{
				using (AddAccount form = new AddAccount(db.Cmd))
				{
					form.Show();
					Get<TextBox>(form, "txtAccount").Text = "Bob";
					Get<ComboBox>(form, "cboRank").SelectedItem = "Member";
					ClickOK(form);
				}
				Account account = new Account(db.Cmd, "Bob");
				Assert.True(account.ExistsInDb);
				// Member is saved as privilege 50; a new account's status is Normal.
				Assert.Equal(50, account.Priv);
				Assert.Equal("Normal", account.Status);
			}
		}

		[Fact]
		public void ProxyModIsAddedThenModified()
		{
			using (TestDb db = new TestDb())
			{
				// AddProxyMod takes no command yet saves into the same database that
				// ModifyProxyMod reads.
				using (AddProxyMod form = new AddProxyMod())
				{
					form.Show();
					Get<TextBox>(form, "txtAccount").Text = "ModBot";
					Get<TextBox>(form, "txtPrefix").Text = "!";
					Get<TextBox>(form, "txtKick").Text = "kick";
					Get<TextBox>(form, "txtStrike").Text = "strike";
					Get<TextBox>(form, "txtBan").Text = "ban";
					ClickOK(form);
				}
				using (ModifyProxyMod form = new ModifyProxyMod(db.Cmd, "ModBot"))
				{
					form.Show();
					Assert.Equal("!", Get<TextBox>(form, "txtPrefix").Text);
					Get<TextBox>(form, "txtBan").Text = "permban";
					ClickOK(form);
				}
				ArrayList mods = XbotData.GetProxyMods();
				Assert.Single(mods);
				// Each mod is a string array of name, prefix, kick, strike and ban; only ban was
				// changed.
				Assert.Equal(new string[] {"ModBot", "!", "kick", "strike", "permban"}, (string[])mods[0]);
			}
		}

		[Fact]
		public void CommandDialogModifiesABuiltInCommandAndAddsADeletableOne()
		{
			using (TestDb db = new TestDb())
			{
				using (AddModifyCommand form = new AddModifyCommand(db.Cmd, "kick", false))
				{
					form.Show();
					Assert.Equal("100", Get<TextBox>(form, "txtLevel").Text);
					Get<TextBox>(form, "txtLevel").Text = "150";
					Get<CheckBox>(form, "chkEnabled").Checked = false;
					Get<ComboBox>(form, "cboOutput").SelectedItem = "TALK";
					ClickOK(form);
				}
				XbotCommand kick = new XbotCommand(db.Cmd, "kick");
				Assert.Equal(150, kick.CommandLevel);
				Assert.False(kick.Enabled);
				Assert.Equal("TALK", kick.OutputType);
				// A built-in command stays undeletable: DeleteCommand removes 0 rows for kick and
				// 1 for the added command.
				Assert.Equal(0, XbotData.DeleteCommand("kick"));

				using (AddModifyCommand form = new AddModifyCommand(db.Cmd, "", true))
				{
					form.Show();
					Get<TextBox>(form, "txtName").Text = "hello";
					Get<TextBox>(form, "txtLevel").Text = "10";
					Get<TextBox>(form, "txtHelp").Text = "Says hello.";
					ClickOK(form);
				}
				Assert.Equal("Says hello.", new XbotCommand(db.Cmd, "hello").HelpText);
				Assert.Equal(1, XbotData.DeleteCommand("hello"));
			}
		}

		[Fact]
		public void TriggerDialogAddsThenRenamesAnAutoResponse()
		{
			using (TestDb db = new TestDb())
			{
				using (AddModifyTrigger form = new AddModifyTrigger(db.Cmd, AddModifyTrigger.Type.AutoResponse, "", true))
				{
					form.Show();
					Get<TextBox>(form, "txtKeyword").Text = "hi";
					Get<TextBox>(form, "txtMessage").Text = "Hello there";
					Get<CheckBox>(form, "chkWhisper").Checked = true;
					ClickOK(form);
				}
				using (AddModifyTrigger form = new AddModifyTrigger(db.Cmd, AddModifyTrigger.Type.AutoResponse, "hi", false))
				{
					form.Show();
					Assert.Equal("Hello there", Get<TextBox>(form, "txtMessage").Text);
					Get<TextBox>(form, "txtKeyword").Text = "hey";
					Get<ComboBox>(form, "cboCommand").SelectedItem = "KICK";
					ClickOK(form);
				}
				AutoResponse ar = new AutoResponse(db.Cmd, "hey");
				Assert.Equal("Hello there", ar.Message);
				Assert.True(ar.Whisper && ar.Enabled);
				Assert.Equal("KICK", ar.Command);
				// Renaming moves the row: a lookup of the old keyword finds no trigger, while
				// whisper and enabled carry over.
				Assert.Equal("", new AutoResponse(db.Cmd, "hi").Trigger);
			}
		}

		[Fact]
		public void TagDialogsSaveToTheirOwnTables()
		{
			using (TestDb db = new TestDb())
			{
				using (AddModifyTrigger form = new AddModifyTrigger(db.Cmd, AddModifyTrigger.Type.PermittedTag, "", true))
				{
					form.Show();
					Get<TextBox>(form, "txtKeyword").Text = "[OK]";
					ClickOK(form);
				}
				using (AddModifyTrigger form = new AddModifyTrigger(db.Cmd, AddModifyTrigger.Type.RestrictedTag, "", true))
				{
					form.Show();
					Get<TextBox>(form, "txtKeyword").Text = "[XX]";
					Get<ComboBox>(form, "cboCommand").SelectedItem = "BAN";
					ClickOK(form);
				}
				Assert.Equal("NONE", new PermittedTag(db.Cmd, "[OK]").Command);
				// [XX] went to the restricted table, so the permitted lookup finds nothing; a
				// permitted tag's command defaults to NONE.
				Assert.Equal("", new PermittedTag(db.Cmd, "[XX]").Trigger);
				Assert.Equal("BAN", new RestrictedTag(db.Cmd, "[XX]").Command);
			}
		}
	}
}
