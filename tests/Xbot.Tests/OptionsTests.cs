/*
 * Drives the main window's menu handlers as a user would and checks what Options and its dialogs
 * show and write back to the database, the settings file and the main window. Reflection reaches
 * the private designer controls and handlers. Drive calls a handler, which blocks in ShowDialog,
 * while a Windows Forms timer ticking inside each modal loop feeds a scripted list of Steps to the
 * window on top. Values read inside steps are kept in locals and asserted after Drive returns.
 */
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using xbot;
using Xunit;

namespace Xbot.Tests
{
	/// <summary>
	/// The main window's menu jobs, driven as a user does: Form1 built as Main builds it (in
	/// TestDb's throwaway directory), its menu handlers called, and the modal windows they open
	/// (Options, its dialogs, the confirmations) worked from a timer tick once each is on top. The
	/// message boxes are Mono's own forms, found among the open forms. Run under xvfb-run.
	/// </summary>
	public class OptionsTests
	{
		/// <summary>
		/// NonPublic is needed because the controls and handlers are private designer members.
		/// </summary>
		private const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

		private static T Get<T>(object owner, string name)
		{
			// A wrong field name makes GetField return null and the call throw a
			// NullReferenceException.
			return (T)owner.GetType().GetField(name, Members).GetValue(owner);
		}

		private static void Call(object owner, string name)
		{
			MethodInfo method = owner.GetType().GetMethod(name, Members);
			try
			{
				// Event handlers take a sender and EventArgs, so the owner stands in as sender; a
				// method without parameters gets null.
				method.Invoke(owner, method.GetParameters().Length == 0 ? null : new object[] {owner, EventArgs.Empty});
			}
			catch (TargetInvocationException ex)
			{
				// Rethrows the handler's own exception, so a failed Assert inside it reads as such
				// and not as a reflection wrapper.
				throw ex.InnerException;
			}
		}

		/// <summary>
		/// Brings the button's tab page forward, as a user must, then clicks it.
		/// </summary>
		private static void Click(object owner, string button)
		{
			Button control = Get<Button>(owner, button);
			// Walks up from the button; each TabPage on the way becomes the selected tab of its
			// parent TabControl, so nested tabs all come forward before the click.
			for (Control page = control; page.Parent != null; page = page.Parent)
				if (page is TabPage)
					((TabControl)page.Parent).SelectedTab = (TabPage)page;
			control.PerformClick();
		}

		private static void Select(object options, string list, string text)
		{
			// Every item is set, so the item with that text ends up the only selection and earlier
			// selections are cleared.
			foreach (ListViewItem item in Get<ListView>(options, list).Items)
				item.Selected = item.Text == text;
		}

		private static string[] Texts(object options, string list)
		{
			ArrayList texts = new ArrayList();
			foreach (ListViewItem item in Get<ListView>(options, list).Items)
				texts.Add(item.Text);
			return (string[])texts.ToArray(typeof(string));
		}

		/// <summary>
		/// One action on the window that must then be on top.
		/// </summary>
		private class Step
		{
			/// <summary>
			/// The form type expected on top when this step's turn comes; IsInstanceOfType also
			/// accepts subclasses.
			/// </summary>
			public Type Window;
			public Action<Form> Act;
		}

		private static Step On<T>(Action<T> act) where T : Form
		{
			Step step = new Step();
			step.Window = typeof(T);
			// Wraps the typed action so Drive can hold steps for different window types in one
			// array.
			step.Act = delegate(Form form) { act((T)form); };
			return step;
		}

		/// <summary>
		/// Answers Yes to the confirmation on top.
		/// </summary>
		private static Step Yes()
		{
			return Press("Yes");
		}

		/// <summary>
		/// Clicks the button with that text on the message box on top, which must hold message
		/// when one is given.
		/// </summary>
		private static Step Press(string answer, string message = null)
		{
			Step step = new Step();
			// Message boxes are shown as a private nested form, so the step matches that type.
			step.Window = typeof(MessageBox).GetNestedType("MessageBoxForm", BindingFlags.NonPublic);
			step.Act = delegate(Form box)
			{
				if (message != null)
					Assert.Contains(message, Get<string>(box, "msgbox_text"));
				// Every button with that caption is clicked; with no match the box stays open
				// until the deadline closes it.
				foreach (Control control in box.Controls)
					if (control.Text == answer)
						((Button)control).PerformClick();
			};
			return step;
		}

