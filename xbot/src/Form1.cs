/*
 * Runs a Windows Forms chat bot client that keeps one TCP socket to a chat server, shows parsed
 * traffic in a rich-text display and a channel member list, and moderates users against a
 * database. Most outgoing lines go through AddToBuffer into arrSendBuffer, and tmrMessageChecker
 * drains that queue one line per tick through SendToSocket, waiting longer between sends as the
 * queue grows. timer1 polls the socket and hands received bytes to ReceiveData, which splits them
 * with Parser and routes each event through Display. Display updates the UI, the account list and
 * the database, and may queue replies or moderation commands. On a socket failure the send and
 * receive paths stop timer1 and start timer3, whose Reconnect reopens the socket, queues the logon
 * at the head of the queue and then the channel join. pwdflag ties the logon to the next send so
 * the credentials line is neither shown nor logged, and fs is the shared log stream that the log
 * helpers reopen or rotate.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Management;
using DbInterfaces;

namespace xbot
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		/// <summary>
		/// Imports PlaySound from the Windows multimedia library; Page and tmrPageRepeater_Tick
		/// call it with the configured wave file.
		/// </summary>
		[DllImport("winmm.dll")] 
		public static extern long PlaySound(String lpszName, int hModule, int dwFlags); 

		/// <summary>
		/// Combined as SND_FILENAME | SND_ASYNC, these make PlaySound treat its first argument as a
		/// file path and return at once while the sound plays.
		/// </summary>
		public const int SND_ASYNC = 1;
		public const int SND_FILENAME = 0x00020000;
		/// <summary>
		/// Ticks every 200 ms while connected; its handler polls the socket and reads any waiting
		/// bytes, so turning it off stops all receiving.
		/// </summary>
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.RichTextBox xdisplay;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem menuItem2;
		private System.Windows.Forms.MenuItem menuItem3;
		private System.Windows.Forms.MenuItem menuItem4;
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.TextBox txtMessage;
		private System.Windows.Forms.Button button1;
		/// <summary>
		/// While connected, sends /whoami every few minutes; its handler rotates the interval among
		/// 300, 200 and 250 seconds.
		/// </summary>
		private System.Windows.Forms.Timer timer2;
		private System.Windows.Forms.MenuItem menuItem5;
		private System.Windows.Forms.MenuItem mnuReconnect;
		/// <summary>
		/// Retry timer: each 10-second tick calls Reconnect, which turns this timer off again once
		/// a connection attempt gets through Connect.
		/// </summary>
		private System.Windows.Forms.Timer timer3;

		/// <summary>
		/// Mirrors the Auto Reconnect menu check; every failure path starts timer3 only while this
		/// is true.
		/// </summary>
		private bool reconnect;
		/// <summary>
		/// While true, timer1 skips reading the socket, so incoming bytes wait in the socket until
		/// updates resume.
		/// </summary>
		private bool pause_update;
		/// <summary>
		/// Shared log stream written by SendToSocket, ReceiveData and SendToLog; OpenBaseLogFile,
		/// ClearLog, DailyLogFileChecker and the options dialog replace it.
		/// </summary>
		private FileStream fs;
		/// <summary>
		/// One-shot mask for the next SendToSocket call: while true, that send is neither displayed
		/// nor logged, and the flag then clears. It is set before each connect attempt and after
		/// each socket failure, because the next send then is the logon line.
		/// </summary>
		private bool pwdflag;
		/// <summary>
		/// Set when timer2 queues /whoami, so the next INFO line containing "You are" is swallowed
		/// instead of shown; that one match clears it.
		/// </summary>
		private bool whoamimute;
		private bool pager_enabled;
		/// <summary>
		/// Throttles connection error text. It is cleared after the first failure message and set
		/// again by a successful send or a manual connect, so repeated retries print dots instead
		/// of full messages.
		/// </summary>
		private bool reconnect_msg;
		/// <summary>
		/// When true, flag 16, 32 or 34 on an account queues a /ban instead of giving the entry the
		/// orange squelch color.
		/// </summary>
		private bool spambot_protect;
		/// <summary>
		/// Cached database command shared by all database calls through the DbCommand property; it
		/// starts null and is rebuilt there when missing or unusable.
		/// </summary>
		private System.Data.IDbCommand m_cmd;

		/// <summary>
		/// Trigger lists filled by LoadTriggers; Display scans the auto responses on each chat line
		/// and the tag lists on each join.
		/// </summary>
		private ArrayList arrAutoResponses;
		private ArrayList arrRestrictedTags;
		private ArrayList arrPermittedTags;
		/// <summary>
		/// Outgoing queue of raw lines; index 0 is sent next, and tmrMessageChecker_Tick removes
		/// lines from the front after sending them.
		/// </summary>
		private ArrayList arrSendBuffer;

		/// <summary>
		/// One-column table of every account name seen joining; drpAcctHistory is bound to it, and
		/// duplicates are filtered out on insert.
		/// </summary>
		private DataSet    dsAcctHistory;
		private DataTable  dtAcctHistory;
		private DataRow    drAcctName;

		/// <summary>
		/// Unconsumed tail of received text, handed back to Parser.Parse on the next read so that a
		/// line split across two reads is joined.
		/// </summary>
		private string strBuffer;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label lblChannel;
		private string strLastWhisperSent;
		/// <summary>
		/// Settings object loaded at startup and reloaded after the options dialog and some bot
		/// commands; runtime values such as LoggedInName and BotHasOps are also written into it
		/// while connected.
		/// </summary>
		private XbotConfig xbotSettings;
		/// <summary>
		/// The single server socket; it stays null until the first connect, and Reconnect and the
		/// close handlers deal with that through exceptions.
		/// </summary>
		private Socket s;
		private System.Windows.Forms.Timer tmrCaptureIP;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.MenuItem menuItem7;
		private System.Windows.Forms.MenuItem menuItem8;
		private System.Windows.Forms.MenuItem menuItem9;
		private System.Windows.Forms.Label lblChannelCount;
		private System.Windows.Forms.Timer tmrWebCommand;
		private System.Windows.Forms.MenuItem menuItem10;
		private System.Windows.Forms.ComboBox drpAction;
		private System.Windows.Forms.Button btnAction;
		private System.Windows.Forms.MenuItem mnuPauseUpdate;
		private string strCurrentChannel;
		private System.Windows.Forms.MenuItem menuItem11;
		private System.Windows.Forms.MenuItem mnuAllowPages;
		private System.Windows.Forms.Timer tmrPageRepeater;
		private System.Windows.Forms.MenuItem mnuSilencePage;
		private System.Windows.Forms.ComboBox drpAcctHistory;
		private System.Windows.Forms.Label lblAcctHistory;
		private System.Windows.Forms.CheckBox chkAcctHistory;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.GroupBox grpAcctHistory;
		private System.Windows.Forms.MenuItem menuItem14;
		private System.Windows.Forms.MenuItem mnuSpamBotMode;
		private System.Windows.Forms.ImageList clientimages;
		private System.Windows.Forms.ColumnHeader AccountName;
		private System.Windows.Forms.ListView lvInChannel;
		private System.Windows.Forms.ToolTip toolTip2;
		private System.Windows.Forms.Timer tmrXbotState;
		private System.Windows.Forms.Timer tmrExpireChecker;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblLoggedInAs;
		private System.Windows.Forms.MenuItem mnuTimestamp;
		private System.Windows.Forms.MenuItem mnuClearAcctHistory;
		private System.Windows.Forms.MenuItem mnuClear;
		private System.Windows.Forms.MenuItem mnuClearDisplay;
		private System.Windows.Forms.Timer tmrMessageChecker;
		private System.Windows.Forms.Timer tmrRegUnbanScan;
		private System.Windows.Forms.MenuItem mnuLoadOptionsForm;
		private System.Windows.Forms.MenuItem mnuConnectOnStartup;
		private System.Windows.Forms.HelpProvider helpProvider1;
		private System.Windows.Forms.MenuItem menuItem6;
		private System.Windows.Forms.MenuItem mnuClearLog;
		private System.Windows.Forms.MenuItem mnuOpenLog;
		private System.Windows.Forms.ContextMenu contextChannelList;
		private System.Windows.Forms.MenuItem menuItem12;
		private System.Windows.Forms.MenuItem mnuContextPromote;
		private System.Windows.Forms.MenuItem mnuContextDemote;
		private System.Windows.Forms.MenuItem mnuContextWhois;
		private System.Windows.Forms.MenuItem mnuContextShowReport;
		private System.Windows.Forms.MenuItem mnuContextSquelch;
		private System.Windows.Forms.MenuItem mnuContextKick;
		private System.Windows.Forms.MenuItem mnuContextStrike;
		private System.Windows.Forms.MenuItem mnuContextBan;
		private System.Windows.Forms.MenuItem mnuContextUnsquelch;
		private System.Windows.Forms.MenuItem mnuContextProfile;
		private System.Windows.Forms.MenuItem mnuContextDesignate;
		private DebugForm debugform;
		private WhisperForm whisperform;
        private System.Windows.Forms.MenuItem mnuDebugWindow;
        private System.Windows.Forms.MenuItem mnuWhisperWindow;
        private System.Windows.Forms.MenuItem mnuEditUser;
        private System.Windows.Forms.MenuItem menuItem15;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.MenuItem menuItem13;
        private System.Windows.Forms.MenuItem mnuToTray;

		/// <summary>
		/// Position in sendring while browsing with the arrow keys; -1 means no entry is shown yet,
		/// so the first Down shows the newest message.
		/// </summary>
		private int sendringidx;
		/// <summary>
		/// Up to ten recently typed messages, newest at index 0.
		/// </summary>
		private ArrayList sendring;
		private System.Windows.Forms.MenuItem menuItem16;
		private System.Windows.Forms.MenuItem mnuContextShowLinked;
        private System.Windows.Forms.MenuItem mnuContextLastSeen;
        private System.Windows.Forms.MenuItem menuItem17;
        private System.Windows.Forms.MenuItem mnuFlush;


		/// <summary>
		/// Hands out the cached command, making a new one from DbSelector when the connection is
		/// closed or fetching. If m_cmd is null the state check throws, the empty catch swallows
		/// it, and the second try builds a fresh command; if that also fails, the error is shown
		/// and logged and the old value, possibly null, is returned.
		/// </summary>
		public IDbCommand DbCommand
		{
			get
			{
				try
				{
					if(m_cmd.Connection.State == System.Data.ConnectionState.Closed)
					{
						m_cmd = DbInterfaces.DbSelector.GetCommand();
						return m_cmd;
					}
					else if(m_cmd.Connection.State == System.Data.ConnectionState.Fetching)
					{
						// A connection still fetching results is closed first so the replaced
						// command does not leave it open.
						m_cmd.Connection.Close();
						m_cmd = DbInterfaces.DbSelector.GetCommand();
						return m_cmd;
					}
					else
					{
						return m_cmd;
					}
				}
				catch
				{
					
				}

				try
				{
					m_cmd = DbInterfaces.DbSelector.GetCommand();
				}
				catch(Exception ex)
				{
					Display("", "", ex.Message + "\r\n", "", "");
					SendToLog(ex.Message);
					SendToLog(ex.StackTrace);
				}
				return m_cmd;
			} 
		}


		/// <summary>
		/// Builds the UI, loads settings and applies them to timers and window bounds, opens the
		/// log, prepares the database and trigger lists, then connects if set to. The order
		/// matters: the database settings must be in DbSelector before LoadTriggers reads through
		/// DbCommand, and arrSendBuffer must exist before ConnectInit makes Logon insert into it.
		/// </summary>
		public Form1()
		{
			InitializeComponent();
			txtMessage.Focus();
			
			reconnect = true;
			whoamimute = false;
			strBuffer = "";
			pause_update = false;
			reconnect_msg = true;
			debugform = new DebugForm() ;
			whisperform = new WhisperForm();

			// The history table sits in a DataSet so drpAcctHistory can bind to it by name; the
			// JOIN branch of Display adds its rows.
			dsAcctHistory = new DataSet("AcctHistory");
			dtAcctHistory = dsAcctHistory.Tables.Add("AcctHistory");
			dtAcctHistory.Columns.Add("AcctName", System.Type.GetType("System.String"));

			drpAcctHistory.DataSource = dsAcctHistory.Tables["AcctHistory"];
			drpAcctHistory.DisplayMember = "AcctName";

			drpAction.SelectedIndex = 0;

			xbotSettings = new XbotConfig();
			xbotSettings.Load();
			// The version string is set in code after Load, so any stored value is replaced before
			// the About box reads it.
			xbotSettings.XbotVersion = "1.3.31";

			// The pager state starts from the stored setting; afterwards only the Allow Pages menu
			// changes it.
			if(xbotSettings.PageStartEnabled)
			{
				pager_enabled = true;
				mnuAllowPages.Checked = true;
			}
			else
			{
				pager_enabled = false;
				mnuAllowPages.Checked = false;
			}

			// Each settings read that might fail or give an invalid value sits in its own try, so
			// one bad entry falls back to a default without skipping the rest.
			try
			{
				mnuTimestamp.Checked = xbotSettings.IncludeTimestamp;
			}
			catch
			{
				mnuTimestamp.Checked = false;
			}

			tmrPageRepeater.Enabled = false;
			try
			{
				// A Timer rejects intervals below 1 with an exception, which lands here and falls
				// back to 5 seconds.
				tmrPageRepeater.Interval = xbotSettings.PageRepeatInterval;
			}
			catch
			{
				tmrPageRepeater.Interval = 5000;
			}

			tmrCaptureIP.Enabled = xbotSettings.CaptureIP;

			// A strike check interval of 0 turns the expiry scan off; any other value is used
			// directly in milliseconds.
			if(xbotSettings.StrikeCheckInterval == 0)
				tmrExpireChecker.Enabled = false;
			else
			{
				tmrExpireChecker.Interval = xbotSettings.StrikeCheckInterval;
				tmrExpireChecker.Enabled = true;
			}

			try
			{
				// Restores the saved bounds; if a value cannot be applied, the form keeps whatever
				// was set before the failure.
				this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
				this.Location = new Point(xbotSettings.StartLocationX, xbotSettings.StartLocationY);
				this.Height = xbotSettings.StartSizeHeight;
				this.Width = xbotSettings.StartSizeWidth;

				// Only "Maximized" is restored as a window state; any other saved value leaves the
				// form in its normal state.
				if(xbotSettings.StartWindowState == "Maximized")
					this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			}
			catch
			{
			}

			try
			{
				tmrCaptureIP.Interval = xbotSettings.CaptureIPInterval;
			}
			catch
			{
				tmrCaptureIP.Interval = 60000;
			}

			// Reconnect joins this channel, so the first login lands in the home channel; later
			// CHANNEL events replace it with the channel actually entered.
			strCurrentChannel = xbotSettings.HomeChannel;

			// Opened before the rotation check, which may rotate the file at once if it is more
			// than a day old.
			OpenBaseLogFile();

			try
			{
				DailyLogFileChecker();
			}
			catch{}

			// Overwrites whatever driver name the settings held with a fixed value; the options
			// dialog path does the same after reloading.
			xbotSettings.MySQLDriver = "MySQL ODBC 3.51 Driver";
			
			lblLoggedInAs.Text = "(disconnected)";

			try
			{
				// The setting is in seconds: for example, 90 becomes a 90000 ms interval. A
				// failing or out-of-range value falls back to one minute.
				tmrRegUnbanScan.Interval = xbotSettings.RegistrationUnbanScanInterval * 1000;
			}
			catch
			{
				tmrRegUnbanScan.Interval = 60000;
			}

			// The first send after connecting will be the logon, so the flag starts set.
			pwdflag = true; //prevent password logging

			try
			{
				xdisplay.Font = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
			}
			catch{}

			try
			{
				// Runs before the connection settings are chosen and the triggers loaded; a
				// failure is shown and logged, and startup continues.
				DbVersionCheck.RepairDb();
			}
			catch(Exception ex)
			{
				Display("", "", ex.Message + "\r\n", "", "");
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
			}
			try
			{
				// Sets the provider and connection string in DbSelector from the settings;
				// DbCommand builds its commands from these afterwards.
				ResetDbConnection();
			}
			catch(Exception ex)
			{
				Display("", "", ex.Message + "\r\n", "", "");
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
			}

			mnuConnectOnStartup.Checked = xbotSettings.AutoConnectOnLaunch;
			
			// The three trigger lists start empty so Display can scan them even when the bot is
			// disabled or loading fails.
			arrAutoResponses = new ArrayList();
			arrPermittedTags = new ArrayList();
			arrRestrictedTags = new ArrayList();

			LoadTriggers();

			// The send queue is created before the auto-connect below, because Logon inserts into
			// it.
			sendringidx = 0;
			sendring = new ArrayList();
			arrSendBuffer = new ArrayList();

			// The connect runs inside the constructor, so the window appears only after the
			// attempt and its blocking sleeps have finished.
			if(xbotSettings.AutoConnectOnLaunch)
				ConnectInit();

			txtMessage.Focus();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.xdisplay = new System.Windows.Forms.RichTextBox();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem4 = new System.Windows.Forms.MenuItem();
			this.mnuLoadOptionsForm = new System.Windows.Forms.MenuItem();
			this.menuItem6 = new System.Windows.Forms.MenuItem();
			this.mnuClearLog = new System.Windows.Forms.MenuItem();
			this.mnuOpenLog = new System.Windows.Forms.MenuItem();
            this.mnuExit = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.menuItem2 = new System.Windows.Forms.MenuItem();
			this.menuItem3 = new System.Windows.Forms.MenuItem();
			this.menuItem5 = new System.Windows.Forms.MenuItem();
			this.mnuReconnect = new System.Windows.Forms.MenuItem();
			this.mnuConnectOnStartup = new System.Windows.Forms.MenuItem();
			this.menuItem10 = new System.Windows.Forms.MenuItem();
			this.mnuClear = new System.Windows.Forms.MenuItem();
			this.mnuClearDisplay = new System.Windows.Forms.MenuItem();
			this.mnuClearAcctHistory = new System.Windows.Forms.MenuItem();
			this.mnuPauseUpdate = new System.Windows.Forms.MenuItem();
			this.mnuTimestamp = new System.Windows.Forms.MenuItem();
            this.mnuDebugWindow = new System.Windows.Forms.MenuItem();
            this.mnuWhisperWindow = new System.Windows.Forms.MenuItem();
			this.menuItem11 = new System.Windows.Forms.MenuItem();
			this.mnuAllowPages = new System.Windows.Forms.MenuItem();
			this.mnuSilencePage = new System.Windows.Forms.MenuItem();
			this.menuItem14 = new System.Windows.Forms.MenuItem();
			this.mnuSpamBotMode = new System.Windows.Forms.MenuItem();
			this.menuItem13 = new System.Windows.Forms.MenuItem();
			this.mnuToTray = new System.Windows.Forms.MenuItem();
			this.menuItem7 = new System.Windows.Forms.MenuItem();
			this.menuItem8 = new System.Windows.Forms.MenuItem();
			this.menuItem9 = new System.Windows.Forms.MenuItem();
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.timer3 = new System.Windows.Forms.Timer(this.components);
			this.label1 = new System.Windows.Forms.Label();
			this.lblChannel = new System.Windows.Forms.Label();
			this.tmrCaptureIP = new System.Windows.Forms.Timer(this.components);
			this.label2 = new System.Windows.Forms.Label();
			this.lblChannelCount = new System.Windows.Forms.Label();
			this.tmrWebCommand = new System.Windows.Forms.Timer(this.components);
			this.drpAction = new System.Windows.Forms.ComboBox();
			this.btnAction = new System.Windows.Forms.Button();
			this.tmrPageRepeater = new System.Windows.Forms.Timer(this.components);
			this.drpAcctHistory = new System.Windows.Forms.ComboBox();
			this.lblAcctHistory = new System.Windows.Forms.Label();
			this.chkAcctHistory = new System.Windows.Forms.CheckBox();
			this.grpAcctHistory = new System.Windows.Forms.GroupBox();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.clientimages = new System.Windows.Forms.ImageList(this.components);
			this.lvInChannel = new System.Windows.Forms.ListView();
			this.AccountName = new System.Windows.Forms.ColumnHeader();
			this.contextChannelList = new System.Windows.Forms.ContextMenu();
			this.menuItem12 = new System.Windows.Forms.MenuItem();
			this.mnuContextKick = new System.Windows.Forms.MenuItem();
			this.mnuContextStrike = new System.Windows.Forms.MenuItem();
			this.mnuContextBan = new System.Windows.Forms.MenuItem();
			this.menuItem16 = new System.Windows.Forms.MenuItem();
			this.mnuContextWhois = new System.Windows.Forms.MenuItem();
			this.mnuContextProfile = new System.Windows.Forms.MenuItem();
			this.mnuContextShowReport = new System.Windows.Forms.MenuItem();
			this.mnuContextShowLinked = new System.Windows.Forms.MenuItem();
			this.mnuContextLastSeen = new System.Windows.Forms.MenuItem();
			this.mnuContextPromote = new System.Windows.Forms.MenuItem();
			this.mnuContextDemote = new System.Windows.Forms.MenuItem();
			this.mnuEditUser = new System.Windows.Forms.MenuItem();
			this.menuItem15 = new System.Windows.Forms.MenuItem();
			this.mnuContextSquelch = new System.Windows.Forms.MenuItem();
			this.mnuContextUnsquelch = new System.Windows.Forms.MenuItem();
			this.mnuContextDesignate = new System.Windows.Forms.MenuItem();
			this.toolTip2 = new System.Windows.Forms.ToolTip(this.components);
			this.tmrXbotState = new System.Windows.Forms.Timer(this.components);
			this.tmrExpireChecker = new System.Windows.Forms.Timer(this.components);
			this.label3 = new System.Windows.Forms.Label();
			this.lblLoggedInAs = new System.Windows.Forms.Label();
			this.tmrMessageChecker = new System.Windows.Forms.Timer(this.components);
			this.tmrRegUnbanScan = new System.Windows.Forms.Timer(this.components);
			this.helpProvider1 = new System.Windows.Forms.HelpProvider();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.menuItem17 = new System.Windows.Forms.MenuItem();
			this.mnuFlush = new System.Windows.Forms.MenuItem();
			this.grpAcctHistory.SuspendLayout();
			this.SuspendLayout();
			// 
			// timer1
			// 
			this.timer1.Interval = 200;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// xdisplay
			// 
			this.xdisplay.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.xdisplay.BackColor = System.Drawing.Color.Black;
			this.xdisplay.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.xdisplay.ForeColor = System.Drawing.Color.Lime;
			this.xdisplay.HideSelection = false;
			this.xdisplay.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.xdisplay.Location = new System.Drawing.Point(16, 32);
			this.xdisplay.Name = "xdisplay";
			this.xdisplay.ReadOnly = true;
			this.xdisplay.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.xdisplay.Size = new System.Drawing.Size(568, 328);
			this.xdisplay.TabIndex = 2;
			this.xdisplay.Text = "";
			this.xdisplay.LinkClicked += new System.Windows.Forms.LinkClickedEventHandler(this.xdisplay_LinkClicked);
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem4,
																					  this.menuItem1,
																					  this.menuItem10,
																					  this.menuItem11,
																					  this.menuItem7});
			// 
			// menuItem4
			// 
			this.menuItem4.Index = 0;
			this.menuItem4.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						 this.mnuLoadOptionsForm,
																						 this.menuItem6,
																						 this.mnuExit});
			this.menuItem4.Text = "File";
			this.menuItem4.Click += new System.EventHandler(this.menuItem4_Click);
			// 
			// mnuLoadOptionsForm
			// 
			this.mnuLoadOptionsForm.Index = 0;
			this.mnuLoadOptionsForm.Text = "Options";
			this.mnuLoadOptionsForm.Click += new System.EventHandler(this.mnuLoadOptionsForm_Click);
			// 
			// menuItem6
			// 
			this.menuItem6.Index = 1;
			this.menuItem6.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuClearLog,
																					  this.mnuOpenLog});
			this.menuItem6.Text = "Log";
			// 
			// mnuClearLog
			// 
			this.mnuClearLog.Index = 0;
			this.mnuClearLog.Text = "Clear Log";
			this.mnuClearLog.Click += new System.EventHandler(this.mnuClearLog_Click);
			// 
			// mnuOpenLog
			// 
			this.mnuOpenLog.Index = 1;
			this.mnuOpenLog.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.mnuOpenLog.Text = "Open Log";
			this.mnuOpenLog.Click += new System.EventHandler(this.mnuOpenLog_Click);
			// 
			// mnuExit
			// 
			this.mnuExit.Index = 2;
			this.mnuExit.Shortcut = System.Windows.Forms.Shortcut.F12;
			this.mnuExit.Text = "Exit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// 
			// menuItem1
			// 
			this.menuItem1.Index = 1;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem2,
																					  this.menuItem3,
																					  this.menuItem5,
																					  this.mnuReconnect,
																					  this.mnuConnectOnStartup});
			this.menuItem1.Text = "Connect";
			// 
			// menuItem2
			// 
			this.menuItem2.Index = 0;
			this.menuItem2.Shortcut = System.Windows.Forms.Shortcut.F5;
			this.menuItem2.Text = "Connect to B.NET!";
			this.menuItem2.Click += new System.EventHandler(this.mnuConnect_Click);
			// 
			// menuItem3
			// 
			this.menuItem3.Index = 1;
			this.menuItem3.Shortcut = System.Windows.Forms.Shortcut.F6;
			this.menuItem3.Text = "Disconnect";
			this.menuItem3.Click += new System.EventHandler(this.mnuDisconnect_Click);
			// 
			// menuItem5
			// 
			this.menuItem5.Index = 2;
			this.menuItem5.Text = "-";
			// 
			// mnuReconnect
			// 
			this.mnuReconnect.Checked = true;
			this.mnuReconnect.Index = 3;
			this.mnuReconnect.Text = "Auto Reconnect";
			this.mnuReconnect.Click += new System.EventHandler(this.menuItem6_Click);
			// 
			// mnuConnectOnStartup
			// 
			this.mnuConnectOnStartup.Index = 4;
			this.mnuConnectOnStartup.Text = "Connect on startup";
			this.mnuConnectOnStartup.Click += new System.EventHandler(this.mnuConnectOnStartup_Click);
			// 
			// menuItem10
			// 
			this.menuItem10.Index = 2;
			this.menuItem10.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuClear,
																					   this.mnuPauseUpdate,
																					   this.mnuTimestamp,
																					   this.mnuDebugWindow,
																					   this.mnuWhisperWindow});
			this.menuItem10.Text = "Display";
			// 
			// mnuClear
			// 
			this.mnuClear.Index = 0;
			this.mnuClear.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuClearDisplay,
																					 this.mnuClearAcctHistory});
			this.mnuClear.Text = "Clear";
			// 
			// mnuClearDisplay
			// 
			this.mnuClearDisplay.Index = 0;
			this.mnuClearDisplay.Shortcut = System.Windows.Forms.Shortcut.F4;
			this.mnuClearDisplay.Text = "Chat History";
			this.mnuClearDisplay.Click += new System.EventHandler(this.mnuClearDisplay_Click_1);
			// 
			// mnuClearAcctHistory
			// 
			this.mnuClearAcctHistory.Index = 1;
			this.mnuClearAcctHistory.Text = "Acct History";
			this.mnuClearAcctHistory.Click += new System.EventHandler(this.mnuClearAcctHistory_Click);
			// 
			// mnuPauseUpdate
			// 
			this.mnuPauseUpdate.Index = 1;
			this.mnuPauseUpdate.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.mnuPauseUpdate.Text = "Pause Update";
			this.mnuPauseUpdate.Click += new System.EventHandler(this.mnuPauseUpdate_Click);
			// 
			// mnuTimestamp
			// 
			this.mnuTimestamp.Index = 2;
			this.mnuTimestamp.Text = "Add Timestamp";
			this.mnuTimestamp.Click += new System.EventHandler(this.mnuTimestamp_Click);
			// 
			// mnuDebugWindow
			// 
			this.mnuDebugWindow.Index = 3;
			this.mnuDebugWindow.Text = "Debug Window";
			this.mnuDebugWindow.Click += new System.EventHandler(this.mnuDebugWindow_Click);
			// 
			// mnuWhisperWindow
			// 
			this.mnuWhisperWindow.Index = 4;
			this.mnuWhisperWindow.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
			this.mnuWhisperWindow.Text = "Whisper Window";
			this.mnuWhisperWindow.Click += new System.EventHandler(this.mnuWhisperWindow_Click);
			// 
			// menuItem11
			// 
			this.menuItem11.Index = 3;
			this.menuItem11.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuAllowPages,
																					   this.mnuSilencePage,
																					   this.menuItem14,
																					   this.mnuSpamBotMode,
																					   this.menuItem13,
																					   this.mnuToTray,
																					   this.menuItem17,
																					   this.mnuFlush});
			this.menuItem11.Text = "Other";
			// 
			// mnuAllowPages
			// 
			this.mnuAllowPages.Index = 0;
			this.mnuAllowPages.Text = "Allow Pages";
			this.mnuAllowPages.Click += new System.EventHandler(this.mnuAllowPages_Click);
			// 
			// mnuSilencePage
			// 
			this.mnuSilencePage.Index = 1;
			this.mnuSilencePage.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftS;
			this.mnuSilencePage.Text = "Silence Current Page";
			this.mnuSilencePage.Click += new System.EventHandler(this.mnuSilencePage_Click);
			// 
			// menuItem14
			// 
			this.menuItem14.Index = 2;
			this.menuItem14.Text = "-";
			// 
			// mnuSpamBotMode
			// 
			this.mnuSpamBotMode.Index = 3;
			this.mnuSpamBotMode.Text = "SpamBot Protect Mode";
			this.mnuSpamBotMode.Click += new System.EventHandler(this.mnuSpamBotMode_Click);
			// 
			// menuItem13
			// 
			this.menuItem13.Index = 4;
			this.menuItem13.Text = "-";
			// 
			// mnuToTray
			// 
			this.mnuToTray.Index = 5;
			this.mnuToTray.Text = "To Tray";
			this.mnuToTray.Click += new System.EventHandler(this.mnuToTray_Click);
			// 
			// menuItem7
			// 
			this.menuItem7.Index = 4;
			this.menuItem7.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem8,
																					  this.menuItem9});
			this.menuItem7.Text = "Help";
			// 
			// menuItem8
			// 
			this.menuItem8.Index = 0;
			this.menuItem8.Shortcut = System.Windows.Forms.Shortcut.F1;
			this.menuItem8.Text = "Index";
			this.menuItem8.Click += new System.EventHandler(this.menuItem8_Click);
			// 
			// menuItem9
			// 
			this.menuItem9.Index = 1;
			this.menuItem9.Text = "About";
			this.menuItem9.Click += new System.EventHandler(this.menuItem9_Click);
			// 
			// txtMessage
			// 
			this.txtMessage.AcceptsReturn = true;
			this.txtMessage.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtMessage.Location = new System.Drawing.Point(16, 378);
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.Size = new System.Drawing.Size(272, 20);
			this.txtMessage.TabIndex = 3;
			this.txtMessage.Text = "";
			this.txtMessage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtMessage_KeyDown);
			// 
			// button1
			// 
			this.button1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.button1.Location = new System.Drawing.Point(296, 376);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(56, 24);
			this.button1.TabIndex = 4;
			this.button1.Text = "Send";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// timer2
			// 
			this.timer2.Interval = 300000;
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// timer3
			// 
			this.timer3.Interval = 10000;
			this.timer3.Tick += new System.EventHandler(this.timer3_Tick);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label1.ForeColor = System.Drawing.Color.DarkSlateBlue;
			this.label1.Location = new System.Drawing.Point(16, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(112, 16);
			this.label1.TabIndex = 5;
			this.label1.Text = "Current Channel:";
			// 
			// lblChannel
			// 
			this.lblChannel.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblChannel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblChannel.ForeColor = System.Drawing.Color.Crimson;
			this.lblChannel.Location = new System.Drawing.Point(128, 8);
			this.lblChannel.Name = "lblChannel";
			this.lblChannel.Size = new System.Drawing.Size(192, 16);
			this.lblChannel.TabIndex = 6;
			// 
			// tmrCaptureIP
			// 
			this.tmrCaptureIP.Interval = 60000;
			this.tmrCaptureIP.Tick += new System.EventHandler(this.tmrCaptureIP_Tick);
			// 
			// label2
			// 
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label2.ForeColor = System.Drawing.Color.DarkSlateBlue;
			this.label2.Location = new System.Drawing.Point(600, 8);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(128, 16);
			this.label2.TabIndex = 8;
			this.label2.Text = "Currently In Channel";
			// 
			// lblChannelCount
			// 
			this.lblChannelCount.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblChannelCount.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblChannelCount.ForeColor = System.Drawing.Color.Crimson;
			this.lblChannelCount.Location = new System.Drawing.Point(728, 8);
			this.lblChannelCount.Name = "lblChannelCount";
			this.lblChannelCount.Size = new System.Drawing.Size(32, 16);
			this.lblChannelCount.TabIndex = 9;
			this.lblChannelCount.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// tmrWebCommand
			// 
			this.tmrWebCommand.Enabled = true;
			this.tmrWebCommand.Interval = 1000;
			this.tmrWebCommand.Tick += new System.EventHandler(this.tmrWebCommand_Tick);
			// 
			// drpAction
			// 
			this.drpAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.drpAction.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.drpAction.Items.AddRange(new object[] {
														   "Whisper",
														   "Emote",
														   "Kick",
														   "Strike",
														   "Ban",
														   "User Info",
														   "Show Report",
														   "Profile",
														   "Whois",
														   "Squelch",
														   "Unsquelch",
														   "Last Seen",
														   "Show Linked"});
			this.drpAction.Location = new System.Drawing.Point(392, 378);
			this.drpAction.Name = "drpAction";
			this.drpAction.Size = new System.Drawing.Size(96, 21);
			this.drpAction.TabIndex = 10;
			this.drpAction.SelectedIndexChanged += new System.EventHandler(this.drpAction_SelectedIndexChanged);
			// 
			// btnAction
			// 
			this.btnAction.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnAction.Location = new System.Drawing.Point(496, 376);
			this.btnAction.Name = "btnAction";
			this.btnAction.Size = new System.Drawing.Size(88, 24);
			this.btnAction.TabIndex = 11;
			this.btnAction.Text = "Perform Action";
			this.toolTip1.SetToolTip(this.btnAction, "Click hear to perform the selected action.");
			this.btnAction.Click += new System.EventHandler(this.btnAction_Click);
			// 
			// tmrPageRepeater
			// 
			this.tmrPageRepeater.Tick += new System.EventHandler(this.tmrPageRepeater_Tick);
			// 
			// drpAcctHistory
			// 
			this.drpAcctHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.drpAcctHistory.BackColor = System.Drawing.Color.Wheat;
			this.drpAcctHistory.DisplayMember = "AcctName";
			this.drpAcctHistory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.drpAcctHistory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.drpAcctHistory.ForeColor = System.Drawing.Color.Sienna;
			this.drpAcctHistory.Items.AddRange(new object[] {
																"Ban",
																"Kick",
																"Profile",
																"Squelch",
																"Strike",
																"Unsquelch",
																"Whisper",
																"Whois"});
			this.drpAcctHistory.Location = new System.Drawing.Point(8, 24);
			this.drpAcctHistory.Name = "drpAcctHistory";
			this.drpAcctHistory.Size = new System.Drawing.Size(144, 21);
			this.drpAcctHistory.Sorted = true;
			this.drpAcctHistory.TabIndex = 12;
			this.drpAcctHistory.SelectionChangeCommitted += new System.EventHandler(this.drpAcctHistory_SelectionChangeCommitted);
			// 
			// lblAcctHistory
			// 
			this.lblAcctHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.lblAcctHistory.BackColor = System.Drawing.SystemColors.Control;
			this.lblAcctHistory.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.lblAcctHistory.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblAcctHistory.ForeColor = System.Drawing.Color.Sienna;
			this.lblAcctHistory.Location = new System.Drawing.Point(32, 56);
			this.lblAcctHistory.Name = "lblAcctHistory";
			this.lblAcctHistory.Size = new System.Drawing.Size(120, 16);
			this.lblAcctHistory.TabIndex = 13;
			// 
			// chkAcctHistory
			// 
			this.chkAcctHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.chkAcctHistory.Location = new System.Drawing.Point(8, 56);
			this.chkAcctHistory.Name = "chkAcctHistory";
			this.chkAcctHistory.Size = new System.Drawing.Size(16, 16);
			this.chkAcctHistory.TabIndex = 15;
			this.chkAcctHistory.Text = "checkBox1";
			this.toolTip1.SetToolTip(this.chkAcctHistory, "Use this Acct for Action");
			// 
			// grpAcctHistory
			// 
			this.grpAcctHistory.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.grpAcctHistory.Controls.AddRange(new System.Windows.Forms.Control[] {
																						 this.drpAcctHistory,
																						 this.lblAcctHistory,
																						 this.chkAcctHistory});
			this.grpAcctHistory.Location = new System.Drawing.Point(600, 312);
			this.grpAcctHistory.Name = "grpAcctHistory";
			this.grpAcctHistory.Size = new System.Drawing.Size(160, 88);
			this.grpAcctHistory.TabIndex = 16;
			this.grpAcctHistory.TabStop = false;
			this.grpAcctHistory.Text = "Acct History (0)";
			// 
			// clientimages
			// 
			this.clientimages.ColorDepth = System.Windows.Forms.ColorDepth.Depth16Bit;
			this.clientimages.ImageSize = new System.Drawing.Size(28, 14);
			this.clientimages.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("clientimages.ImageStream")));
			this.clientimages.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// lvInChannel
			// 
			this.lvInChannel.Alignment = System.Windows.Forms.ListViewAlignment.Left;
			this.lvInChannel.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.lvInChannel.AutoArrange = false;
			this.lvInChannel.BackColor = System.Drawing.SystemColors.MenuText;
			this.lvInChannel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						  this.AccountName});
			this.lvInChannel.ContextMenu = this.contextChannelList;
			this.lvInChannel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lvInChannel.ForeColor = System.Drawing.Color.White;
			this.lvInChannel.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
			this.lvInChannel.HideSelection = false;
			this.lvInChannel.LargeImageList = this.clientimages;
			this.lvInChannel.Location = new System.Drawing.Point(600, 32);
			this.lvInChannel.Name = "lvInChannel";
			this.lvInChannel.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.lvInChannel.Size = new System.Drawing.Size(160, 264);
			this.lvInChannel.SmallImageList = this.clientimages;
			this.lvInChannel.TabIndex = 17;
			this.toolTip2.SetToolTip(this.lvInChannel, "Xbot");
			this.lvInChannel.View = System.Windows.Forms.View.Details;
			this.lvInChannel.MouseHover += new System.EventHandler(this.lvInChannel_MouseHover);
			// 
			// AccountName
			// 
			this.AccountName.Text = "Acct Name";
			this.AccountName.Width = 133;
			// 
			// contextChannelList
			// 
			this.contextChannelList.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.menuItem12,
																							   this.menuItem16,
																							   this.mnuContextPromote,
																							   this.mnuContextDemote,
																							   this.mnuEditUser,
																							   this.menuItem15});
			// 
			// menuItem12
			// 
			this.menuItem12.Index = 0;
			this.menuItem12.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuContextKick,
																					   this.mnuContextStrike,
																					   this.mnuContextBan});
			this.menuItem12.Text = "Moderate";
			// 
			// mnuContextKick
			// 
			this.mnuContextKick.Index = 0;
			this.mnuContextKick.Text = "Kick";
			this.mnuContextKick.Click += new System.EventHandler(this.mnuContextKick_Click);
			// 
			// mnuContextStrike
			// 
			this.mnuContextStrike.Index = 1;
			this.mnuContextStrike.Text = "Strike";
			this.mnuContextStrike.Click += new System.EventHandler(this.mnuContextStrike_Click);
			// 
			// mnuContextBan
			// 
			this.mnuContextBan.Index = 2;
			this.mnuContextBan.Text = "Ban";
			this.mnuContextBan.Click += new System.EventHandler(this.mnuContextBan_Click);
			// 
			// menuItem16
			// 
			this.menuItem16.Index = 1;
			this.menuItem16.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuContextWhois,
																					   this.mnuContextProfile,
																					   this.mnuContextShowReport,
																					   this.mnuContextShowLinked,
																					   this.mnuContextLastSeen});
			this.menuItem16.Text = "Info";
			// 
			// mnuContextWhois
			// 
			this.mnuContextWhois.Index = 0;
			this.mnuContextWhois.Text = "User Info";
			this.mnuContextWhois.Click += new System.EventHandler(this.mnuContextWhois_Click);
			// 
			// mnuContextProfile
			// 
			this.mnuContextProfile.Index = 1;
			this.mnuContextProfile.Text = "Profile";
			this.mnuContextProfile.Click += new System.EventHandler(this.mnuContextProfile_Click);
			// 
			// mnuContextShowReport
			// 
			this.mnuContextShowReport.Index = 2;
			this.mnuContextShowReport.Text = "Show Report";
			this.mnuContextShowReport.Click += new System.EventHandler(this.mnuContextShowReport_Click);
			// 
			// mnuContextShowLinked
			// 
			this.mnuContextShowLinked.Index = 3;
			this.mnuContextShowLinked.Text = "Show Linked Accounts";
			this.mnuContextShowLinked.Click += new System.EventHandler(this.mnuContextShowLinked_Click);
			// 
			// mnuContextLastSeen
			// 
			this.mnuContextLastSeen.Index = 4;
			this.mnuContextLastSeen.Text = "Last Seen";
			this.mnuContextLastSeen.Click += new System.EventHandler(this.mnuContextLastSeen_Click);
			// 
			// mnuContextPromote
			// 
			this.mnuContextPromote.Index = 2;
			this.mnuContextPromote.Text = "Promote";
			this.mnuContextPromote.Click += new System.EventHandler(this.mnuContextPromote_Click);
			// 
			// mnuContextDemote
			// 
			this.mnuContextDemote.Index = 3;
			this.mnuContextDemote.Text = "Demote";
			this.mnuContextDemote.Click += new System.EventHandler(this.mnuContextDemote_Click);
			// 
			// mnuEditUser
			// 
			this.mnuEditUser.Index = 4;
			this.mnuEditUser.Text = "Edit User";
			this.mnuEditUser.Click += new System.EventHandler(this.mnuEditUser_Click);
			// 
			// menuItem15
			// 
			this.menuItem15.Index = 5;
			this.menuItem15.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					   this.mnuContextSquelch,
																					   this.mnuContextUnsquelch,
																					   this.mnuContextDesignate});
			this.menuItem15.Text = "Bnet Commands";
			// 
			// mnuContextSquelch
			// 
			this.mnuContextSquelch.Index = 0;
			this.mnuContextSquelch.Text = "Squelch";
			this.mnuContextSquelch.Click += new System.EventHandler(this.mnuContextSquelch_Click);
			// 
			// mnuContextUnsquelch
			// 
			this.mnuContextUnsquelch.Index = 1;
			this.mnuContextUnsquelch.Text = "Unsquelch";
			this.mnuContextUnsquelch.Click += new System.EventHandler(this.mnuContextUnsquelch_Click);
			// 
			// mnuContextDesignate
			// 
			this.mnuContextDesignate.Index = 2;
			this.mnuContextDesignate.Text = "Designate";
			this.mnuContextDesignate.Click += new System.EventHandler(this.mnuContextDesignate_Click);
			// 
			// toolTip2
			// 
			this.toolTip2.ShowAlways = true;
			// 
			// tmrXbotState
			// 
			this.tmrXbotState.Enabled = true;
			this.tmrXbotState.Interval = 500;
			this.tmrXbotState.Tick += new System.EventHandler(this.tmrXbotState_Tick);
			// 
			// tmrExpireChecker
			// 
			this.tmrExpireChecker.Interval = 300000;
			this.tmrExpireChecker.Tick += new System.EventHandler(this.tmrExpireChecker_Tick);
			// 
			// label3
			// 
			this.label3.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.label3.ForeColor = System.Drawing.Color.DarkSlateBlue;
			this.label3.Location = new System.Drawing.Point(344, 8);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(88, 16);
			this.label3.TabIndex = 18;
			this.label3.Text = "Logged In As:";
			// 
			// lblLoggedInAs
			// 
			this.lblLoggedInAs.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.lblLoggedInAs.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.lblLoggedInAs.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblLoggedInAs.ForeColor = System.Drawing.Color.Blue;
			this.lblLoggedInAs.Location = new System.Drawing.Point(432, 8);
			this.lblLoggedInAs.Name = "lblLoggedInAs";
			this.lblLoggedInAs.Size = new System.Drawing.Size(144, 16);
			this.lblLoggedInAs.TabIndex = 19;
			// 
			// tmrMessageChecker
			// 
			this.tmrMessageChecker.Interval = 2000;
			this.tmrMessageChecker.Tick += new System.EventHandler(this.tmrMessageChecker_Tick);
			// 
			// tmrRegUnbanScan
			// 
			this.tmrRegUnbanScan.Interval = 60000;
			this.tmrRegUnbanScan.Tick += new System.EventHandler(this.tmrRegUnbanScan_Tick);
			// 
			// helpProvider1
			// 
			this.helpProvider1.HelpNamespace = "XbotHelp.chm";
			// 
			// notifyIcon1
			// 
			this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
			this.notifyIcon1.Text = "Xbot";
			this.notifyIcon1.DoubleClick += new System.EventHandler(this.notifyIcon1_DoubleClick);
			// 
			// menuItem17
			// 
			this.menuItem17.Index = 6;
			this.menuItem17.Text = "-";
			// 
			// mnuFlush
			// 
			this.mnuFlush.Index = 7;
			this.mnuFlush.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftF;
			this.mnuFlush.Text = "Flush message queue";
			this.mnuFlush.Click += new System.EventHandler(this.mnuFlush_Click);
			//
			// Form1
			// 
			this.AcceptButton = this.button1;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(776, 409);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.lblLoggedInAs,
																		  this.label3,
																		  this.btnAction,
																		  this.drpAction,
																		  this.lblChannelCount,
																		  this.label2,
																		  this.lblChannel,
																		  this.label1,
																		  this.button1,
																		  this.txtMessage,
																		  this.xdisplay,
																		  this.grpAcctHistory,
																		  this.lvInChannel});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.MinimumSize = new System.Drawing.Size(736, 368);
			this.Name = "Form1";
			this.helpProvider1.SetShowHelp(this, true);
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "XBOT";
			this.Closed += new System.EventHandler(this.Form1_Closed);
			this.grpAcctHistory.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main() 
		{
			Application.Run(new Form1());
		}

		/// <summary>
		/// Builds the logon line and queues it instead of writing the socket directly. The line is
		/// the two fixed bytes below, turned into characters, followed by the account name and
		/// password from the settings, each ending in CRLF; the LoginID and LoginPwd parameters are
		/// not read.
		/// </summary>
		private void Logon(string LoginID, string LoginPwd)
		{
			ASCIIEncoding ascii_encoding = new ASCIIEncoding();


			byte[] input = new Byte[2]{3,4};
			Char[] cs = ascii_encoding.GetChars(input);

			string str = System.Convert.ToString(cs[0]) + System.Convert.ToString(cs[1]) + (xbotSettings.AccountName + "\r\n" +  xbotSettings.AccountPassword + "\r\n");

			try
			{
				pwdflag = true;
				// The logon goes ahead of anything still queued from before the connection
				// dropped, so it is the next send and the one that takes the flag.
				arrSendBuffer.Insert(0, str);
				// A 300 ms interval sends the logon almost at once instead of waiting out the
				// current pacing interval.
				tmrMessageChecker.Interval = 300;
				tmrMessageChecker.Enabled = true;
			}
			catch
			{
				// Any failure here is rethrown as a SocketException, so Reconnect's catch turns on
				// the retry timer.
				throw new SocketException();
			}
		}

		/// <summary>
		/// Opens a blocking TCP connection to the configured IPv4 address and port and starts the
		/// receive and whoami timers when it succeeds. On failure it closes the socket and throws a
		/// wrapping exception so the caller keeps its retry path; the caller stores the returned
		/// socket in s.
		/// </summary>
		private Socket Connect()
		{

			// IPAddress.Parse throws here, before the try, for a host name or a malformed address,
			// and that exception goes straight to the caller.
			IPAddress ipa = IPAddress.Parse(xbotSettings.ConnectionIP);
			IPEndPoint ipe = new IPEndPoint(ipa, xbotSettings.ConnectionPort);
			Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
			try
			{
				s.Connect(ipe);
				if (!s.Connected)
					Display("", "", "\r\nXbot is unable to connect to battle.net. Problem opening socket.\r\n", "", "");
				else
				{
					Display("", "", "\r\nXbot has successfully connected!\r\n", "", "");
					timer1.Enabled = true;
					timer2.Enabled = true;
				}
				// Blocks the UI thread for two seconds whether or not the socket reports
				// connected.
				Thread.Sleep(2000);
			}
			catch(Exception ex)
			{
				// Shown once; later retries stay quiet until a send succeeds or Connect is chosen.
				if(reconnect_msg)
				{
					Display("", "", ex.Message + "\r\n", "", "");
					SendToLog(ex.Message);
					reconnect_msg = false;
				}
				s.Close();
				throw new Exception("Failed to connect.", ex);
			}
			return s;
		}


		/// <summary>
		/// Closes the socket from this side and resets the labels. timer1 is stopped first so its
		/// poll does not treat the closed socket as a remote failure; timer3 is left as it is, so
		/// callers that want no retry turn it off themselves.
		/// </summary>
		private void Disconnect()
		{
			try
			{
				timer1.Enabled = false;
				s.Shutdown(System.Net.Sockets.SocketShutdown.Both);
				s.Close();
				Display("", "", "\r\nManual disconnect.\r\n", "", "");
			}
			catch
			{
				Display("", "", "Cannot disconnect, or already disconnected.\r\n", "", "");
			}

			lblLoggedInAs.Text = "(disconnected)";
			lblChannel.Text = "";
		} //end Disconnect

		/// <summary>
		/// Returns false only for /ban, /kick or /unban while the bot lacks operator status;
		/// AddToBuffer and SendToSocket drop those lines. Only the text before the first space is
		/// checked, ignoring case: "/BAN someone" is checked, while a bare "/ban" with no space
		/// passes.
		/// </summary>
		private bool PreProcessCmds(string mystring)
		{
			bool commandvalid = true;
			if(mystring.IndexOf(" ", 0) > 0)
			{
				string tmpstr = mystring.Substring(0, mystring.IndexOf(" ", 0)).ToLower();
				mystring = mystring.Remove(0,3);
				
				switch(tmpstr)
				{
					case "/ban":
					{
						if(!xbotSettings.BotHasOps)
							commandvalid = false;
						break;
					}
					case "/kick":
					{
						if(!xbotSettings.BotHasOps)
							commandvalid = false;
						break;
					}
					case "/unban":
					{
						if(!xbotSettings.BotHasOps)
							commandvalid = false;
						break;
					}

				}
			}
			return commandvalid;
		}

			
		/// <summary>
		/// Writes one line to the socket and is the only method that does. Plain text is echoed to
		/// the display as TALK under the bot's own name, and lines starting with "/" are checked
		/// with PreProcessCmds; a rejected command is neither logged nor sent. Logged lines get a
		/// 12-hour timestamp and an "&lt;XBOT&gt;" marker.
		/// </summary>
		private void SendToSocket(string mystring)
		{
			bool commandvalid = true;
			
			// pwdflag is set just before the logon string is queued at the head of the queue, so
			// the next send skips display and the log file and the account password is never
			// written out. The flag clears itself after that one send.
			if(!pwdflag)
			{
				if(mystring.Substring(0, 1) != "/")
					Display("TALK", xbotSettings.LoggedInName, mystring, "", "");
				else
					commandvalid = PreProcessCmds(mystring);

				// CRLF is added after the echo, so the displayed text has no extra break while the
				// sent and logged copies end with one; a masked logon is sent as given because it
				// already carries its own breaks.
				mystring += "\r\n";
				if(commandvalid)
				{
					string TimeLoggedMsg = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss tt") + " - " + "<XBOT> " + mystring;
					byte[] Message = System.Text.Encoding.ASCII.GetBytes(TimeLoggedMsg);
					if(xbotSettings.LoggingEnabled)
					{
						try
						{
							fs.Write(Message, 0, Message.GetUpperBound(0) + 1);
							fs.Flush();
						}
						catch(Exception e)
						{
							// Only the closed-file case is retried, once, with a reopened base
							// log; any other write error is dropped.
							if(e.Message == "Cannot access a closed file.")
							{
								OpenBaseLogFile();
								fs.Write(Message, 0, Message.GetUpperBound(0) + 1);
								fs.Flush();
							}
						}
					}
				}
			}
			else
				pwdflag = false;

			try
			{
				if(commandvalid)
				{
					Byte[] sb = System.Text.Encoding.ASCII.GetBytes(mystring);
					s.Send(sb);
					// A successful send re-arms the one-time failure messages for the next outage.
					reconnect_msg = true;
				}
			}
			catch
			{
				// After a failed send, the next send is expected to be the logon after
				// reconnecting, so it is masked; the member list and login label are reset because
				// the session is gone.
				pwdflag = true;
				lvInChannel.Items.Clear();
				lblLoggedInAs.Text = "(disconnected)";
				if(reconnect_msg)
					Display("", "", "Cannot send data through socket. Aborting all receive functions.\r\n", "", "");

				timer1.Enabled = false;

				if(reconnect)
				{
					timer3.Enabled = true;
					if(reconnect_msg)
					{
						Display("", "", "Attempting to auto-reconnect...\r\n", "", "");
						reconnect_msg = false;
					}
					else
						Display("", "", ".", "", "");
					// The exception is thrown only when auto reconnect is on;
					// tmrMessageChecker_Tick catches it, drops the failed line and stops. With
					// auto reconnect off the failure ends here, and the caller removes the line as
					// though it had been sent.
					throw new System.Net.Sockets.SocketException();
				}
			}
		}

		private void SendToDisplay(string msg)
		{
			
			xdisplay.Text += msg;
			xdisplay.Select(xdisplay.TextLength,0);
			xdisplay.ScrollToCaret();
			xdisplay.Refresh();
		}

		private void ChangeChannel(string strChannel)
		{
			try{
				AddToBuffer("/join " + strChannel + "\r\n");
			}
			catch(Exception ex){}
		} //end ChangeChannel

		/// <summary>
		/// Runs every 200 ms on the UI thread. Poll with a 1-microsecond timeout reports readable
		/// with zero bytes available when the peer has closed the connection; that case is turned
		/// into an exception so the catch below stops receiving and, with auto reconnect on, starts
		/// timer3.
		/// </summary>
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			try
			{
				if(!pause_update)
				{
					bool readable = s.Poll(1, SelectMode.SelectRead);
					if((readable == true) && (s.Available == 0))
					{
						s.Close();
						throw new Exception("Communication to the remote host has failed.");
					}

					if (s.Available > 0)
					{
						ReceiveData();
					}
				}
			}
			catch(Exception socketerr)
			{
				// The next send after a receive failure will be the logon from Reconnect, so it is
				// masked.
				pwdflag = true;
				Display("", "", socketerr.Message + "\r\n", "", "");
				SendToLog(socketerr.Message);
				SendToLog(socketerr.StackTrace);
				timer1.Enabled = false;
				if(reconnect)
					timer3.Enabled = true;
			}
		}

		/// <summary>
		/// Reads everything waiting in the socket, lets Parser.Parse join it with the leftover from
		/// the last read, and passes each parsed entry to Display. Each entry is a six-string
		/// array: position 0 selects the case below, and positions 1, 2, 5, 3 and 4 become
		/// Display's event, account, message, flag and client arguments. The raw received text, not
		/// the parsed events, is written to the log.
		/// </summary>
		private void ReceiveData()
		{
			try
			{
			
				byte[] readbytes = new byte[s.Available];
				s.Receive(readbytes);

				string RecvMsg = System.Text.Encoding.ASCII.GetString(readbytes);
				string oldbuffer = strBuffer;
				string retbuffer;
				ArrayList retarray;

				// retbuffer is stored below even when Parse returns false, so an incomplete line
				// keeps carrying over to the next read.
				if (Parser.Parse(RecvMsg, oldbuffer, out retbuffer, out retarray))
				{
					
					foreach (string[] line in retarray)
					{
						string cmdEvent = line[0];
						string account = line[1];
						string parsed = line[2];
						string flag = line[3];
						string client = line[4];
						string consoleMsg = line[5];
                        
						// Every code except 1010 and 2000 makes the same call; 1010 replaces the
						// event name with WHISPERSENT and keeps the other fields, and 2000 is
						// ignored.
						switch(cmdEvent)
						{
							case "1001":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "1002":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "1003":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "1004":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "1005":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "1006":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "1007":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "1009":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "1010":
								Display("WHISPERSENT", parsed, consoleMsg, flag, client);
								break;
							case "1013":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "1014":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "1015":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "1018":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "1019":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "1023":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							case "2000":
								 break;
							case "2010":
								Display(account, parsed, consoleMsg, flag, client);
								break;
							default:
								Display(account, parsed, consoleMsg, flag, client);
								break;
						}
					}
	
				}

				strBuffer = retbuffer;

				// The raw text goes to the log with a 12-hour timestamp in front, in the same
				// format SendToSocket uses.
				string TimeLoggedMsg2 = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss tt") + " - " + RecvMsg;
				byte[] Message2 = System.Text.Encoding.ASCII.GetBytes(TimeLoggedMsg2);
				if(xbotSettings.LoggingEnabled)
				{
					try
					{
						fs.Write(Message2, 0, Message2.GetUpperBound(0) + 1);
						fs.Flush();
					}
					catch(Exception e)
					{
						if(e.Message == "Cannot access a closed file.")
						{
							OpenBaseLogFile();
							fs.Write(Message2, 0, Message2.GetUpperBound(0) + 1);
							fs.Flush();
						}
					}
				}
			}
			catch(Exception socketerr)
			{
				pwdflag = true;
				Display("", "", socketerr.Message + "\r\n", "", "");
				SendToLog(socketerr.Message);
				SendToLog(socketerr.StackTrace);
				timer1.Enabled = false;
				if(reconnect)
					timer3.Enabled = true;
			}
			
		} //end ReceiveData

		/// <summary>
		/// Central dispatcher for everything shown in the main window, keyed on strEvent. Besides
		/// drawing colored text, it keeps the member list, the account history and the database up
		/// to date, runs bot commands and triggers, and queues replies through AddToBuffer. Any
		/// exception inside is shown and logged through a recursive call with an empty event, which
		/// takes the plain orange branch.
		/// </summary>
		private void Display(string strEvent, string strAcct, string strMsg, string strFlag, string strClient)
		{
			try
			{

				switch(strEvent)
				{
					case "INFO":
						// A "You are" line arriving after timer2's keep-alive /whoami is hidden
						// once; later ones are shown normally.
						if(whoamimute && strMsg.IndexOf("You are", 0) > -1)
							whoamimute = false;
						else
						{
							// Join, In Channel and Departs lines are shown only when join messages
							// are enabled, but the first two always pass their stat string to the
							// member list so the hover tooltips have data.
							if(strMsg.IndexOf("Join: ", 0) > -1)
							{
								if(xbotSettings.ShowJoinMessages)
								{
									xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
									AddTimestamp();
									string tempmsg;
									tempmsg = "";
									xdisplay.Select(xdisplay.TextLength,0);
									xdisplay.SelectionColor = Color.MediumSlateBlue;
									tempmsg = strMsg + "\r\n";
									xdisplay.AppendText(tempmsg);
									xdisplay.Select(xdisplay.TextLength,0);
									xdisplay.ScrollToCaret();
								}

								string joinAcct = "";
								string joinClient = "";
								string joinPing = "";
								string joinStat = "";
								// ParseStatString splits the line into account, client, stat text
								// and ping; SetAccountListInfo then updates the matching entry,
								// which must already exist from an earlier JOIN or USER event.
								Parser.ParseStatString(strMsg, out joinAcct, out joinClient, out joinStat, out joinPing);

								try
								{
									SetAccountListInfo(joinAcct, joinStat, joinPing, joinClient);
								}
								catch(Exception statex)
								{
									Display("", "", statex.Message + "\r\n", "", "");
									SendToLog(statex.Message);
									SendToLog(statex.StackTrace);
								}
							}
							else if(strMsg.IndexOf("In Channel: ", 0) > -1)
							{
								if(xbotSettings.ShowJoinMessages)
								{
									xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
									AddTimestamp();
									string tempmsg;
									tempmsg = "";
									xdisplay.Select(xdisplay.TextLength,0);
									xdisplay.SelectionColor = Color.MediumSlateBlue;
									tempmsg = strMsg + "\r\n";
									xdisplay.AppendText(tempmsg);
									xdisplay.Select(xdisplay.TextLength,0);
									xdisplay.ScrollToCaret();
								}

								string joinAcct2 = "";
								string joinClient2 = "";
								string joinPing2 = "";
								string joinStat2 = "";
								Parser.ParseStatString(strMsg, out joinAcct2, out joinClient2, out joinStat2, out joinPing2);

								try
								{
									SetAccountListInfo(joinAcct2, joinStat2, joinPing2, joinClient2);
								}
								catch(Exception statex2)
								{
									Display("", "", statex2.Message + "\r\n", "", "");
									SendToLog(statex2.Message);
									SendToLog(statex2.StackTrace);
								}
							}
							else if(strMsg.IndexOf("Departs.", 0) > -1)
							{	
								if(xbotSettings.ShowJoinMessages)
								{
									xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
									AddTimestamp();
									string tempmsg;
									tempmsg = "";
									xdisplay.Select(xdisplay.TextLength,0);
									xdisplay.SelectionColor = Color.MediumSlateBlue;
									tempmsg = strMsg + "\r\n";
									xdisplay.AppendText(tempmsg);
									xdisplay.Select(xdisplay.TextLength,0);
									xdisplay.ScrollToCaret();
								}
							}
							else
							{
								// Any other INFO line is always shown.
								xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
								AddTimestamp();
								string tempmsg;
								tempmsg = "";
								xdisplay.Select(xdisplay.TextLength,0);
								xdisplay.SelectionColor = Color.MediumSlateBlue;
								tempmsg = strMsg + "\r\n";
								xdisplay.AppendText(tempmsg);
								xdisplay.Select(xdisplay.TextLength,0);
								xdisplay.ScrollToCaret();
							}
						}
						break;

					case "TALK":
						xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
						AddTimestamp();
						string tempstr;
						tempstr = "";

						xdisplay.Select(xdisplay.TextLength,0);
						// Flag changes carried on a chat line are applied to the list colors and
						// the operator state before the line is drawn.
						SetFlagInfo(strAcct, strFlag);
						// Flag "2" shows the speaker's name in white, any other flag in pale
						// goldenrod; the message text is white either way.
						if(strFlag == "2")
							xdisplay.SelectionColor = Color.White;
						else
							xdisplay.SelectionColor = Color.PaleGoldenrod;
						tempstr = "<" + strAcct + "> ";
						xdisplay.AppendText(tempstr);
						xdisplay.SelectionColor = Color.White;
						tempstr = strMsg + "\r\n";
						xdisplay.AppendText(tempstr);
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.ScrollToCaret();

						if(xbotSettings.BotEnabled)
						{
							try
							{
								// Only the first character of the message is searched, so a line
								// counts as a command only when the prefix starts it; a null
								// prefix throws and lands in the catch, which asks for a prefix to
								// be set.
								if(strMsg.IndexOf(xbotSettings.CommandPrefix, 0, 1) > -1)
								{
									XbotCmd(strAcct, strMsg, false);							
								}
							}
							catch(Exception cmdex)
							{
								Display("", "", "[XBOT ERROR] Message not sent. Go to Options and set a command prefix.\r\n", "", "");
								Display("", "", cmdex.Message + "\r\n", "", "");
								SendToLog(cmdex.Message);
								SendToLog(cmdex.StackTrace);
							}

							try
							{
								// Every trigger found anywhere in the line, ignoring case, fires,
								// so one line can fire several responses. Each response is
								// whispered to the speaker or said aloud, and a KICK or BAN
								// command also queues that action against the speaker.
								foreach(AutoResponse ar in arrAutoResponses)
								{
									if(strMsg.ToLower().IndexOf(ar.Trigger.ToLower()) > -1)
									{
										if(ar.Whisper)
											AddToBuffer("/w " + strAcct + " " + ar.Message);
										else
											AddToBuffer(ar.Message);

										switch(ar.Command)
										{
											case "KICK":
												AddToBuffer("/kick " + strAcct);
												break;
											case "BAN":
												AddToBuffer("/ban " + strAcct);
												break;
											default:
												break;
										}
									}
								}
							}
							catch(Exception awex)
							{
								Display("", "", "Problem with autoresponder. Check log for more info.\r\n", "", "");
								SendToLog(awex.Message);
								SendToLog(awex.StackTrace);
							}
						}
						break;

					case "WHISPER":
						// Incoming whispers go to the whisper window when auto pop-up is on or
						// that window can take focus; otherwise they go to the main display. Bot
						// commands are handled the same way in both cases.
						if(xbotSettings.AutoPopUpWhisper || whisperform.CanFocus)
						{
							// The whisper window is brought forward only when the main form can
							// take focus, so while the main form is hidden in the tray the whisper
							// window does not pop up.
							if(xbotSettings.AutoPopUpWhisper && this.CanFocus)
							{
								whisperform.Show();
								whisperform.Activate();
							}

							whisperform.xWhisperWindow.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
						
							try
							{
								AddWhisperTimestamp();
								string tempstr3;
								tempstr3 = "";
								whisperform.xWhisperWindow.Select(whisperform.xWhisperWindow.TextLength,0);
								whisperform.xWhisperWindow.SelectionColor = Color.Lime;
								tempstr3 = "*" + strAcct + " whispers: " + strMsg + "\r\n";
								whisperform.xWhisperWindow.AppendText(tempstr3);
								whisperform.xWhisperWindow.Select(whisperform.xWhisperWindow.TextLength,0);
								whisperform.xWhisperWindow.ScrollToCaret();

								if(xbotSettings.BotEnabled)
								{
									// Passing true marks the command as whispered for
									// xbotcmd.Process.
									if(strMsg.IndexOf(xbotSettings.CommandPrefix, 0, 1) == 0)
									{
										XbotCmd(strAcct, strMsg, true);	
									}
								}

							}
							catch (Exception ex)
							{
								Display("", "", ex.Message + "\r\n", "", "");
								SendToLog(ex.Message);
								SendToLog(ex.StackTrace);
							}
						}
						else
						{
							xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
						
							try
							{
								AddWhisperTimestamp();
								string tempstr3;
								tempstr3 = "";
								xdisplay.Select(xdisplay.TextLength,0);
								xdisplay.SelectionColor = Color.Lime;
								tempstr3 = "*" + strAcct + " whispers: " + strMsg + "\r\n";
								xdisplay.AppendText(tempstr3);
								xdisplay.Select(xdisplay.TextLength,0);
								xdisplay.ScrollToCaret();

								if(xbotSettings.BotEnabled)
								{
									if(strMsg.IndexOf(xbotSettings.CommandPrefix, 0, 1) == 0)
									{
										XbotCmd(strAcct, strMsg, true);	
									}
								}

							}
							catch (Exception ex)
							{
								Display("", "", ex.Message + "\r\n", "", "");
								SendToLog(ex.Message);
								SendToLog(ex.StackTrace);
							}
						}
						break;

					case "WHISPERSENT":
						
						// A sent whisper goes to the whisper window only while that window holds
						// focus; otherwise it goes to the main display with the normal timestamp
						// rule.
						if(whisperform.ContainsFocus)
						{
							whisperform.xWhisperWindow.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
							
							try
							{
								AddWhisperTimestamp();
								string tempstr5;
								tempstr5 = "";
								whisperform.xWhisperWindow.Select(whisperform.xWhisperWindow.TextLength,0);
								whisperform.xWhisperWindow.SelectionColor = Color.Lime;
								tempstr5 = "You said to *" + strAcct + ": " + strMsg + "\r\n";
								whisperform.xWhisperWindow.AppendText(tempstr5);
								whisperform.xWhisperWindow.Select(whisperform.xWhisperWindow.TextLength,0);
								whisperform.xWhisperWindow.ScrollToCaret();
							}
							catch (Exception ex)
							{
								Display("", "", ex.Message + "\r\n", "", "");
								SendToLog(ex.Message);
								SendToLog(ex.StackTrace);
							}
						}
						else
						{
							xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
						
							try
							{
								AddTimestamp();
								string tempstr5;
								tempstr5 = "";
								xdisplay.Select(xdisplay.TextLength,0);
								xdisplay.SelectionColor = Color.Lime;
								tempstr5 = "You said to *" + strAcct + ": " + strMsg + "\r\n";
								xdisplay.AppendText(tempstr5);
								xdisplay.Select(xdisplay.TextLength,0);
								xdisplay.ScrollToCaret();
							}
							catch (Exception ex)
							{
								Display("", "", ex.Message + "\r\n", "", "");
								SendToLog(ex.Message);
								SendToLog(ex.StackTrace);
							}
						}
						break;

					case "ERROR":
						xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
						AddTimestamp();
						string tempstr4;
						tempstr4 = "";
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.SelectionColor = Color.Red;
						tempstr4 = strMsg + "\r\n";
						xdisplay.AppendText(tempstr4);
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.ScrollToCaret();
						break;

					case "JOIN":
						// Join handling runs in a fixed order: list and display state, the
						// database record, history, the spambot check, client lockout, moderation,
						// greeting, bot mail, tag rules and the debug lookup. A client lockout
						// skips the moderation and greeting steps but not bot mail or the tag
						// rules.
						AddToChannelList(strAcct,"", strFlag);
						SetFlagInfo(strAcct, strFlag);
						SetAccountListIcon(strAcct, strClient); 
						lblChannelCount.Text = "(" + lvInChannel.Items.Count.ToString() + ")";
						
						if(xbotSettings.BotEnabled)
						{
							try
							{
								// Each joiner is added with default values. The one "Failed to add
								// user" message is ignored without display, and because AddUser
								// threw, UpdateLastSeen is skipped for that join.
								XbotData.AddUser(DbCommand, strAcct, -1, "Normal", "Added to database.");
								XbotData.UpdateLastSeen(DbCommand, strAcct);
							}
							catch(Exception addex)
							{
								if(addex.Message == "Failed to add user to database.")
								{
									//do nothing
								}
								else
								{
									Display("", "", addex.Message + "\r\n", "", "");
									SendToLog(addex.Message);
									SendToLog(addex.StackTrace);
								}
							}
						}

						// DataTable.Select takes a filter expression, so single quotes are
						// doubled: for a name a'b the filter becomes AcctName = 'a''b'.
						string tempAcctName = strAcct.Replace("'","''");
						string tempSelectStr = "AcctName = " + "'" + tempAcctName + "'";
						DataRow[] dr = dtAcctHistory.Select(tempSelectStr);
						if(dr.Length == 0)
						{
							drAcctName = dtAcctHistory.NewRow();
							drAcctName["AcctName"] = strAcct.ToString();
							dtAcctHistory.Rows.Add(drAcctName);
							grpAcctHistory.Text = "Acct History (" + dtAcctHistory.Rows.Count.ToString() + ")";
						}

						// With spambot mode on, a joiner whose flag is "16" is banned at once.
						if(strFlag == "16" && spambot_protect)
						{	
							Ban(strAcct);
						}
						
						// ClientLockout queues its own command for a locked client below the
						// privilege threshold; its result decides whether moderation and greeting
						// run below.
						bool joinLockedOut = ClientLockout(strAcct, strClient);

						if(xbotSettings.BotEnabled && xbotSettings.Moderate && !joinLockedOut)
						{
							Account acctjoined = new Account(DbCommand, strAcct);
							acctjoined.AccountName = strAcct;
							if(xbotSettings.LockoutEnabled)
								Lockout(acctjoined);
							// When Moderate.Reban returns true, the account is banned again with
							// its stored status reason appended.
							if(Moderate.Reban(DbCommand, acctjoined))
								AddToBuffer("/ban " + strAcct + " " + acctjoined.StatusReason);
						}

						if(xbotSettings.BotEnabled && xbotSettings.GreetingsEnabled && !joinLockedOut)
						{
							bool blnGreetingPrivate = true;
							// An empty result means there is no greeting; %c and %a are expanded
							// before queuing, and the private flag from the database chooses
							// between a whisper and a public line.
							string strGreeting = XbotData.GetGreeting(DbCommand, strAcct, out blnGreetingPrivate);
							if(strGreeting != string.Empty)
							{
								strGreeting = this.ReplaceWildcards(strGreeting, strAcct);

								if(blnGreetingPrivate)
									AddToBuffer("/w " + strAcct + " " + strGreeting);
								else
									AddToBuffer(strGreeting);
							}
						}

						if(xbotSettings.BotEnabled && xbotSettings.CheckBotMailOnJoin)
						{
							// Waiting bot mail for the joiner is queued line by line, paced like
							// other output.
							ArrayList arrBotMsg = BotMail.DeliverBotMailOnJoin(DbCommand, strAcct);
							foreach(string strBotMsg in arrBotMsg)
							{
								AddToBuffer(strBotMsg);
							}
						}

						if(xbotSettings.BotEnabled && xbotSettings.TagBanEnabled)
						{
							// Restrict mode acts only on matching restricted tags. Permit mode
							// acts on matching permitted tags and, when none match, applies the
							// configured tag-ban action.
							if(xbotSettings.TagBanRestrictMode)
							{
								try
								{
									foreach(RestrictedTag rt in arrRestrictedTags)
									{
										if(strAcct.ToLower().IndexOf(rt.Trigger.ToLower()) > -1)
										{
											if(rt.Message!=string.Empty)
												if(rt.Whisper)
													AddToBuffer("/w " + strAcct + " " + rt.Message);
												else
													AddToBuffer(rt.Message);

											switch(rt.Command)
											{
												case "KICK":
													AddToBuffer("/kick " + strAcct);
													break;
												case "BAN":
													AddToBuffer("/ban " + strAcct);
													break;
												default:
													break;
											}
										}
									}
								}
								catch(Exception awex)
								{
									Display("", "", "Problem with autoresponder. Check log for more info.\r\n", "", "");
									SendToLog(awex.Message);
									SendToLog(awex.StackTrace);
								}
							}
							else
							{
								try
								{
									bool matched = false;
									foreach(PermittedTag p in arrPermittedTags)
									{
										if(strAcct.ToLower().IndexOf(p.Trigger.ToLower()) > -1)
										{
											matched = true;
											if(p.Message!=string.Empty)
												if(p.Whisper)
													AddToBuffer("/w " + strAcct + " " + p.Message);
												else
													AddToBuffer(p.Message);

											switch(p.Command)
											{
												case "KICK":
													AddToBuffer("/kick " + strAcct);
													break;
												case "BAN":
													AddToBuffer("/ban " + strAcct);
													break;
												default:
													break;
											}
										}
									}
									
									// TagBanAction becomes the command word: with action kick, the
									// queued line is "/kick " + account + " " + TagBanMessage.
									if(!matched)
										AddToBuffer("/" + xbotSettings.TagBanAction + " " + strAcct + " " + xbotSettings.TagBanMessage);
								}
								catch(Exception awex)
								{
									Display("", "", "Problem with autoresponder. Check log for more info.\r\n", "", "");
									SendToLog(awex.Message);
									SendToLog(awex.StackTrace);
								}
							}
						}

						if(xbotSettings.BotEnabled)
							CountRecords(DbCommand, strAcct);
						break;

					case "LEAVE":
						try
						{

							// Leaving removes only the list entry and records last-seen; the
							// account history keeps the name.
							RemoveFromChannelList(strAcct);
							lblChannelCount.Text = "(" + lvInChannel.Items.Count.ToString() + ")";
							
							if(xbotSettings.BotEnabled)
								XbotData.UpdateLastSeen(DbCommand, strAcct);

						}
						catch(Exception dbex)
						{
							Display("", "", dbex.Message + "\r\n", "", "");
							SendToLog(dbex.Message);
							SendToLog(dbex.StackTrace);
						}
						break;

					// USER lines get the same list, database, lockout and moderation steps as
					// JOIN, but no account history, join-time spambot ban, greeting, bot mail or
					// tag handling.
					case "USER":
						AddToChannelList(strAcct, "", strFlag);
						SetFlagInfo(strAcct, strFlag);
						SetAccountListIcon(strAcct, strClient); 
						lblChannelCount.Text = "(" + lvInChannel.Items.Count.ToString() + ")";
						
						if(xbotSettings.BotEnabled)
						{
							try
							{
								XbotData.AddUser(DbCommand, strAcct, -1, "Normal", "Added to database.");
								XbotData.UpdateLastSeen(DbCommand, strAcct);
							}
							catch(Exception addex)
							{
								if(addex.Message == "Failed to add user to database.")
								{
									//do nothing
								}
								else
								{
									Display("", "", addex.Message + "\r\n", "", "");
									SendToLog(addex.Message);
									SendToLog(addex.StackTrace);
								}
							}
						}
						
						bool userLockedOut = ClientLockout(strAcct, strClient);

						if(xbotSettings.BotEnabled && xbotSettings.Moderate && !userLockedOut)
						{
							try
							{
								Account acctjoined = new Account(DbCommand, strAcct);
								acctjoined.AccountName = strAcct;
								if(xbotSettings.LockoutEnabled)
									Lockout(acctjoined);
								if(Moderate.Reban(DbCommand, acctjoined))
									AddToBuffer("/ban " + strAcct + " " + acctjoined.StatusReason);
							}
							catch(Exception rbanex)
							{
								Display("", "", rbanex.Message + "\r\n", "", "");
								SendToLog(rbanex.Message);
								SendToLog(rbanex.StackTrace);
							}
						}
						break;

					case "CHANNEL":
						xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
						// Entering a channel empties the member list; later USER and JOIN events
						// refill it.
						lvInChannel.Items.Clear();
						//reset displays
						AddTimestamp();
						string tempstr2;
						tempstr2 = "";
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.SelectionColor = Color.SlateGray;
						tempstr2 = "You have just entered channel " + strMsg +"\r\n";
						xdisplay.AppendText(tempstr2);
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.ScrollToCaret();
						txtMessage.Focus();
						lblChannel.Text = strMsg;
						// Storing the channel here makes Reconnect rejoin the channel the bot was
						// last in rather than the home channel.
						strCurrentChannel = strMsg;
						xbotSettings.CurrentChannel = strMsg;
						break;

					case "EMOTE":
						AddTimestamp();
						string tempstr7;
						tempstr7 = "";
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.SelectionColor = Color.SlateGray;
						tempstr7 = "*" + strAcct + " " + strMsg + "*\r\n";
						xdisplay.AppendText(tempstr7);
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.ScrollToCaret();
						break;

					case "FLAGS":
						SetFlagInfo(strAcct, strFlag);
						break;

					case "NAME":
						SetFlagInfo(strAcct, strFlag);
						xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
						AddTimestamp();
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.SelectionColor = Color.FromArgb(146,0,195);
						string strTempMsg2 = "You are currently logged in as " + strAcct + " \r\n";
						xdisplay.AppendText(strTempMsg2);
						// The reported name becomes LoggedInName, which the flag checks and the
						// self-whisper check in XbotCmd compare against.
						xbotSettings.LoggedInName = strAcct;
						lblLoggedInAs.Text = strAcct;
						if(xbotSettings.BotEnabled)
						{
							try
							{
								// Passes the logged-in name to BotOwnerDbCheck; a failure is shown
								// and logged without stopping the display.
								XbotData.BotOwnerDbCheck(DbCommand, strAcct);
							}
							catch(Exception logex)
							{
								Display("", "", logex.Message + "\r\n", "", "");
								SendToLog(logex.Message);
								SendToLog(logex.StackTrace);
							}
						}
						break;

					// Console text is both shown and written to the log file.
					case "CONSOLE":
						AddTimestamp();
						xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.SelectionColor = Color.Thistle;
						xdisplay.AppendText(strMsg + "\r\n");
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.ScrollToCaret();
						SendToLog(strMsg);
						txtMessage.Focus();
						break;
					// The empty event is the internal path for status and error text; strMsg is
					// appended exactly as given, so callers supply their own line breaks.
					case "":
						xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.SelectionColor = Color.Orange;
						xdisplay.AppendText(strMsg);
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.ScrollToCaret();
						break;
					default:
						xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
						AddTimestamp();
						string tempstr6;
						tempstr6 = strMsg + "\r\n";
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.SelectionColor = Color.Orange;
						xdisplay.AppendText(tempstr6);
						xdisplay.Select(xdisplay.TextLength,0);
						xdisplay.ScrollToCaret();
						break;
				}
			}
			catch(Exception fdexception)
			{
				Display("", "", fdexception.Message + "\r\n", "", "");
				SendToLog(fdexception.Message);
				SendToLog(fdexception.StackTrace);
			}

			// Lines.GetUpperBound(0) is the line count minus one, so with a limit of 500 the
			// display is wiped entirely when it reaches 502 lines; nothing is trimmed partially.
			if(xbotSettings.LimitChatDisplay && xdisplay.Lines.GetUpperBound(0) > xbotSettings.ChatDisplayLines)
				xdisplay.Clear();

		}

		/// <summary>
		/// Short form for plain orange status text: no timestamp, with a line break added.
		/// </summary>
		private void Display(string strMsg)
		{
			try
			{
				xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
				xdisplay.Select(xdisplay.TextLength,0);
				xdisplay.SelectionColor = Color.Orange;
				xdisplay.AppendText(strMsg + "\r\n");
				xdisplay.Select(xdisplay.TextLength,0);
				xdisplay.ScrollToCaret();
			}
			catch(Exception fdexception)
			{
				Display("", "", fdexception.Message + "\r\n", "", "");
				SendToLog(fdexception.Message);
				SendToLog(fdexception.StackTrace);
			}
	
		}
		
		/// <summary>
		/// Closing saves the window state. Bounds are stored only when the window is not maximized,
		/// so a later restore gives the normal-size window; the state name is saved either way for
		/// the constructor to compare with "Maximized".
		/// </summary>
		private void Form1_Closed(object sender, System.EventArgs e)
		{
			try
			{
				if (s.Connected == true)
					Disconnect();
			}
			catch{}

			try
			{
				if(this.WindowState != FormWindowState.Maximized)
				{
					xbotSettings.StartLocationX = this.Location.X;
					xbotSettings.StartLocationY = this.Location.Y;
					xbotSettings.StartSizeHeight = this.Height;
					xbotSettings.StartSizeWidth = this.Width;
				}
				xbotSettings.StartWindowState = this.WindowState.ToString();
				xbotSettings.Save();
			}
			catch{}
	
			Application.Exit();
		}

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			try
			{
				// s is null before the first connect; the resulting exception is swallowed so Exit
				// still runs.
				if (s.Connected == true)
					Disconnect();
			}
			catch{}

			Application.Exit();
		}

		private void mnuConnect_Click(object sender, System.EventArgs e)
		{
			ConnectInit();
		}

		/// <summary>
		/// Shared by the menu and the startup auto-connect. It shows the target address only when
		/// not connected (a null socket counts as not connected), re-arms the error messages, masks
		/// the next send, and then hands off to Reconnect.
		/// </summary>
		private void ConnectInit()
		{
			string tempstr;
			tempstr = "\r\nAttempting to connect to " + xbotSettings.ConnectionIP + ":" + xbotSettings.ConnectionPort.ToString() + " ...\r\n";

			pwdflag = true;
			try
			{
				if(!s.Connected)
				{
					Display("", "", tempstr, "", "");
					reconnect_msg = true;
				}
			}
			catch
			{
				Display("", "", tempstr, "", "");
				reconnect_msg = true;
			}
			Reconnect();
			txtMessage.Focus();
		} //end ConnectInit

		/// <summary>
		/// Opens the socket, queues the logon and the channel join, then turns off the retry timer.
		/// A failed connect queues nothing and leaves the retry timer on while auto-reconnect is on.
		/// The first call reaches the NullReferenceException branch because s is still null.
		/// </summary>
		private void Reconnect()
		{
			pwdflag = true;
			try
			{
				// A socket left over from a dropped session is closed before a new one replaces
				// it.
				if (!s.Connected) 
				{
					lvInChannel.Items.Clear();
					s.Close();
					s = Connect();
					// Logon inserts at the head of the queue and ChangeChannel appends, so the
					// logon goes out first, then any lines left from the dropped session, then the
					// join.
					Logon(xbotSettings.AccountName, xbotSettings.AccountPassword);
					Thread.Sleep(1500);
					ChangeChannel(strCurrentChannel);
					// Reached only when Connect did not throw; on failure the catch turns the
					// timer on while auto reconnect is set.
					timer3.Enabled = false;
				} 
				else 
				{
					Display("", "", "\r\nXbot is already connected.\r\n", "", "");
					timer3.Enabled = false;
				}
			}
			catch(System.NullReferenceException)
			{
				try
				{
					lvInChannel.Items.Clear();
					lblChannel.Text = "";
					s = Connect();
					Logon(xbotSettings.AccountName, xbotSettings.AccountPassword);
					Thread.Sleep(1500);
					ChangeChannel(strCurrentChannel);
					timer3.Enabled = false;
				}
				catch{ if(reconnect) timer3.Enabled = true; }
			}
			catch
			{
				if(reconnect)
					timer3.Enabled = true;
			}
			txtMessage.Focus();
		} //end Reconnect

		/// <summary>
		/// A manual disconnect also turns off the retry timer, so auto reconnect does not undo it.
		/// </summary>
		private void mnuDisconnect_Click(object sender, System.EventArgs e)
		{
			//Connection Disconnect
			try
			{
				if (s.Connected == true)
					Disconnect();
				else
					Display("", "", "\r\nAlready disconnected.\r\n", "", "");
			}
			catch{}
			timer3.Enabled = false;
			lblLoggedInAs.Text = "(disconnected)";

			lvInChannel.Items.Clear();
		}

		/// <summary>
		/// Sends the typed text through the queue and stores it in the recall ring; with an empty
		/// box the handler only returns focus.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			if (txtMessage.Text.Length > 0) 
			{
 				string tempstr;
				tempstr = txtMessage.Text.ToString();
				try
				{
					AddToBuffer(tempstr);
					sendringidx = 0;
					AddMessageToSendRing(tempstr);
				}
				catch{}
				txtMessage.Text = "";
				
			}
			txtMessage.Focus();
		}

		/// <summary>
		/// Keep-alive: on each tick while timer1 runs, it queues /whoami and marks the reply to be
		/// hidden. The interval then cycles 300 s, 200 s, 250 s and back, and any value outside
		/// that cycle resets to 300 s. Once receiving has stopped the timer turns itself off, and
		/// Connect turns it on again.
		/// </summary>
		private void timer2_Tick(object sender, System.EventArgs e)
		{
			try
			{
				if(!timer1.Enabled)
				{
					timer2.Enabled = false;
				}
				else
				{
					whoamimute = true;
					string tempstr;
					tempstr ="/whoami\r\n";
					AddToBuffer(tempstr);

					switch(timer2.Interval)
					{
						case 300000:
							timer2.Interval = 200000;
							break;
						case 200000:
							timer2.Interval = 250000;
							break;
						case 250000:
							timer2.Interval = 300000;
							break;
						default:
							timer2.Interval = 300000;
							break;
					}
				}
			}
			catch(Exception timerex)
			{
				timer2.Enabled = false;
				timer1.Enabled = false;
				Display("", "", timerex.Message.ToString() + "\r\n", "", "");
				if(reconnect)
				{
					timer3.Enabled = true;
					Display("", "", "Attempting to auto-reconnect...\r\n\r\n", "", "");
				}
			}
		}

		/// <summary>
		/// Handler for the Auto Reconnect item; it flips reconnect and the check mark together.
		/// </summary>
		private void menuItem6_Click(object sender, System.EventArgs e)
		{
			//Toggles reconnect status
			if (reconnect == false)
			{
				reconnect = true;
				mnuReconnect.Checked = true;
			}
			else
			{
				reconnect = false;
				mnuReconnect.Checked = false;
			}
			txtMessage.Focus();
		}

		/// <summary>
		/// Any exception escaping Reconnect is shown and logged; the timer is left as Reconnect set
		/// it.
		/// </summary>
		private void timer3_Tick(object sender, System.EventArgs e)
		{
			try
			{
				Reconnect();
			}
			catch(Exception ex)
			{
				Display("", "", ex.Message + "\r\n", "", "");
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
			}
		}

		/// <summary>
		/// Enabled only when CaptureIP is set; errors are reported and the timer keeps ticking.
		/// </summary>
		private void tmrCaptureIP_Tick(object sender, System.EventArgs e)
		{
			try
			{
				DHCPCapture.UpdateXbotWebAddress();
			}
			catch(Exception dhcpex)
			{
				Display("", "", dhcpex.Message + "\r\n", "", "");
				SendToLog(dhcpex.Message);
				SendToLog(dhcpex.StackTrace);
			}
		}

		/// <summary>
		/// Runs a bot command for strAcct. Accounts with a strike, a Banned status or a negative
		/// privilege are ignored without a reply. For others the command is processed, and each
		/// output line gets %c and %a expanded and goes to the send queue, except whispers
		/// addressed to the bot itself, which are shown as console text. Commands marked
		/// ProcessInMain then get form-side work at the end.
		/// </summary>
		private void XbotCmd(string strAcct, string strMsg, bool boolWasWhispered)
		{
			try
			{	
				ArrayList bufferarray = new ArrayList();
				string strDisplayMessage = "";

				Account theaccount = new Account(DbCommand, strAcct);

				if(!(theaccount.StrikeState || theaccount.Status == "Banned" || theaccount.Priv < 0))
				{
					// CommandLocator picks the command from the message text, and XbotCommand is
					// built with the shared database command.
					XbotCommand xbotcmd = new XbotCommand(DbCommand, XbotCommand.CommandLocator(strMsg));

					// The who command needs the current member names, which only the form holds,
					// so they are passed through UtilityObject before Process runs.
					if(xbotcmd.CommandName.ToLower() == "who")
					{
						ArrayList arrUtility = new ArrayList();
						foreach(ListViewItem lvitem in lvInChannel.Items)
						{
							arrUtility.Add(lvitem.Text.ToString());
						}
						xbotSettings.UtilityObject = arrUtility;
					}

					if(xbotcmd.Process(strAcct, strMsg, boolWasWhispered, xbotSettings, out bufferarray, out strDisplayMessage))
					{
						foreach(string strBuff in bufferarray)
						{
							string strBuff2 = ReplaceWildcards(strBuff, strAcct);

							if(strBuff2.IndexOf("/w ", 0) > -1)
							{
								try
								{
									// IndexOf with start 3 and a count equal to the name's length
									// matches only when the name sits exactly after "/w ". Logged
									// in as Bot, "/w Bot hi" shows "hi" on the console; a line too
									// short for that range throws and is queued instead.
									if(strBuff2.IndexOf(xbotSettings.LoggedInName, 3, xbotSettings.LoggedInName.Length) > -1)
									{
										// Skips "/w ", the name and the following space.
										string strTempMsg = strBuff2.Substring(3 + xbotSettings.LoggedInName.Length + 1);
										this.Display("CONSOLE", "", strTempMsg, "", "");
									}
									else
										arrSendBuffer.Add(strBuff2);
								}
								catch
								{
									arrSendBuffer.Add(strBuff2);
								}
							}
							else
								arrSendBuffer.Add(strBuff2);
						}
						// Lines are added to the queue directly rather than through AddToBuffer,
						// so they skip the PreProcessCmds check and the 300 ms fast start.
						if(arrSendBuffer.Count > 0)
							tmrMessageChecker.Enabled = true;
					}

					if(strDisplayMessage != "")
					{
						strDisplayMessage += "\r\n";
						Display("", "", strDisplayMessage, "", "");
					}

					// These commands need form state: clearing the log or the display, paging,
					// reloading settings, switching databases and flushing the queue.
					if(xbotcmd.ProcessInMain)
					{
						switch(xbotcmd.CommandName)
						{
							case "clearlog":
								ClearLog();
								break;
							case "cleardisplay":
								ClearBotDisplay();
								break;
							case "page":
								Page();
								break;
							case "endpage":
								EndPage();
								break;
							case "lockout":
								xbotSettings.Load();
								break;
							// Switching database mode reloads the settings, points DbSelector at
							// the new database and reloads the trigger lists from it, in that
							// order.
							case "dbmode":
								xbotSettings.Load();
								ResetDbConnection();
								LoadTriggers();
								break;
							case "flush":
								arrSendBuffer.Clear();
								break;
							default:
								break;
						}

					}
					
				}
			}
			catch(Exception cmdex)
			{
				Display("", "", cmdex.Message + "\r\n", "", "");
				SendToLog(cmdex.Message);
				SendToLog(cmdex.StackTrace);
			}
		}

		/// <summary>
		/// Polls a fixed command file once a second; when it exists, its whole content is queued as
		/// one line and the file is deleted. A missing file throws, and the empty catch treats that
		/// as nothing to do.
		/// </summary>
		private void tmrWebCommand_Tick(object sender, System.EventArgs e)
		{
			try
			{
				FileStream fswebcmd = new FileStream("c:\\xbotwebcommand.txt", System.IO.FileMode.Open, FileAccess.Read, FileShare.Read);
				byte[] data = new byte[System.Convert.ToInt32(fswebcmd.Length)];
				fswebcmd.Read(data, 0, System.Convert.ToInt32(fswebcmd.Length));
				string strData = System.Text.Encoding.ASCII.GetString(data);
				fswebcmd.Close();
				System.IO.FileInfo currentfile = new FileInfo("c:\\xbotwebcommand.txt");
				currentfile.Delete();
				// Queuing comes after the delete, so a file that cannot be deleted is not queued
				// and is read again on the next tick.
				AddToBuffer(strData);
			}
			catch
			{
				//do nothing
			}

		}

		/// <summary>
		/// Closes the log, deletes the file and opens a fresh empty one at the same path. If the
		/// delete or the reopen fails, the error is shown and fs stays closed; SendToLog then
		/// reopens the base log on its next write.
		/// </summary>
		private void ClearLog()
		{
			string LogFile = xbotSettings.LogPath;
			if(!xbotSettings.LogPath.EndsWith("\\"))
				LogFile = LogFile + "\\" + xbotSettings.LogFileName;
			else
				LogFile += xbotSettings.LogFileName;
			
			try
			{
				fs.Close();
				try
				{
					new System.IO.FileInfo(LogFile).Delete();
					fs = new FileStream(LogFile, System.IO.FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
				}
				catch(Exception ex)
				{
					Display("", "", ex.Message + "\r\n", "", "");
					SendToLog(ex.Message);
					SendToLog(ex.StackTrace);
				}
			}
			catch{}

			txtMessage.Focus();
		}

		/// <summary>
		/// Clears the chat display and resets the font for text appended afterwards.
		/// </summary>
		private void ClearBotDisplay()
		{
			xdisplay.Clear();
			xdisplay.SelectionFont = new System.Drawing.Font(xbotSettings.FontName, xbotSettings.FontSize, FontStyle.Bold);
		}

		/// <summary>
		/// Applies the selected action to the account chosen in the history box, when its check box
		/// is set and a name is chosen, or else to each selected member with a half-second pause
		/// between them. Emote needs no account, so it runs once more with an empty name after the
		/// others.
		/// </summary>
		private void btnAction_Click(object sender, System.EventArgs e)
		{
			string strAcct = "";
			if(chkAcctHistory.Checked & lblAcctHistory.Text != "")
			{
				strAcct = lblAcctHistory.Text;
				ExecuteBotCommand(strAcct);
			}
			else
			{
				foreach(XListViewItem xLVI in lvInChannel.SelectedItems)
				{
					ExecuteBotCommand(xLVI.Text);
					Thread.Sleep(500);
				}
			}

			if(drpAction.Text == "Emote")
			{
				ExecuteBotCommand("");
				txtMessage.Text = "";
				txtMessage.Focus();
			}

			// With this setting, the history check box is unchecked after each action, so the next
			// action targets the member list again.
			if(xbotSettings.AutoClearAcctHistoryCheckBox)
				chkAcctHistory.Checked = false;

			if(strAcct != "")
			{
				txtMessage.Text = "";
				txtMessage.Focus();
			}
		}

		private void drpAction_SelectedIndexChanged(object sender, System.EventArgs e)
		{
		}

		private void menuItem9_Click(object sender, System.EventArgs e)
		{
			About abt = new About(xbotSettings.XbotVersion);
			abt.Show();
		}

		/// <summary>
		/// Only links that GetWebLink accepts are opened with the shell; any other link is ignored.
		/// </summary>
		private void xdisplay_LinkClicked(object sender, System.Windows.Forms.LinkClickedEventArgs e)
		{
			string link = GetWebLink(e.LinkText);
			if(link != null)
				System.Diagnostics.Process.Start(link);
			txtMessage.Focus();
		}

		private string GetWebLink(string linkText)
		{
			try
			{
				string text = linkText.Trim();
				if(text.ToLower().StartsWith("www."))
					text = Uri.UriSchemeHttp + "://" + text;
				Uri uri = new Uri(text);
				if(uri.Scheme == Uri.UriSchemeHttp || uri.Scheme == Uri.UriSchemeHttps)
					return uri.AbsoluteUri;
			}
			catch
			{
			}
			return null;
		}


		private void mnuPauseUpdate_Click(object sender, System.EventArgs e)
		{
			if(pause_update == false)
			{
				pause_update = true;
				mnuPauseUpdate.Checked = true;
			}
			else
			{
				pause_update = false;
				mnuPauseUpdate.Checked = false;
			}
		}

		private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
		}

		/// <summary>
		/// Toggles pager_enabled; Page does nothing while it is false.
		/// </summary>
		private void mnuAllowPages_Click(object sender, System.EventArgs e)
		{
			if(mnuAllowPages.Checked == false)
			{
				pager_enabled = true;
				mnuAllowPages.Checked = true;
			}
			else
			{
				pager_enabled = false;
				mnuAllowPages.Checked = false;
			}
		}

		/// <summary>
		/// Replays the page sound on every tick until the menu, an endpage command or a new
		/// disabling of the timer stops it.
		/// </summary>
		private void tmrPageRepeater_Tick(object sender, System.EventArgs e)
		{
			try
			{
				PlaySound(xbotSettings.PageWaveFile, 0, SND_FILENAME | SND_ASYNC); 
			}
			catch(Exception ex)
			{
				Display("", "", ex.Message + "\r\n", "", "");
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
			}
		}

		/// <summary>
		/// Silencing only stops the repeat timer; pager_enabled is unchanged, so a later page still
		/// sounds.
		/// </summary>
		private void mnuSilencePage_Click(object sender, System.EventArgs e)
		{
			if(tmrPageRepeater.Enabled)
				Display("", "", "Pager Silenced.\r\n", "", "");
			else
				Display("", "", "Pager Not Active.\r\n", "", "");

			tmrPageRepeater.Enabled = false;
		}

		/// <summary>
		/// The label holds the chosen history name, which btnAction_Click reads when the check box
		/// is set.
		/// </summary>
		private void drpAcctHistory_SelectionChangeCommitted(object sender, System.EventArgs e)
		{
			lblAcctHistory.Text = drpAcctHistory.Text;
		}

		private void menuItem12_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Asks a Yes/No question with No as the default button; only Yes returns true.
		/// </summary>
		private bool getconfirmation (string strConfirmationMsg, string strCaption)
		{
			bool boolResult = false;
			DialogResult drTemp = MessageBox.Show(this, strConfirmationMsg, strCaption,  MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2, MessageBoxOptions.RightAlign);
			if(drTemp == DialogResult.Yes)
				boolResult = true;
			return boolResult;
		}

		/// <summary>
		/// Toggles spambot_protect, which SetFlagInfo and the JOIN branch of Display read.
		/// </summary>
		private void mnuSpamBotMode_Click(object sender, System.EventArgs e)
		{
			if(mnuSpamBotMode.Checked == false)
			{
				spambot_protect = true;
				mnuSpamBotMode.Checked = true;
				Display("", "", "Spambot protection enabled. You must be designated a channel operator for proper functioning. All squelched accounts will now be banned.\r\n", "", "");
			}
			else
			{
				spambot_protect = false;
				mnuSpamBotMode.Checked = false;
				Display("", "", "Spambot protection disabled.\r\n", "", "");
			}
			txtMessage.Focus();
		}

		/// <summary>
		/// Queues a ban with a fixed reason; the string already ends in CRLF.
		/// </summary>
		private void Ban(string strAcct)
		{
			string tempstr = "";
			tempstr = "/ban " + strAcct + " Autospam protection.\r\n";
			AddToBuffer(tempstr);
		}

		/// <summary>
		/// Adds an account to the member list if no entry has the same text. Operators (flag "2" or
		/// "0002") go to the top and others to the end, and flags 16, 32 or 34 color the entry
		/// orange. When the account is the bot's own, this also records whether the bot has
		/// operator status.
		/// </summary>
		private void AddToChannelList(string AccountName, string ClientType, string Flag)
		{
			bool blnIsNew = false;
			XListViewItem temp;
			bool UserIsMod;
			bool UserIsMuted;

			// An empty list means the name is new; otherwise the scan stops at the first match,
			// and a mismatch before it only sets the flag true for the time being.
			if (lvInChannel.Items.Count == 0)
				blnIsNew = true;
			else
			{
				for(int i = 0; i < lvInChannel.Items.Count; i++)
				{
					if(lvInChannel.Items[i].Text == AccountName)
					{
						blnIsNew = false;
						break;
					}
					else
						blnIsNew = true;
				}
			}

			if(blnIsNew)
			{
				
				if(Flag == "2" || Flag == "0002")
				{
					UserIsMod = true;
					if(AccountName == xbotSettings.LoggedInName)
						xbotSettings.BotHasOps = true;
				}
				else
				{
					if(AccountName == xbotSettings.LoggedInName)
						xbotSettings.BotHasOps = false;
					UserIsMod = false;
				}
				
				if(Flag == "16" || Flag == "32" || Flag == "34")
					UserIsMuted = true;
				else
					UserIsMuted = false;

				
				temp = new XListViewItem(AccountName);
				if(UserIsMod)
				{
					if(UserIsMuted)
						temp.ForeColor = Color.Orange;
					else
						temp.ForeColor = Color.SpringGreen;

					// Operators are inserted at index 0, so the most recently added operator
					// appears first.
					lvInChannel.Items.Insert(0, temp);
				}
				else
				{
					if(UserIsMuted)
						temp.ForeColor = Color.Orange;
					else
						temp.ForeColor = Color.White;

					lvInChannel.Items.Add(temp);
				}
			}
		}

		/// <summary>
		/// Removes entries whose text equals the name.
		/// </summary>
		private void RemoveFromChannelList(string AccountName)
		{
			try
			{
				for(int i = 0; i < lvInChannel.Items.Count; i++)
				{
					if(lvInChannel.Items[i].Text == AccountName)
					{
						lvInChannel.Items[i].Remove();
					}
				}
			}
			catch(Exception removeex)
			{
				Display("", "", removeex.Message + "\r\n", "", "");
				SendToLog(removeex.Message);
				SendToLog(removeex.StackTrace);
			}
		}

		/// <summary>
		/// Sets the client icon on each entry with that name, using GetImageIndex for the index.
		/// </summary>
		private void SetAccountListIcon(string AccountName, string ClientType)
		{
			try
			{
				for(int i = 0; i < lvInChannel.Items.Count; i++)
				{
					if(lvInChannel.Items[i].Text == AccountName)
					{
						lvInChannel.Items[i].ImageIndex = this.GetImageIndex(ClientType);
					}
				}
			}
			catch(Exception setex)
			{
				Display("", "", "Problem setting icon. " + setex.Message + "\r\n", "", "");
				SendToLog(setex.Message);
				SendToLog(setex.StackTrace);
			}
		}

		/// <summary>
		/// Fills the hover details of a member entry from its stat string and client code.
		/// Parser.ParseStatInfo splits the stat text into character and ladder fields, and
		/// lvInChannel_MouseHover picks which of them to show by which ones are filled.
		/// </summary>
		private void SetAccountListInfo(string AccountName, string Info, string Ping, string Client)
		{
			for(int i = 0; i < lvInChannel.Items.Count; i++)
			{
				if(lvInChannel.Items[i].Text == AccountName)
				{	
					XListViewItem tempitem = (XListViewItem)lvInChannel.Items[i];
					tempitem.Ping = Ping;

					string strCharTitle = "";
					string strCharName = "";
					string strCharLevel = "";
					string strCharMode = "";
					string strCharClass = "";
					string strWins = "";
					string strBestRace = "";
					string strIconTier = "";
					string strStrength = "";
					string strMagic = "";
					string strDexterity = "";
					string strVitality = "";
					string strGold = "";
					string strDots = "";

					Parser.ParseStatInfo(Info, Client, out strCharTitle, out strCharName, out strCharLevel, out strCharMode, out strCharClass, out strWins, out strBestRace, out strIconTier, out strStrength, out strDexterity, out strMagic, out strVitality, out strGold, out strDots);
					
					tempitem.CharacterTitle = strCharTitle;
					tempitem.CharacterName = strCharName;
					tempitem.CharacterLevel = strCharLevel;
					tempitem.CharacterMode = strCharMode;
					tempitem.CharacterType = strCharClass;
					tempitem.BestRace = strBestRace;
					tempitem.IconTier = strIconTier;
					tempitem.Strength = strStrength;
					tempitem.Dexterity = strDexterity;
					tempitem.Magic = strMagic;
					tempitem.Vitality = strVitality;
					tempitem.Dots = strDots;
					tempitem.Gold = strGold;
					tempitem.StatString = Info;
					
					// Writing the item back and refreshing redraws the list with the new data.
					lvInChannel.Items[i] = tempitem;
										
					lvInChannel.BeginUpdate();
					lvInChannel.Refresh();
					lvInChannel.EndUpdate();
				}
			}
		}

		/// <summary>
		/// Maps a four-letter client code to its picture in clientimages; unknown codes get image
		/// 0.
		/// </summary>
		private int GetImageIndex(string ClientType)
		{
			switch(ClientType)
			{
				case "D2XP":
					return 6;
				case "DSHR":
					return 7;
				case "D2DV":
					return 2;
				case "DRTL":
					return 1;
				case "STAR":
					return 3;
				case "SSHR":
					return 11;
				case "W2BN":
					return 4;
				case "WAR3":
					return 5;
				case "SEXP":
					return 9;
				case "JSTR":
					return 8;
				case "CHAT":
					return 10;
				default:
					return 0;
			}
		}
		
		/// <summary>
		/// Gives an entry the white color used for ordinary members; its position is unchanged.
		/// </summary>
		private void RemoveModStatus(string AccountName)
		{
			for(int i = 0; i < lvInChannel.Items.Count; i++)
			{
				if(lvInChannel.Items[i].Text == AccountName)
				{
					lvInChannel.Items[i].ForeColor = Color.White;
				}
			}
		}

		/// <summary>
		/// Colors an entry orange as squelched without moving it.
		/// </summary>
		private void GiveSquelchStatus(string AccountName)
		{
			for(int i = 0; i < lvInChannel.Items.Count; i++)
			{
				if(lvInChannel.Items[i].Text == AccountName)
				{
					lvInChannel.Items[i].ForeColor = Color.Orange;
				}
			}
		}

		/// <summary>
		/// Marks an entry as operator by replacing it with a fresh green item built from the name
		/// and icon only, inserted at the top of the list.
		/// </summary>
		private void GiveModStatusToExisting(string AccountName)
		{
			XListViewItem temp;
			for(int i = 0; i < lvInChannel.Items.Count; i++)
			{
				if(lvInChannel.Items[i].Text == AccountName)
				{
					int imageindex = lvInChannel.Items[i].ImageIndex;
					temp = new XListViewItem(AccountName, imageindex);
					temp.ForeColor = Color.SpringGreen;
					lvInChannel.Items[i].Remove();
					lvInChannel.Items.Insert(0, temp);
				}
			}
		}

		/// <summary>
		/// Runs the action picked in drpAction for one account. Moderation and lookup actions
		/// become bot commands run through XbotCmd as though the logged-in bot account had
		/// whispered them, with Strike and Ban asking for confirmation first. Whisper, whois,
		/// squelch and unsquelch are queued as slash commands; any text in the message box becomes
		/// the reason or the whisper text.
		/// </summary>
		private void ExecuteBotCommand(string strAcct)
		{
			string tempstr = "";
			
			ArrayList arrProxyMods = XbotData.GetProxyMods();

			if(drpAction.Text.ToString() == "Kick" ||
				drpAction.Text.ToString() == "Strike" || 
				drpAction.Text.ToString() == "Ban" || 
				drpAction.Text.ToString() == "User Info" || 
				drpAction.Text.ToString() == "Show Report"  ||
				drpAction.Text.ToString() == "Last Seen"  ||
				drpAction.Text.ToString() == "Show Linked" 
				)
			{
				string botCmd;
				string confirmMsg;
				switch(drpAction.Text.ToString())
				{
					case "Kick":
						botCmd = xbotSettings.CommandPrefix + "kick " + strAcct + " " + txtMessage.Text;
						this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
						break;
					case "Strike":
						confirmMsg = "Click Yes to strike " + strAcct + ".";
						string statusheading = "Xbot Strike Confirmation";
						if(getconfirmation(confirmMsg, statusheading))
						{
							botCmd = xbotSettings.CommandPrefix + "strike " + strAcct + " " + txtMessage.Text;
							this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
						}
						break;
					case "Ban":
						confirmMsg = "Click Yes to ban " + strAcct + ".";
						string statusheading2 = "Xbot Ban Confirmation";
						if(getconfirmation(confirmMsg, statusheading2))
						{
							botCmd = xbotSettings.CommandPrefix + "ban " + strAcct + " " + txtMessage.Text;
							this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
						}
						break;
					case "Show Report":
						botCmd = xbotSettings.CommandPrefix + "showreport " + strAcct;
						this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
						break;
					case "User Info":
						botCmd = xbotSettings.CommandPrefix + "whois " + strAcct;
						this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
						break;
					case "Show Linked":
						botCmd = xbotSettings.CommandPrefix + "showlinked " + strAcct;
						this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
						break;
					case "Last Seen":
						botCmd = xbotSettings.CommandPrefix + "lastseen " + strAcct;
						this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
						break;
						

					default:
						break;
				}
				
			}
			
			if(strAcct != "")
			{
				switch(drpAction.Text.ToString())
				{
					case "Whisper":
						tempstr = "/w " + strAcct + " " + txtMessage.Text;
						AddToBuffer(tempstr);
						break;
					case "Profile":
						// Profile bypasses the queue and is written to the socket at once.
						tempstr = "/profile " + strAcct;
						SendToSocket(tempstr);
						break;
					case "Whois":
						tempstr = "/whois " + strAcct;
						AddToBuffer(tempstr);
						break;
					case "Squelch":
						tempstr = "/squelch " + strAcct;
						AddToBuffer(tempstr);
						break;
					case "Unsquelch":
						tempstr = "/unsquelch " + strAcct;
						AddToBuffer(tempstr);
						break;

					default:
						break;
				}
			}
			else if(drpAction.Text == "Emote")
			{
				tempstr = "/emote " + txtMessage.Text;
				AddToBuffer(tempstr);
			}
		}

		private void menuItem4_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Shows a tooltip for the member under the mouse, choosing fields by what the stat parser
		/// filled. A best race gives ladder details, dots give character stats, a missing character
		/// name gives the raw stat string, and anything else gives title, name, level, mode and
		/// class. Any failure clears the tooltip.
		/// </summary>
		private void lvInChannel_MouseHover(object sender, System.EventArgs e)
		{
			try
			{
				System.Windows.Forms.ListViewItem TestItem2 = lvInChannel.Items[1];
				ListViewItem item;
				item = lvInChannel.GetItemAt(lvInChannel.PointToClient(Control.MousePosition).X, lvInChannel.PointToClient(Control.MousePosition).Y);
				if(item == null)
					toolTip2.SetToolTip(this.lvInChannel, "");
				else
				{
					string temp = "";
					XListViewItem xitem = (XListViewItem)lvInChannel.Items[item.Index];

					if(xitem.BestRace != "")
					{
						temp = "Level: " + xitem.CharacterLevel +
							"\r\nBest Race: " + xitem.BestRace +
							"\r\nTier: " + xitem.IconTier +
							"\r\nPing: " + xitem.Ping;
					}
					else if(xitem.Dots != "")
					{
						temp = "Level: " + xitem.CharacterLevel +
							"\r\nClass: " + xitem.CharacterType +
							"\r\nDots: " + xitem.Dots +
							"\r\nStr: " + xitem.Strength +
							"\r\nMag: " + xitem.Magic +
							"\r\nDex: " + xitem.Dexterity +
							"\r\nVit: " + xitem.Vitality +
							"\r\nGold: " + xitem.Gold +
							"\r\nPing: " + xitem.Ping;
					}
					else if(xitem.CharacterName == "")
					{
						temp = xitem.StatString + "\r\nPing: " + xitem.Ping;
					}
					else
					{
						temp = "Title: " + xitem.CharacterTitle +
						"\r\nName: " + xitem.CharacterName +
						"\r\nLevel: " + xitem.CharacterLevel +
						"\r\nMode: " + xitem.CharacterMode +
						"\r\nClass: " + xitem.CharacterType +
						"\r\nPing: " + xitem.Ping;
					}

					toolTip2.SetToolTip(this.lvInChannel, temp);
				}
			}
			catch
			{
				toolTip2.SetToolTip(this.lvInChannel, "");
			}
		}

		/// <summary>
		/// Plays the page sound when paging is allowed. In repeat mode, a page that is already
		/// repeating is left alone, so repeated page commands do not restart the timer.
		/// </summary>
		private void Page()
		{
			try
			{
				if(pager_enabled)
				{
					if(xbotSettings.PageRepeat)
					{
						if(!tmrPageRepeater.Enabled)
						{
							PlaySound(xbotSettings.PageWaveFile, 0, SND_FILENAME | SND_ASYNC); 
							tmrPageRepeater.Enabled = true;
						}
					}
					else
						PlaySound(xbotSettings.PageWaveFile, 0, SND_FILENAME | SND_ASYNC); 
				}
			}
			catch(Exception ex)
			{
				Display("", "", ex.Message + "\r\n", "", "");
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
			}
		}

		/// <summary>
		/// Stops only the repeat; a sound already playing runs to its end.
		/// </summary>
		private void EndPage()
		{
			tmrPageRepeater.Enabled = false;
		}

		/// <summary>
		/// Housekeeping every half second. It publishes the pager state into the settings, forwards
		/// text typed in the whisper window to the queue, updates the debug labels, keeps
		/// tmrMessageChecker running exactly while the queue has lines, and checks for daily log
		/// rotation.
		/// </summary>
		private void tmrXbotState_Tick(object sender, System.EventArgs e)
		{
			xbotSettings.PageRepeatingCurrently = tmrPageRepeater.Enabled;
			xbotSettings.PagerEnabled = pager_enabled;

			if(whisperform.WhisperMessage != "")
			{
				AddToBuffer(whisperform.WhisperMessage);
				whisperform.WhisperMessage = "";
			}

			if(xbotSettings.Debug)
			{
				debugform.lblSendBuffer.Text = arrSendBuffer.Count.ToString();
				debugform.lblBufferEnabled.Text = tmrMessageChecker.Enabled.ToString();
				try
				{
					// Reads m_cmd directly, so the debug view shows the cached connection without
					// creating a new one.
					debugform.lblState.Text = m_cmd.Connection.State.ToString();
				}
				catch
				{
					debugform.lblState.Text = "null";
				}
				debugform.lblUnbanTimerEnabled.Text = tmrRegUnbanScan.Enabled.ToString();
			}
					

			if(arrSendBuffer.Count > 0)
				tmrMessageChecker.Enabled = true;
			else
				tmrMessageChecker.Enabled = false;

			try
			{
				DailyLogFileChecker();
			}
			catch(Exception ex)
			{
				this.Display("", "", ex.Message + "\r\n", "", "");
				if(ex.InnerException != null)
					this.Display(ex.InnerException.Message);
			}
		}

		/// <summary>
		/// Queues an /unban for each account the database reports as having an expired strike.
		/// </summary>
		private void tmrExpireChecker_Tick(object sender, System.EventArgs e)
		{
			try
			{
				if(xbotSettings.BotEnabled)
				{
					ArrayList arrExpired = Moderate.GetListOfExpiredStrikes(DbCommand);
					foreach(string expiredAcct in arrExpired)
					{
						string unbancmd = "/unban " + expiredAcct;
						AddToBuffer(unbancmd);
					} 
				}
			}
			catch(Exception ex)
			{
				Display("", "", ex.Message + "\r\n", "", "");
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
			}
		}

		/// <summary>
		/// Adds a yellow time stamp before the next display line, only when timestamps are enabled.
		/// </summary>
		private void AddTimestamp()
		{
			if(xbotSettings.IncludeTimestamp)
			{
				string tempstr;
				tempstr = "";
				xdisplay.Select(xdisplay.TextLength,0);
				xdisplay.SelectionColor = Color.Yellow;
				tempstr = "[" + DateTime.Now.ToLongTimeString() + "] ";
				xdisplay.AppendText(tempstr);
				xdisplay.Select(xdisplay.TextLength,0);
				xdisplay.ScrollToCaret();
			}
		}

		/// <summary>
		/// Adds a time stamp to whichever window will receive the whisper, using the same choice as
		/// the WHISPER branch; here the time is added whatever the timestamp setting.
		/// </summary>
		private void AddWhisperTimestamp()
		{
			if(xbotSettings.AutoPopUpWhisper || whisperform.CanFocus)
			{
				if(xbotSettings.AutoPopUpWhisper)
				{
					whisperform.Show();
					whisperform.Activate();
				}

				string temptime;
				temptime = "";
				whisperform.xWhisperWindow.Select(whisperform.xWhisperWindow.TextLength,0);
				whisperform.xWhisperWindow.SelectionColor = Color.Yellow;

				temptime = "[" + DateTime.Now.ToLongTimeString() + "] ";
				whisperform.xWhisperWindow.AppendText(temptime);
				whisperform.xWhisperWindow.Select(whisperform.xWhisperWindow.TextLength,0);
				whisperform.xWhisperWindow.ScrollToCaret();
			}
			else
			{
				string temptime;
				temptime = "";
				xdisplay.Select(xdisplay.TextLength,0);
				xdisplay.SelectionColor = Color.Yellow;
				temptime = "[" + DateTime.Now.ToLongTimeString() + "] ";
				xdisplay.AppendText(temptime);
				xdisplay.Select(xdisplay.TextLength,0);
				xdisplay.ScrollToCaret();
			}
		}

		/// <summary>
		/// Clears the history rows and resets the count in the group caption.
		/// </summary>
		private void mnuClearAcctHistory_Click(object sender, System.EventArgs e)
		{
			try
			{
				dtAcctHistory.Clear();
			grpAcctHistory.Text = "Acct History (" + dtAcctHistory.Rows.Count.ToString() + ")";
			}
			catch{};
		}

		private void mnuClearDisplay_Click_1(object sender, System.EventArgs e)
		{
			ClearBotDisplay();	
		}

		/// <summary>
		/// Flips the check mark and saves it at once, so the choice survives a restart.
		/// </summary>
		private void mnuTimestamp_Click(object sender, System.EventArgs e)
		{
			if(mnuTimestamp.Checked)
				mnuTimestamp.Checked = false;
			else
				mnuTimestamp.Checked = true;

			xbotSettings.IncludeTimestamp = mnuTimestamp.Checked;
			xbotSettings.Save();
		}

		/// <summary>
		/// Sends the head of the queue on each tick, then sets the delay before the next send: 3.2
		/// s after a line longer than 47 characters, otherwise 2.2 s, raised to 4 s when more than
		/// four lines remain and to 5.2 s when more than six remain. For example, a 60-character
		/// line with eight lines still waiting gives 5.2 s.
		/// </summary>
		private void tmrMessageChecker_Tick(object sender, System.EventArgs e)
		{
			try
			{
				if(arrSendBuffer.Count > 0)
				{
					// The line is removed only after SendToSocket returns, so the length check
					// reads the line just sent.
					SendToSocket(arrSendBuffer[0].ToString());
					if(arrSendBuffer[0].ToString().Length > 47)
						tmrMessageChecker.Interval = 3200;
					else
						tmrMessageChecker.Interval = 2200;
					arrSendBuffer.RemoveAt(0);
					if(arrSendBuffer.Count > 4)
						tmrMessageChecker.Interval = 4000;
					if(arrSendBuffer.Count > 6)
						tmrMessageChecker.Interval = 5200;
				}
				else
					tmrMessageChecker.Enabled = false;
			}
			catch(System.Net.Sockets.SocketException)
			{
				// A SocketException means the send failed with auto reconnect on; the failed line
				// is dropped, and tmrXbotState_Tick turns this timer back on within half a second
				// while lines remain.
				arrSendBuffer.RemoveAt(0);
				tmrMessageChecker.Enabled = false;
			}

		}

		/// <summary>
		/// Entry point for most paced output. Slash commands are checked by PreProcessCmds and
		/// dropped without notice when rejected. The first line into an empty queue gets a 300 ms
		/// interval so it goes out almost at once; later lines wait for the pacing set by
		/// tmrMessageChecker_Tick.
		/// </summary>
		private void AddToBuffer(string msgtoadd)
		{
			bool commandvalid = true;
			
			if(msgtoadd.Substring(0, 1) == "/")
				commandvalid = PreProcessCmds(msgtoadd);

			if(commandvalid)
			{
				if(arrSendBuffer.Count == 0)
				{
					tmrMessageChecker.Interval = 300;
					tmrMessageChecker.Enabled = true;
					arrSendBuffer.Add(msgtoadd);
				}
				else
				{
					arrSendBuffer.Add(msgtoadd);
					tmrMessageChecker.Enabled = true;
				}
			}
		}


		/// <summary>
		/// Debug helper. When the debug window's database check is ticked, it shows the time, the
		/// joined account's id and the time again, so the gap between the two times shows how long
		/// the lookup took.
		/// </summary>
		private void CountRecords(IDbCommand cmd, string AccountName)
		{
			try
			{
				if(debugform.chkDbResp.Checked && xbotSettings.Debug)
				{
					Display("", "", "Time: " + DateTime.Now.ToString("HH:mm:ss.fff") + "\r\n", "", "");
					int userId = -1;
					string safeAccountName = AccountName;
					// MySQL treats backslash as an escape, so it is doubled first, and single
					// quotes are then doubled for every database: a'b\c becomes a''b\\c on MySQL.
					if(xbotSettings.DatabaseType == "MySQL")
						safeAccountName = safeAccountName.Replace("\\", "\\\\");
					safeAccountName = safeAccountName.Replace("'", "''");
					cmd.CommandText = "select id from tblUsers where accountname = '" + safeAccountName + "';";
					try
					{
						// userId stays -1 when the user is missing or the id is not an int.
						userId = (int)cmd.ExecuteScalar();
					}
					catch
					{
					}

					Display("", "", "Joined: " + AccountName + " #" + userId.ToString() + "\r\n", "", "");
					Display("", "", "Time: " + DateTime.Now.ToString("HH:mm:ss.fff") + "\r\n", "", "");
				}
			}
			catch(Exception ex)
			{
				Display("", "", "Problem in debugger (db checker). " + ex.Message + "\r\n", "", "");
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
			}
		}

		/// <summary>
		/// Closes the current connection and sets the DbSelector provider and connection string
		/// from DatabaseType. Local uses the Jet provider with the database file in the application
		/// directory, while MySQL and SqlServer use the stored server settings. The next DbCommand
		/// access finds the connection closed and builds a new command from these values.
		/// </summary>
		private void ResetDbConnection()
		{
			try
			{
				m_cmd.Connection.Close();
			}
			catch{}

			try
			{
				// Any other DatabaseType value leaves DbSelector unchanged.
				if(xbotSettings.DatabaseType == "Local")
				{
					DbSelector.ConnectionType = DbSelector.ConnectionTypeEnum.OleDB;
					DbSelector.ConnectionString = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + XbotConfig.GetAppDirectory() + "xbotdb.mdb";
				}
				else if(xbotSettings.DatabaseType == "MySQL")
				{
					DbSelector.ConnectionType = DbInterfaces.DbSelector.ConnectionTypeEnum.MySQL;
					DbSelector.ConnectionString = "Data Source=" + xbotSettings.MySQLIp + ";Database=" + xbotSettings.MySQLDb + ";User ID=" + xbotSettings.MySQLUser + ";Password=" + xbotSettings.MySQLPassword + ";COMMAND LOGGING=false";
				}
				else if(xbotSettings.DatabaseType == "SqlServer")
				{
					DbSelector.ConnectionType = DbInterfaces.DbSelector.ConnectionTypeEnum.SqlServer;
					// The SqlServer string is built from the same MySQL-named settings for server,
					// database, user and password.
					DbSelector.ConnectionString = 
						"user id=" + xbotSettings.MySQLUser + 
						";password=" + xbotSettings.MySQLPassword + 
						";database=" + xbotSettings.MySQLDb + 
						";server=" + xbotSettings.MySQLIp;
				}
			}
			catch
			{
				this.Display("", "", "Error changing db connection type.\r\n", "", "");
			}
		}

		/// <summary>
		/// Expands %c to the command prefix and %a to the given account name.
		/// </summary>
		private string ReplaceWildcards(string MsgToReplace, string AcctName)
		{
			MsgToReplace = MsgToReplace.Replace("%c", xbotSettings.CommandPrefix);
			MsgToReplace = MsgToReplace.Replace("%a", AcctName);
				
			return MsgToReplace;
		}

		/// <summary>
		/// Queues the configured lockout command for accounts whose privilege is at or below the
		/// lockout rank, adding the message only when one is set. With rank 0 and method kick, an
		/// account with privilege 0 gets "/kick name message".
		/// </summary>
		private void Lockout(Account AcctInfo)
		{
			if(AcctInfo.Priv <= xbotSettings.LockoutRank)
			{
				string tempstr = "/" + xbotSettings.LockoutMethod + " " + AcctInfo.AccountName;
				if(xbotSettings.LockoutMessage != string.Empty)
					tempstr += " " + xbotSettings.LockoutMessage;
				AddToBuffer(tempstr);
			}
		}
				
		/// <summary>
		/// Writes one timestamped line to the log when logging is on, reopening the base log first
		/// if the stream cannot be written to; failures are shown and not rethrown.
		/// </summary>
		private void SendToLog(string msgtolog)
		{
			try
			{
				string TimeLoggedMsg2;
				TimeLoggedMsg2 = System.DateTime.Now.ToString("yyyy-MM-dd hh:mm:ss tt") + " - " + msgtolog + "\r\n";
				byte[] Message2 = System.Text.Encoding.ASCII.GetBytes(TimeLoggedMsg2);
				if(xbotSettings.LoggingEnabled)
				{
					if(!fs.CanWrite)
					{
						OpenBaseLogFile();
					}

					fs.Write(Message2, 0, Message2.GetUpperBound(0) + 1);
					fs.Flush();
				}
			}
			catch(Exception ex)
			{
				this.Display("", "", "Could not write to log file. " + ex.Message + "\r\n", "", "");
			}
		}

		/// <summary>
		/// Checks whether the client code is one the settings lock. For a locked client, an account
		/// whose privilege is below ClientLockPrivLevel gets the configured command queued and the
		/// method returns true; higher privileges and unlocked clients return false.
		/// </summary>
		private bool ClientLockout(string AccountName, string ClientType)
		{
			bool boolLockout = false;
			if(
				(ClientType == "CHAT" && xbotSettings.LockCHAT) || 
				(ClientType == "D2XP" && xbotSettings.LockD2XP) ||
				(ClientType == "DSHR" && xbotSettings.LockDSHR) ||
				(ClientType == "D2DV" && xbotSettings.LockD2DV) ||
				(ClientType == "SEXP" && xbotSettings.LockSEXP) ||
				(ClientType == "STAR" && xbotSettings.LockSTAR) ||
				(ClientType == "SSHR" && xbotSettings.LockSSHR) ||
				(ClientType == "WAR3" && xbotSettings.LockWAR3) ||
				(ClientType == "DRTL" && xbotSettings.LockDRTL) ||
				(ClientType == "JSTR" && xbotSettings.LockJSTR) ||
				(ClientType == "W2BN" && xbotSettings.LockW2BN)
				
				)
			{
				Account acct = new Account(DbCommand, AccountName);
				if(acct.Priv < xbotSettings.ClientLockPrivLevel)
				{
					string strCmd = "/" + xbotSettings.ClientLockMethod + " " + AccountName + " " + xbotSettings.ClientLockMessage;
					AddToBuffer(strCmd);
					boolLockout = true;
				}
			}
			return boolLockout;
		}

		/// <summary>
		/// Shows the options dialog modally, then reloads the settings and reapplies everything
		/// that depends on them: timers and intervals, menu checks, the log file, the database
		/// connection and the trigger lists.
		/// </summary>
		private void mnuLoadOptionsForm_Click(object sender, System.EventArgs e)
		{
			OptionsForm oform = new OptionsForm(DbCommand, xbotSettings); 
			oform.ShowDialog(this);

			xbotSettings.Load();

			this.tmrCaptureIP.Enabled = xbotSettings.CaptureIP;

			try
			{
				tmrPageRepeater.Interval = xbotSettings.PageRepeatInterval;
			}
			catch
			{
				tmrPageRepeater.Interval = 5000;
			}
			
			try
			{
				tmrCaptureIP.Interval = xbotSettings.CaptureIPInterval;
			}
			catch
			{
				tmrCaptureIP.Interval = 60000;
			}

			string logpath = xbotSettings.LogPath;
			if(!xbotSettings.LogPath.EndsWith("\\"))
				logpath = logpath + "\\" + xbotSettings.LogFileName;
			else
				logpath += xbotSettings.LogFileName;

			mnuTimestamp.Checked = xbotSettings.IncludeTimestamp;

			mnuConnectOnStartup.Checked = xbotSettings.AutoConnectOnLaunch;

			try
			{
				tmrRegUnbanScan.Interval = xbotSettings.RegistrationUnbanScanInterval * 1000;
			}
			catch
			{
				tmrRegUnbanScan.Interval = 60000;
			}

			// Registration unban scanning needs operator status as well as the setting;
			// SetFlagInfo turns it on or off as the bot gains or loses ops.
			if(xbotSettings.BotHasOps && xbotSettings.RegistrationUnbanEnabled)
				this.tmrRegUnbanScan.Enabled = true;
			else
				this.tmrRegUnbanScan.Enabled = false;


			if(xbotSettings.StrikeCheckInterval == 0)
				tmrExpireChecker.Enabled = false;
			else
			{
				tmrExpireChecker.Interval = xbotSettings.StrikeCheckInterval;
				tmrExpireChecker.Enabled = true;
			}

			// The log is reopened only when the configured path changed; the new stream writes on
			// the end of a file that already exists.
			if(fs.Name != Path.GetFullPath(logpath))
			{
				fs.Close();
				fs = new FileStream(logpath, System.IO.FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
			}

			xbotSettings.MySQLDriver = "MySQL ODBC 3.51 Driver";

			try
			{
				ResetDbConnection();
			}
			catch(Exception ex)
			{
				Display("", "", "Problem loading xbot settings. " + ex.Message + "\r\n", "", "");
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
			}

			LoadTriggers();

			txtMessage.Focus();

			

		}

		/// <summary>
		/// When CheckForUnban returns true, the bot queues /rejoin. Any error turns the scan off
		/// until the options dialog or a gain of operator status turns it back on.
		/// </summary>
		private void tmrRegUnbanScan_Tick(object sender, System.EventArgs e)
		{
			try
			{
				if(XbotData.CheckForUnban(DbCommand))
					this.AddToBuffer("/rejoin");
			}
			catch(Exception ex)
			{
				Display("", "", ex.Message + "\r\n", "", "");
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
				Display("", "", "Scanning for new registration unbans disabled.\r\n", "", "");
				tmrRegUnbanScan.Enabled = false;
			}
		}

		/// <summary>
		/// Applies a flag value to the member list and the bot's state. Operator flags turn the
		/// entry green and, for the bot's own name, record ops and start the registration unban
		/// scan when it is enabled. Squelch-type flags color the entry orange, or queue a ban in
		/// spambot mode. Flag "0" or "0000" removes the operator color and, for the bot itself,
		/// clears ops and stops the scan.
		/// </summary>
		private void SetFlagInfo(string strAcct, string strFlag)
		{
			if(strFlag == "2" || strFlag == "0002")
			{
				if(strAcct == xbotSettings.LoggedInName)
				{
					xbotSettings.BotHasOps = true;
					if(xbotSettings.RegistrationUnbanEnabled)
						this.tmrRegUnbanScan.Enabled = true;
				}
				// GiveModStatusToExisting moves the entry to the top even when it is already
				// there.
				GiveModStatusToExisting(strAcct);
			}
			if(strFlag == "16" || strFlag == "34" || strFlag == "32" || strFlag == "0032")
			{
				if(spambot_protect)
					Ban(strAcct);
				else
					this.GiveSquelchStatus(strAcct);
			}
			if(strFlag == "0" || strFlag == "0000")
			{
				if(strAcct == xbotSettings.LoggedInName)
				{
					xbotSettings.BotHasOps = false;
					tmrRegUnbanScan.Enabled = false;
				}
				RemoveModStatus(strAcct);
			}
		}

		/// <summary>
		/// Flips the check and saves the setting at once; the constructor reads it on the next
		/// launch.
		/// </summary>
		private void mnuConnectOnStartup_Click(object sender, System.EventArgs e)
		{
			if(mnuConnectOnStartup.Checked)
				mnuConnectOnStartup.Checked = false;
			else
				mnuConnectOnStartup.Checked = true;

			xbotSettings.AutoConnectOnLaunch = mnuConnectOnStartup.Checked;
			xbotSettings.Save();
		}

		/// <summary>
		/// Simulates F1 so helpProvider1, which is set up for this form, opens the help file.
		/// </summary>
		private void menuItem8_Click(object sender, System.EventArgs e)
		{
			System.Windows.Forms.SendKeys.Send("{F1}");
		}

		/// <summary>
		/// Asks first because ClearLog deletes the file.
		/// </summary>
		private void mnuClearLog_Click(object sender, System.EventArgs e)
		{
			if(getconfirmation ("Are you sure you want to clear the log?", "Clear Log"))
			{
				try
				{
					ClearLog();
				}
				catch(Exception ex)
				{
					Display("", "", ex.Message + "\r\n", "", "");
					SendToLog(ex.Message);
					SendToLog(ex.StackTrace);
				}
			}
		}

		private void mnuOpenLog_Click(object sender, System.EventArgs e)
		{
			try
			{
				// Opens the log with its associated program; this path always inserts a backslash,
				// while GetBaseLogFileNameAndPath adds one only when missing.
				System.Diagnostics.Process.Start(xbotSettings.LogPath + "\\" + xbotSettings.LogFileName);
			}
			catch(Exception ex)
			{
				Display("", "", ex.Message + "\r\n", "", "");
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
			}
		}

		/// <summary>
		/// Runs a context-menu command on every selected member. Bot commands go through XbotCmd as
		/// the logged-in account, with confirmation for Strike and Ban, and server commands are
		/// queued, except Profile, which is sent directly. The message box is cleared only after
		/// all entries are handled, so its text serves as reason or whisper text for each one.
		/// </summary>
		private void ExecuteContextCommand(string Command)
		{
			int statusWindowCount = 0;
			try
			{
				foreach(XListViewItem lvitem in lvInChannel.SelectedItems)
				{
					string strAcct;
					string tempstr = "";

					strAcct = lvitem.Text;

					if(Command == "Kick" || 
						Command == "Strike" ||
						Command == "Ban" ||
						Command == "User Info"  ||
						Command == "Show Report"  ||
						Command == "Promote"  ||
						Command == "Demote"  ||
						Command == "Edit"  ||
						Command == "LastSeen"  ||
						Command == "ShowLinked"  
						)
					{
						string botCmd;
						string confirmMsg;
						switch(Command)
						{
							case "Kick":
								botCmd = xbotSettings.CommandPrefix + "kick " + strAcct + " " + txtMessage.Text;
								this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
								break;
							case "Strike":
								confirmMsg = "Click Yes to strike " + strAcct + ".";
								string statusheading = "Xbot Strike Confirmation";
								if(getconfirmation(confirmMsg, statusheading))
								{
									botCmd = xbotSettings.CommandPrefix + "strike " + strAcct + " " + txtMessage.Text;
									this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
								}
								break;
							case "Ban":
								confirmMsg = "Click Yes to ban " + strAcct + ".";
								string statusheading2 = "Xbot Ban Confirmation";
								if(getconfirmation(confirmMsg, statusheading2))
								{
									botCmd = xbotSettings.CommandPrefix + "ban " + strAcct + " " + txtMessage.Text;
									this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
								}
								break;
							case "Show Report":
								botCmd = xbotSettings.CommandPrefix + "showreport " + strAcct;
								this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
								break;
							case "User Info":
								botCmd = xbotSettings.CommandPrefix + "whois " + strAcct;
								this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
								break;
							case "Demote":
								botCmd = xbotSettings.CommandPrefix + "demote " + strAcct;
								this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
								break;
							case "Promote":
								botCmd = xbotSettings.CommandPrefix + "promote " + strAcct;
								this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
								break;
							case "ShowLinked":
								botCmd = xbotSettings.CommandPrefix + "showlinked " + strAcct;
								this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
								break;
							case "LastSeen":
								botCmd = xbotSettings.CommandPrefix + "lastseen " + strAcct;
								this.XbotCmd(xbotSettings.LoggedInName, botCmd, true);
								break;
							case "Edit":
								// Editing opens a form only for a single selection; with several
								// selected, statusWindowCount makes the warning appear once and
								// nothing opens.
								if(lvInChannel.SelectedItems.Count == 1)
								{
									ModifyAccount maform = new ModifyAccount(DbCommand, strAcct);
									maform.Show();
								}
								else
								{
									if(lvInChannel.SelectedItems.Count > 1)
									{
										if(statusWindowCount == 0)
											Display("You may only edit one user at a time. Canceled.");
										statusWindowCount++;
									}
								}
								break;
							default:
								break;
						}
						
					}
					
					if(strAcct != "")
					{
						switch(Command)
						{
							case "Whisper":
								tempstr = "/w " + strAcct + " " + txtMessage.Text;
								AddToBuffer(tempstr);
								break;
							case "Profile":
								tempstr = "/profile " + strAcct;
								SendToSocket(tempstr);
								break;
							case "Squelch":
								tempstr = "/squelch " + strAcct;
								AddToBuffer(tempstr);
								break;
							case "Unsquelch":
								tempstr = "/unsquelch " + strAcct;
								AddToBuffer(tempstr);
								break;
							case "Designate":
								tempstr = "/designate " + strAcct;
								AddToBuffer(tempstr);
								break;

							default:
								break;
						}
					}
				}

				txtMessage.Text = "";
			}
			catch(Exception ex)
			{
				Display("", "", ex.Message + "\r\n", "", "");
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
			}
		}

		/// <summary>
		/// Each context-menu handler passes a fixed command name to ExecuteContextCommand, and
		/// these names must match its string cases.
		/// </summary>
		private void mnuContextSquelch_Click(object sender, System.EventArgs e)
		{
			ExecuteContextCommand("Squelch");
		}

		private void mnuContextKick_Click(object sender, System.EventArgs e)
		{
			ExecuteContextCommand("Kick");
		}

		private void mnuContextStrike_Click(object sender, System.EventArgs e)
		{
			ExecuteContextCommand("Strike");
		}

		private void mnuContextBan_Click(object sender, System.EventArgs e)
		{
			ExecuteContextCommand("Ban");
		}

		private void mnuContextDemote_Click(object sender, System.EventArgs e)
		{
			ExecuteContextCommand("Demote");
		}

		private void mnuContextWhois_Click(object sender, System.EventArgs e)
		{
			ExecuteContextCommand("User Info");
		}

		private void mnuContextShowReport_Click(object sender, System.EventArgs e)
		{
			ExecuteContextCommand("Show Report");
		}

		private void mnuContextUnsquelch_Click(object sender, System.EventArgs e)
		{
			ExecuteContextCommand("Unsquelch");
		}

		private void mnuContextProfile_Click(object sender, System.EventArgs e)
		{
			ExecuteContextCommand("Profile");
		}

		private void mnuContextPromote_Click(object sender, System.EventArgs e)
		{
			ExecuteContextCommand("Promote");
		}

		private void mnuContextDesignate_Click(object sender, System.EventArgs e)
		{
			ExecuteContextCommand("Designate");
		}

		/// <summary>
		/// The debug and whisper forms are created once in the constructor; here they are only
		/// shown and brought forward.
		/// </summary>
		private void mnuDebugWindow_Click(object sender, System.EventArgs e)
		{
			debugform.Show();
			debugform.Activate();
		}

		private void mnuWhisperWindow_Click(object sender, System.EventArgs e)
		{
			whisperform.Show();
			whisperform.Activate();
		}

		private void mnuEditUser_Click(object sender, System.EventArgs e)
		{
			ExecuteContextCommand("Edit");
		}

		/// <summary>
		/// Hides the main form and the whisper window and shows the tray icon; double-clicking the
		/// icon restores only the main form.
		/// </summary>
		private void mnuToTray_Click(object sender, System.EventArgs e)
		{
			this.notifyIcon1.Visible = true;
			this.whisperform.Hide();
			this.Hide();
		}

		private void notifyIcon1_DoubleClick(object sender, System.EventArgs e)
		{
			this.Show();
			this.Activate();
			this.notifyIcon1.Visible = false;
		}

		/// <summary>
		/// Keeps at most ten recent messages, newest first, so an eleventh pushes out the oldest.
		/// The index is reset to -1, so the next Down shows the newest.
		/// </summary>
		private void AddMessageToSendRing(string message)
		{
			if(sendring.Count < 10)
			{
				sendring.Insert(0, message);
			}
			else
			{
				sendring.Insert(0, message);
				sendring.RemoveAt(sendring.Count - 1);
			}
			sendringidx = -1;
		}

		/// <summary>
		/// Down moves toward older messages and wraps to the newest after the oldest; Up moves
		/// toward newer ones and wraps to the oldest. With three stored and the index at -1, Down
		/// shows index 0 and Up shows index 2. Either key is then marked as handled.
		/// </summary>
		private void txtMessage_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
			if(e.KeyData == System.Windows.Forms.Keys.Down)
			{
				try
				{
					if(sendring.Count > 0)
					{
						if(sendringidx < (sendring.Count - 1))
						{
							sendringidx++;
							txtMessage.Text = sendring[sendringidx].ToString();
						}
						else
						{
							txtMessage.Text = sendring[0].ToString();
							sendringidx = 0;
						}
					}
					else
					{
						sendringidx++;
						txtMessage.Text = sendring[sendringidx].ToString();
					}
				}
				catch{}
				e.Handled = true;
			}
			else if(e.KeyData == Keys.Up)
			{
				try
				{
					if(sendring.Count > 0)
					{
						if(sendringidx > 0)
						{
							sendringidx--;
							txtMessage.Text = sendring[sendringidx].ToString();
						}
						else
						{
							sendringidx = sendring.Count - 1;
							txtMessage.Text = sendring[sendring.Count - 1].ToString();
						}
					}
					else
					{
						sendringidx = sendring.Count - 1;
						txtMessage.Text = sendring[sendring.Count - 1].ToString();
					}
				}
				catch{}
				e.Handled = true;
			}
		}

		/// <summary>
		/// Opens the base log for appending; if that throws, it tries again with OpenOrCreate and
		/// read-write access, and an exception from that second try reaches the caller.
		/// </summary>
		private void OpenBaseLogFile()
		{
			string BaseLogFileNameAndPath;
			BaseLogFileNameAndPath = this.GetBaseLogFileNameAndPath();
			
			try
			{
				fs = new FileStream(BaseLogFileNameAndPath, System.IO.FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
			}
			catch
			{
				fs = new FileStream(BaseLogFileNameAndPath, System.IO.FileMode.OpenOrCreate, FileAccess.ReadWrite, FileShare.ReadWrite);
			}

		}

		/// <summary>
		/// Joins LogPath and LogFileName with a backslash only when the path lacks one, so a path
		/// of logs or logs\ with a file named xbot.log both give logs\xbot.log.
		/// </summary>
		private string GetBaseLogFileNameAndPath()
		{
			string BaseLogFileNameAndPath;
			BaseLogFileNameAndPath = xbotSettings.LogPath;
			if(!xbotSettings.LogPath.EndsWith("\\"))
				BaseLogFileNameAndPath = BaseLogFileNameAndPath + "\\" + xbotSettings.LogFileName;
			else
				BaseLogFileNameAndPath += xbotSettings.LogFileName;
			return BaseLogFileNameAndPath;
		}

		/// <summary>
		/// With interval logging on, rotates the log once its file is more than 24 hours old by
		/// creation time. The current file is closed and renamed, a new one is created under the
		/// base name, and its creation time is set to now so the next check measures from this
		/// rotation.
		/// </summary>
		private void DailyLogFileChecker()
		{
			if(xbotSettings.IntervalLoggingEnabled) 
			{
				string BaseLogFileNameAndPath;
				BaseLogFileNameAndPath = this.GetBaseLogFileNameAndPath();
				FileInfo fi;

				if(DateTime.Compare(System.IO.File.GetCreationTime(BaseLogFileNameAndPath).AddHours(24), System.DateTime.Now) < 0)
				{
					this.fs.Close();
					// The new name drops the last four characters of the base name and adds year,
					// month, day, hour, minute and second without zero padding, then ".log".
					File.Move(BaseLogFileNameAndPath, BaseLogFileNameAndPath.Substring(0,BaseLogFileNameAndPath.Length-4) + System.DateTime.Now.Year.ToString() + System.DateTime.Now.Month.ToString() + System.DateTime.Now.Day.ToString() +  System.DateTime.Now.Hour.ToString() + System.DateTime.Now.Minute.ToString() + System.DateTime.Now.Second.ToString() + ".log");
					// CreateNew throws if a file with the base name still exists, and the
					// exception goes to the caller.
					this.fs = new FileStream(BaseLogFileNameAndPath, System.IO.FileMode.CreateNew, FileAccess.ReadWrite, FileShare.ReadWrite); //open file
					fi = new FileInfo(BaseLogFileNameAndPath);
					fi.CreationTime = System.DateTime.Now;
					fi.Refresh();
				}
			}
		}

		private void mnuContextShowLinked_Click(object sender, System.EventArgs e)
		{
			this.ExecuteContextCommand("ShowLinked");
		}

		private void mnuContextLastSeen_Click(object sender, System.EventArgs e)
		{
			this.ExecuteContextCommand("LastSeen");
		}

		/// <summary>
		/// Discards everything waiting to be sent; a line already written to the socket is
		/// unaffected.
		/// </summary>
		private void  mnuFlush_Click(object sender, System.EventArgs e)
		{
			arrSendBuffer.Clear();
		}

		/// <summary>
		/// Reloads the three trigger lists from the database when the bot is enabled, each in its
		/// own try so one failure does not stop the others. When the bot is disabled or a load
		/// fails, that list keeps its previous contents.
		/// </summary>
		private void LoadTriggers()
		{
			try
			{
				if(xbotSettings.BotEnabled)
					arrAutoResponses = XbotData.GetAutoResponses(DbCommand);
			}
			catch(Exception ex)
			{
				Display("", "", ex.Message + "\r\n", "", "");
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
			}

			try
			{
				if(xbotSettings.BotEnabled)
					arrPermittedTags = XbotData.GetPermittedTags(DbCommand);
			}
			catch(Exception ex)
			{
				Display(ex.Message);
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
			}

			try
			{
				if(xbotSettings.BotEnabled)
					arrRestrictedTags = XbotData.GetRestrictedTags(DbCommand);
			}
			catch(Exception ex)
			{
				Display(ex.Message);
				SendToLog(ex.Message);
				SendToLog(ex.StackTrace);
			}
		}
	}
}