		/// <summary>
		/// Calls the handler, which opens modal windows, and takes the steps in order, each once its
		/// window is on top and no earlier step on that window is still running. A step that fails,
		/// an unexpected window or 15 seconds without progress closes the modal windows left, so the
		/// handler returns and the test fails.
		/// </summary>
		private static void Drive(Form1 main, string handler, params Step[] steps)
		{
			// next is the index of the step to run, busy holds windows whose step has not
			// returned, and error keeps the first failure.
			int next = 0;
			ArrayList busy = new ArrayList();
			Exception error = null;
			DateTime deadline = DateTime.Now.AddSeconds(15);
			// A Windows Forms timer ticks on the UI thread and goes on ticking inside the nested
			// message loop each ShowDialog runs, which is how steps run while Call below is
			// blocked.
			Timer timer = new Timer();
			timer.Interval = 50;
			timer.Tick += delegate
			{
				// The form opened last is taken as the one on top.
				Form top = Application.OpenForms[Application.OpenForms.Count - 1];
				if (error == null && DateTime.Now > deadline)
					error = new Exception("Stuck before step " + next + " with " + top.GetType().Name + " \"" + top.Text + "\" on top.");
				// A modal window that no step is working on and the next step does not expect is a
				// failure; a non-modal top, such as the main window before a dialog shows, is just
				// waited on.
				if (error == null && top.Modal && !busy.Contains(top) && (next == steps.Length || !steps[next].Window.IsInstanceOfType(top)))
					error = new Exception("Unexpected window at step " + next + ": " + top.GetType().Name + " " + Texts(top));
				if (error != null)
				{
					// Closing the modal top ends its ShowDialog; on later ticks the next one down
					// closes, until the handler returns.
					if (top.Modal)
						top.Close();
					return;
				}
				// Waits while a step still runs on the top window, e.g. an Options step whose
				// click opened a dialog that has just closed; without this the next Options step
				// would start inside the unfinished one.
				if (next == steps.Length || busy.Contains(top) || !steps[next].Window.IsInstanceOfType(top))
					return;
				Step step = steps[next++];
				busy.Add(top);
				// The 15 seconds start again with each step, so they limit each wait and not the
				// whole run.
				deadline = DateTime.Now.AddSeconds(15);
				// BeginInvoke runs the step as a later message, after this tick returns, so the
				// timer keeps ticking while the step blocks in a dialog it opened.
				top.BeginInvoke((MethodInvoker)delegate
				{
					try
					{
						step.Act(top);
					}
					catch (Exception ex)
					{
						// Kept for the next tick, which then closes the modal windows.
						error = ex;
					}
					busy.Remove(top);
				});
			};
			timer.Start();
			try
			{
				// Returns only once every modal window the handler opened has closed.
				Call(main, handler);
			}
			finally
			{
				// Stopped even when the handler throws, so no tick reaches a later test.
				timer.Stop();
			}
			if (error != null)
				throw error;
			// Every step must have been taken; a handler that returned early leaves this short.
			Assert.Equal(steps.Length, next);
		}

		private static string Texts(Control control)
		{
			// Joins the text of the control and all its descendants, for the unexpected-window
			// message.
			string text = control.Text;
			foreach (Control child in control.Controls)
				text += " | " + Texts(child);
			return text;
		}

		private static Form1 OpenMain()
		{
			Form1 main = new Form1();
			main.Show();
			// Handles the messages queued by showing the window before the test acts on it.
			Application.DoEvents();
			return main;
		}

		[Fact]
		public void OptionsShowsTheSettingsAndTheDatabaseAndSaveReachesTheMainWindow()
		{
			using (TestDb db = new TestDb())
			{
				// Saved before Form1 is built, so the window and Options start from these values.
				XbotConfig config = new XbotConfig();
				config.AccountName = "Bot1";
				config.LockoutRank = 100;
				config.TagBanAction = "KICK";
				config.Save();
				db.Join("Alice", "Member");
				XbotData.AddProxyMod("ModBot", "!", "kick", "strike", "ban");
				XbotData.Add8BallSaying("Ask again later.");
				XbotData.AddNewStrike(db.Cmd, 30);
				AutoResponse response = new AutoResponse();
				response.Trigger = "hi";
				response.Message = "Hello";
				response.Add(db.Cmd);
				PermittedTag permitted = new PermittedTag();
				permitted.Trigger = "[OK]";
				permitted.Add(db.Cmd);
				RestrictedTag restricted = new RestrictedTag();
				restricted.Trigger = "[XX]";
				restricted.Add(db.Cmd);
				using (Form1 main = OpenMain())
				{
					Drive(main, "mnuLoadOptionsForm_Click", On<OptionsForm>(delegate(OptionsForm options)
					{
						Assert.Equal("Bot1", Get<TextBox>(options, "txtAcctName").Text);
						// LockoutRank 100 shows as its rank description.
						Assert.Equal("Moderator", Get<ComboBox>(options, "cboLockoutPriv").Text);
						Assert.Equal("KICK", Get<ComboBox>(options, "cboTagBanAction").Text);
						Assert.Equal(new string[] {"Alice"}, Texts(options, "listView1"));
						Assert.Equal("Member", Get<ListView>(options, "listView1").Items[0].SubItems[1].Text);
						Assert.Equal(new string[] {"ModBot"}, Texts(options, "lvProxy"));
						Assert.Equal(new string[] {"Ask again later."}, Texts(options, "lv8Ball"));
						Assert.Contains("kick", Texts(options, "lvCmd"));
						Assert.Equal(new string[] {"10", "50", "100", "200"}, Texts(options, "lvPrivs"));
						// The one strike added shows as level number 1.
						Assert.Equal(new string[] {"1"}, Texts(options, "lvStrikes"));
						Assert.Equal(new string[] {"hi"}, Texts(options, "lvAutoResponse"));
						Assert.Equal(new string[] {"[OK]"}, Texts(options, "lvPermitTags"));
						Assert.Equal(new string[] {"[XX]"}, Texts(options, "lvRestrictTags"));
						Assert.Equal("10", Get<TextBox>(options, "txtPageInterval").Text);

						// The third tab, which Save records as LastOptionTab 2.
						Get<TabControl>(options, "tabControl1").SelectedIndex = 2;
						Get<TextBox>(options, "txtAcctName").Text = "Bot2";
						Get<RadioButton>(options, "rdoPageRepeat").PerformClick();
						Get<TextBox>(options, "txtPageInterval").Text = "3";
						Get<CheckBox>(options, "chkTimestamp").Checked = true;
						Get<CheckBox>(options, "chkCaptureIP").Checked = true;
						Get<TextBox>(options, "txtCaptureInterval").Text = "2";
						Get<TextBox>(options, "txtLogFileName").Text = "other.log";
						// Choosing Guest must save its level, 10, as LockoutRank.
						Get<ComboBox>(options, "cboLockoutPriv").Text = "Guest";
						Click(options, "btnSave");
					}));

					// Read back from the file, so the assertions check what Save wrote and not an
					// object in memory.
					config = new XbotConfig();
					config.Load();
					Assert.Equal("Bot2", config.AccountName);
					Assert.True(config.PageRepeat);
					Assert.Equal(10, config.LockoutRank);
					Assert.Equal(2, config.LastOptionTab);

					// The page interval of 3 reaches the main window's timer as 3000 ms and the
					// capture interval of 2 as 120000 ms, so one is taken in seconds and the other
					// in minutes.
					Assert.Equal(3000, Get<Timer>(main, "tmrPageRepeater").Interval);
					Assert.True(Get<MenuItem>(main, "mnuTimestamp").Checked);
					Assert.True(Get<Timer>(main, "tmrCaptureIP").Enabled);
					Assert.Equal(120000, Get<Timer>(main, "tmrCaptureIP").Interval);
					// The log is reopened under the new file name.
					Assert.EndsWith("other.log", Get<FileStream>(main, "fs").Name);
					Assert.True(File.Exists("c:\\other.log"));
				}
			}
		}

		[Fact]
		public void ClosingOptionsKeepsTheLogWritingOnItsEndAndTakesAZeroUnbanScanInterval()
		{
			using (TestDb db = new TestDb())
			{
				XbotConfig config = new XbotConfig();
				config.RegistrationUnbanScanInterval = 0;
				config.Save();
				// Kept so the file can be put back inside the step after the failed save.
				byte[] saved = File.ReadAllBytes("xbotconfig.xml");
				using (Form1 main = OpenMain())
				{
					FileStream log = Get<FileStream>(main, "fs");
					Drive(main, "mnuLoadOptionsForm_Click", On<OptionsForm>(delegate(OptionsForm options)
					{
						// A settings file that cannot be written is reported and Options stays open.
						File.Delete("xbotconfig.xml");
						// A directory at the settings path makes the save fail.
						Directory.CreateDirectory("xbotconfig.xml");
						Click(options, "btnSave");
					}), Press("OK", "Failed to save the configuration file."), On<OptionsForm>(delegate(OptionsForm options)
					{
						Directory.Delete("xbotconfig.xml");
						File.WriteAllBytes("xbotconfig.xml", saved);
						Click(options, "btnCancel");
					}));
					// Cancel must leave the main window holding the same log stream.
					Assert.Same(log, Get<FileStream>(main, "fs"));
					// The saved zero reaches the main window's unban-scan timer as 60000 ms.
					Assert.Equal(60000, Get<Timer>(main, "tmrRegUnbanScan").Interval);
				}
			}
		}

		[Fact]
		public void AccountsAndProxyModsAreAddedModifiedAndDeletedFromTheirTabs()
		{
			using (TestDb db = new TestDb())
			using (Form1 main = OpenMain())
			{
				// Filled in by the steps and asserted after Drive returns.
				string[] added = null, modified = null, deleted = null, modsAdded = null, modsDeleted = null;
				string status = null, ban = null;
				Drive(main, "mnuLoadOptionsForm_Click",
					On<OptionsForm>(delegate(OptionsForm options) { Click(options, "btnAddUsers"); }),
					On<AddAccount>(delegate(AddAccount dialog)
					{
						Get<TextBox>(dialog, "txtAccount").Text = "Bob";
						Get<ComboBox>(dialog, "cboRank").SelectedItem = "Member";
						Click(dialog, "btnOK");
					}),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						added = Texts(options, "listView1");
						Select(options, "listView1", "Bob");
						Click(options, "btnModifyUser");
					}),
					On<ModifyAccount>(delegate(ModifyAccount dialog)
					{
						Get<ComboBox>(dialog, "cboStatus").Text = "Banned";
						Click(dialog, "btnOK");
					}),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						modified = Texts(options, "listView1");
						// Column 2 of the account list holds the status.
						status = Get<ListView>(options, "listView1").Items[0].SubItems[2].Text;
						Select(options, "listView1", "Bob");
						// With this box checked the delete asks nothing, so no Yes step follows
						// it.
						Get<CheckBox>(options, "chkUserNoConfirm").Checked = true;
						Click(options, "btnDeleteUser");
						deleted = Texts(options, "listView1");
						Click(options, "btnProxyAdd");
					}),
					On<AddProxyMod>(delegate(AddProxyMod dialog)
					{
						Get<TextBox>(dialog, "txtAccount").Text = "ModBot";
						Get<TextBox>(dialog, "txtPrefix").Text = "!";
						Click(dialog, "btnOK");
					}),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						modsAdded = Texts(options, "lvProxy");
						Select(options, "lvProxy", "ModBot");
						Click(options, "btnProxyModify");
					}),
					On<ModifyProxyMod>(delegate(ModifyProxyMod dialog)
					{
						Get<TextBox>(dialog, "txtBan").Text = "permban";
						Click(dialog, "btnOK");
					}),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						// Column 4 of the proxy list holds the ban command.
						ban = Get<ListView>(options, "lvProxy").Items[0].SubItems[4].Text;
						Select(options, "lvProxy", "ModBot");
						Click(options, "btnProxyDelete");
					}),
					Yes(),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						modsDeleted = Texts(options, "lvProxy");
						Click(options, "btnCancel");
					}));
				Assert.Equal(new string[] {"Bob"}, added);
				Assert.Equal(new string[] {"Bob"}, modified);
				Assert.Equal("Banned", status);
				Assert.Empty(deleted);
				Assert.False(new Account(db.Cmd, "Bob").ExistsInDb);
				Assert.Equal(new string[] {"ModBot"}, modsAdded);
				Assert.Equal("permban", ban);
				Assert.Empty(modsDeleted);
				Assert.Empty(XbotData.GetProxyMods());
			}
		}

		[Fact]
		public void CommandsAutoResponsesAndTagsAreAddedAndDeletedFromTheirTabs()
		{
			using (TestDb db = new TestDb())
			using (Form1 main = OpenMain())
			{
				bool commandAdded = false, commandDeleted = false;
				string[] responses = null, permitted = null, restricted = null;
				int left = -1;
				Drive(main, "mnuLoadOptionsForm_Click",
					On<OptionsForm>(delegate(OptionsForm options) { Click(options, "btnAddCommand"); }),
					On<AddModifyCommand>(delegate(AddModifyCommand dialog)
					{
						Get<TextBox>(dialog, "txtName").Text = "hello";
						Get<TextBox>(dialog, "txtLevel").Text = "10";
						Click(dialog, "btnOK");
					}),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						// The command list holds other commands too, so only whether hello is
						// present is checked.
						commandAdded = Array.IndexOf(Texts(options, "lvCmd"), "hello") >= 0;
						Select(options, "lvCmd", "hello");
						Click(options, "btnDeleteCommand");
					}),
					Yes(),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						commandDeleted = Array.IndexOf(Texts(options, "lvCmd"), "hello") < 0;
						Click(options, "btnAutoRespAdd");
					}),
					On<AddModifyTrigger>(delegate(AddModifyTrigger dialog)
					{
						Get<TextBox>(dialog, "txtKeyword").Text = "hi";
						Get<TextBox>(dialog, "txtMessage").Text = "Hello";
						Click(dialog, "btnOK");
					}),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						responses = Texts(options, "lvAutoResponse");
						Select(options, "lvAutoResponse", "hi");
						Click(options, "btnAutoRespDelete");
					}),
					Yes(),
					On<OptionsForm>(delegate(OptionsForm options) { Click(options, "btnTagPermitAdd"); }),
					On<AddModifyTrigger>(delegate(AddModifyTrigger dialog)
					{
						Get<TextBox>(dialog, "txtKeyword").Text = "[OK]";
						Click(dialog, "btnOK");
					}),
					On<OptionsForm>(delegate(OptionsForm options) { Click(options, "btnTagRestrictAdd"); }),
					On<AddModifyTrigger>(delegate(AddModifyTrigger dialog)
					{
						Get<TextBox>(dialog, "txtKeyword").Text = "[XX]";
						Click(dialog, "btnOK");
					}),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						permitted = Texts(options, "lvPermitTags");
						restricted = Texts(options, "lvRestrictTags");
						Select(options, "lvPermitTags", "[OK]");
						Click(options, "btnTagPermitDelete");
					}),
					Yes(),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						Select(options, "lvRestrictTags", "[XX]");
						Click(options, "btnTagRestrictDelete");
					}),
					Yes(),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						// Counts every row left in the three lists after the deletions.
						left = Texts(options, "lvAutoResponse").Length + Texts(options, "lvPermitTags").Length + Texts(options, "lvRestrictTags").Length;
						Click(options, "btnCancel");
					}));
				Assert.True(commandAdded);
				Assert.True(commandDeleted);
				Assert.Equal(new string[] {"hi"}, responses);
				Assert.Equal(new string[] {"[OK]"}, permitted);
				Assert.Equal(new string[] {"[XX]"}, restricted);
				Assert.Equal(0, left);
				// Loading a deleted trigger gives an empty Trigger.
				Assert.Equal("", new AutoResponse(db.Cmd, "hi").Trigger);
				Assert.Equal("", new RestrictedTag(db.Cmd, "[XX]").Trigger);
			}
		}

		[Fact]
		public void RanksStrikesAndSayingsAreAddedModifiedAndDeletedInOptions()
		{
			using (TestDb db = new TestDb())
			using (Form1 main = OpenMain())
			{
				string[] ranks = null, strikes = null, sayings = null;
				string description = null, greeting = null, minutes = null;
				Drive(main, "mnuLoadOptionsForm_Click",
					On<OptionsForm>(delegate(OptionsForm options)
					{
						Get<TextBox>(options, "txtPrivLevelEdit").Text = "150";
						Get<TextBox>(options, "txtPrivDescEdit").Text = "Trusted";
						Click(options, "btnAddPriv");
						Select(options, "lvPrivs", "50");
						// Activating the item loads rank 50 into the edit boxes, including the
						// greeting TestDb gave it.
						Call(options, "lvPrivs_ItemActivate");
						greeting = Get<TextBox>(options, "txtGreeting").Text;
						Get<TextBox>(options, "txtPrivDescEdit").Text = "Regular";
						Click(options, "btnModPriv");
						// Row 1 is rank 50, the list running 10, 50, 100, 150, 200 at this point.
						description = Get<ListView>(options, "lvPrivs").Items[1].SubItems[1].Text;
						Select(options, "lvPrivs", "10");
						Click(options, "btnDeletePriv");
					}),
					Yes(),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						ranks = Texts(options, "lvPrivs");
						// In hours: 1 and 2 become strike levels 1 and 2.
						Get<RadioButton>(options, "rdoHours").Checked = true;
						Get<TextBox>(options, "txtStrikeLength").Text = "1";
						Click(options, "btnAddStrike");
						Get<TextBox>(options, "txtStrikeLength").Text = "2";
						Click(options, "btnAddStrike");
						Select(options, "lvStrikes", "1");
						Get<RadioButton>(options, "rdoDays").Checked = true;
						Get<TextBox>(options, "txtStrikeLength").Text = "1";
						Click(options, "btnModifyStrike");
						// One day shown in minutes: 1 × 24 × 60 = 1440.
						minutes = Get<ListView>(options, "lvStrikes").Items[0].SubItems[1].Text;
						// Fractional minutes are refused with a message, as on add.
						Get<RadioButton>(options, "rdoMinutes").Checked = true;
						Get<TextBox>(options, "txtStrikeLength").Text = "1.5";
						Select(options, "lvStrikes", "1");
						// The refusal's message box is answered by the Press("OK") step while this
						// step is still busy, and the delete's confirmation by the Yes() step
						// after it.
						Click(options, "btnModifyStrike");
						Select(options, "lvStrikes", "1");
						Click(options, "btnDeleteStrike");
					}),
					Press("OK"),
					Yes(),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						// Deleting level 1 leaves the 2-hour level renumbered as 1, with 120
						// minutes.
						strikes = new string[] {Texts(options, "lvStrikes")[0], Get<ListView>(options, "lvStrikes").Items[0].SubItems[1].Text};
						Get<TextBox>(options, "txtSaying").Text = "Yes.";
						Click(options, "btnAddNewSaying");
						Get<TextBox>(options, "txtSaying").Text = "No.";
						Click(options, "btnAddNewSaying");
						Select(options, "lv8Ball", "Yes.");
						Click(options, "btnDeleteSaying");
					}),
					Yes(),
					On<OptionsForm>(delegate(OptionsForm options)
					{
						sayings = Texts(options, "lv8Ball");
						Click(options, "btnCancel");
					}));
				Assert.Equal("Hello %a.", greeting);
				Assert.Equal("Regular", description);
				Assert.Equal(new string[] {"50", "100", "150", "200"}, ranks);
				Assert.Equal("1440", minutes);
				Assert.Equal(new string[] {"1", "120"}, strikes);
				Assert.Equal(new string[] {"No."}, sayings);
				Assert.Equal("Regular", XbotData.GetPrivDesc(db.Cmd, 50));
			}
		}

		[Fact]
		public void CompactDatabaseKeepsTheDataAndTheDialogWorking()
		{
			using (TestDb db = new TestDb())
			using (Form1 main = OpenMain())
			{
				db.Join("Alice");
				string[] ranks = null;
				Drive(main, "mnuLoadOptionsForm_Click", On<OptionsForm>(delegate(OptionsForm options)
				{
					// This compaction succeeds and opens no window, or Drive would report it.
					Click(options, "btnCompact");
					// A compaction that fails leaves the database open too.
					Directory.CreateDirectory("xbotdb_temp.mdb");
					// Fails; its message box is the Press("OK") step.
					Click(options, "btnCompact");
					Directory.Delete("xbotdb_temp.mdb");
					// Adding a rank afterwards shows the database is still open.
					Get<TextBox>(options, "txtPrivLevelEdit").Text = "5";
					Get<TextBox>(options, "txtPrivDescEdit").Text = "Visitor";
					Click(options, "btnAddPriv");
					ranks = Texts(options, "lvPrivs");
					Click(options, "btnCancel");
				}), Press("OK"));
				Assert.Equal(new string[] {"5", "10", "50", "100", "200"}, ranks);
				Assert.False(File.Exists("xbotdb_temp.mdb"));
				// A fresh command from DbSelector still finds the account, so the data survived
				// both compactions.
				Assert.True(new Account(DbInterfaces.DbSelector.GetCommand(), "Alice").ExistsInDb);
			}
		}

		[Fact]
		public void MenusOpenTheDebugWindowAboutTheWhisperWindowAndTheTrayIcon()
		{
			using (TestDb db = new TestDb())
			using (Form1 main = OpenMain())
			{
				Call(main, "mnuDebugWindow_Click");
				Assert.True(Get<DebugForm>(main, "debugform").Visible);

				// The About window is not modal, since Call returns, so it is looked up among the
				// open forms.
				Call(main, "menuItem9_Click");
				About about = null;
				foreach (Form form in Application.OpenForms)
					if (form is About)
						about = (About)form;
				Assert.Equal("Version 1.3.31", Get<Label>(about, "lblVersion").Text);
				about.Close();

				Call(main, "mnuWhisperWindow_Click");
				WhisperForm whispers = Get<WhisperForm>(main, "whisperform");
				Assert.True(whispers.Visible);

				// Going to the tray hides the main window and the whisper window and shows the
				// icon.
				Call(main, "mnuToTray_Click");
				NotifyIcon tray = Get<NotifyIcon>(main, "notifyIcon1");
				Assert.True(tray.Visible);
				Assert.False(main.Visible);
				Assert.False(whispers.Visible);

				Call(main, "notifyIcon1_DoubleClick");
				Assert.True(main.Visible);
				Assert.False(tray.Visible);
				Get<DebugForm>(main, "debugform").Dispose();
				whispers.Dispose();
			}
		}

		[Fact]
		public void ClearLogEmptiesTheLogOnceConfirmed()
		{
			using (TestDb db = new TestDb())
			using (Form1 main = OpenMain())
			{
				// SendToLog and GetBaseLogFileNameAndPath are private, so they are invoked by
				// reflection.
				main.GetType().GetMethod("SendToLog", Members).Invoke(main, new object[] {"before"});
				string log = (string)main.GetType().GetMethod("GetBaseLogFileNameAndPath", Members).Invoke(main, null);
				Assert.Contains("before", ReadShared(log));

				// The clear asks for confirmation first; Yes() answers it.
				Drive(main, "mnuClearLog_Click", Yes());
				Assert.Equal("", ReadShared(log));
				main.GetType().GetMethod("SendToLog", Members).Invoke(main, new object[] {"after"});
				// The next write starts the emptied file and ends with a CRLF.
				Assert.EndsWith("after\r\n", ReadShared(log));
			}
		}

		private static string ReadShared(string path)
		{
			// FileShare.ReadWrite is needed because the main window keeps the log open for
			// writing.
			using (StreamReader reader = new StreamReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))
				return reader.ReadToEnd();
		}
	}
}
