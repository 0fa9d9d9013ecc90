/*
 * Options dialog that shows the bot's settings on a set of tabs and lets the user edit them. The
 * main constructor keeps the supplied database command, builds the controls, then copies each
 * value of the passed config into its control. Most reads sit in their own try, so a throwing
 * getter only swaps in a hard-coded default for that one field. After the settings, the
 * constructor calls the fill_* and update_listview helpers to load the list views. Everything runs
 * inside one outer try, so any exception that escapes the inner tries shows a message box and
 * leaves the remaining controls as InitializeComponent built them.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;
using System.Management;
using JRO;

namespace xbot
{
  /// <summary>
  /// Summary description for options.
  /// </summary>
  public partial class OptionsForm : System.Windows.Forms.Form
  {
    /// <summary>
    /// Holds fifteen tab pages with multiline headers; the constructor restores the last-used tab
    /// through SelectedIndex, and a SelectedIndexChanged handler is attached.
    /// </summary>
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabConnectionSettings;
    private System.Windows.Forms.TabPage tabLogging;
    /// <summary>
    /// Click is wired to btnSave_Click; the constructor only loads values and never writes them
    /// back.
    /// </summary>
    private System.Windows.Forms.Button btnSave;
    /// <summary>
    /// Set as the form's CancelButton, so pressing Escape acts like clicking it.
    /// </summary>
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.TextBox txtAcctName;
    /// <summary>
    /// Masked with '*' in InitializeComponent; filled from AccountPassword, or a placeholder when
    /// that read throws.
    /// </summary>
    private System.Windows.Forms.TextBox txtAcctPwd;
    private System.Windows.Forms.TextBox txtConnectIP;
    private System.Windows.Forms.Label label8;
    /// <summary>
    /// Holds the port as text via Convert.ToString and falls back to "6112" when the read throws.
    /// </summary>
    private System.Windows.Forms.TextBox txtConnectPort;
    private System.Windows.Forms.TextBox txtHomeChannel;
    private System.Windows.Forms.TextBox txtLogFileName;
    private System.Windows.Forms.TextBox txtLogPath;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label12;
    /// <summary>
    /// Shows minutes; the constructor divides the stored CaptureIPInterval by 60000, so 300000
    /// appears as 5.
    /// </summary>
    private System.Windows.Forms.TextBox txtCaptureInterval;

    // local variables.  DB statements use the database type specified.
    private IDbCommand m_cmd;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.Label label15;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.GroupBox groupBox1;
    /// <summary>
    /// Filled from PageWaveFile; the Browse button next to it has its own click handler.
    /// </summary>
    private System.Windows.Forms.TextBox txtPageWaveFileLocation;
    /// <summary>
    /// Paired with rdoPageRepeat; the constructor always sets both radios so exactly one is
    /// checked.
    /// </summary>
    private System.Windows.Forms.RadioButton rdoPagePlayOnce;
    private System.Windows.Forms.RadioButton rdoPageRepeat;
    /// <summary>
    /// Shows seconds; the stored PageRepeatInterval is divided by 1000, so 10000 appears as 10.
    /// </summary>
    private System.Windows.Forms.TextBox txtPageInterval;
    private System.Windows.Forms.Button btnPageBrowse;
    /// <summary>
    /// CheckedChanged is wired, so loading CaptureIP in the constructor raises that handler when
    /// the value changes.
    /// </summary>
    private System.Windows.Forms.CheckBox chkCaptureIP;

    private System.Windows.Forms.GroupBox groupBox2;
    /// <summary>
    /// This tooltip and the other three are created with the components container, which Dispose
    /// releases.
    /// </summary>
    private System.Windows.Forms.ToolTip bnetid;
    private System.Windows.Forms.ToolTip bnetpassword;
    private System.Windows.Forms.TabPage tabPager;
    private System.Windows.Forms.TabPage tabGeneral;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.ToolTip CommandPrefix;
    /// <summary>
    /// MaxLength 1 limits the prefix to a single character; defaults to "@" when the config read
    /// throws.
    /// </summary>
    private System.Windows.Forms.TextBox txtCommandPrefix;
    private System.Windows.Forms.TabPage tabUsers;
    /// <summary>
    /// Users list with Account, Priv, Status and Status date columns; update_listview fills it, and
    /// only for an OleDB connection.
    /// </summary>
    private System.Windows.Forms.ListView listView1;
    private System.Windows.Forms.ColumnHeader Account;
    private System.Windows.Forms.ColumnHeader Priv;
    private System.Windows.Forms.ColumnHeader Status;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.Label label19;
    /// <summary>
    /// Filter labels start as "%", and the constructor sets all three back to "%" before the lists
    /// load.
    /// </summary>
    private System.Windows.Forms.Label lblAcctFilter;
    private System.Windows.Forms.Label lblPrivFilter;
    private System.Windows.Forms.Label lblStatusFilter;
    private System.Windows.Forms.Button btnReloadUsers;
    private System.Windows.Forms.Button btnFilterUsers;
    private System.Windows.Forms.Button btnAddUsers;
    private System.Windows.Forms.Button btnDeleteUser;
    private System.Windows.Forms.Button btnModifyUser;
    private System.Windows.Forms.Label label20;
    /// <summary>
    /// Starts at "0" from the designer.
    /// </summary>
    private System.Windows.Forms.Label lblRecords;
    private System.Windows.Forms.TabPage tabModeration;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.GroupBox groupBox5;
    /// <summary>
    /// Proxy moderator list with account, prefix, kick, strike and ban columns; filled from
    /// tblProxyMods sorted by account name.
    /// </summary>
    private System.Windows.Forms.ListView lvProxy;
    private System.Windows.Forms.Button btnProxyDelete;
    private System.Windows.Forms.Button btnProxyAdd;
    private System.Windows.Forms.ColumnHeader CmdPrefix;
    private System.Windows.Forms.ColumnHeader Kick;
    private System.Windows.Forms.ColumnHeader Strike;
    private System.Windows.Forms.ColumnHeader Ban;
    private System.Windows.Forms.ToolTip GeneralTip;
    private System.Windows.Forms.Button btnProxyModify;
    private System.Windows.Forms.TabPage tab8Ball;
    private System.Windows.Forms.TabPage tabPage3;
    private System.Windows.Forms.GroupBox groupBox6;
    private System.Windows.Forms.ColumnHeader columnHeader2;
    private System.Windows.Forms.ColumnHeader columnHeader8;
    private System.Windows.Forms.ColumnHeader columnHeader9;
    private System.Windows.Forms.ColumnHeader columnHeader10;
    private System.Windows.Forms.ColumnHeader columnHeader11;
    private System.Windows.Forms.TextBox txtSaying;
    private System.Windows.Forms.Label label13;
    private System.Windows.Forms.Button btnAddNewSaying;
    private System.Windows.Forms.Button btnDeleteSaying;
    /// <summary>
    /// Filled by fill_8ball_list; new sayings come from txtSaying, which allows at most 100
    /// characters.
    /// </summary>
    private System.Windows.Forms.ListView lv8Ball;
    private System.Windows.Forms.TabPage tabCommandConfig;
    private System.Windows.Forms.TabPage tabPriv;
    private System.Windows.Forms.ColumnHeader columnHeader3;
    private System.Windows.Forms.ColumnHeader columnHeader12;
    /// <summary>
    /// Command list with six columns; a ColumnClick handler is attached to the headers.
    /// </summary>
    private System.Windows.Forms.ListView lvCmd;
    private System.Windows.Forms.Button btnModifyCmd;
    private System.Windows.Forms.Button btnAddCommand;
    private System.Windows.Forms.Button btnDeleteCommand;
    private System.Windows.Forms.ColumnHeader StatusDate;

    /// <summary>
    /// Single-select list of ranks; ItemActivate (double-click) is wired so a rank can be loaded
    /// for editing.
    /// </summary>
    private System.Windows.Forms.ListView lvPrivs;
    private System.Windows.Forms.ColumnHeader columnHeader13;
    private System.Windows.Forms.ColumnHeader columnHeader14;
    private System.Windows.Forms.TextBox txtPrivLevelEdit;
    /// <summary>
    /// MaxLength 30 caps the rank description.
    /// </summary>
    private System.Windows.Forms.TextBox txtPrivDescEdit;
    private System.Windows.Forms.Button btnModPriv;
    private System.Windows.Forms.Button btnDeletePriv;
    private System.Windows.Forms.Button btnAddPriv;
    private System.Windows.Forms.Label label21;
    private System.Windows.Forms.Label label22;
    private System.Windows.Forms.Label label23;
    private System.Windows.Forms.Label label24;
    private System.Windows.Forms.Label label25;
    private System.Windows.Forms.CheckBox chkUserNoConfirm;
    private System.Windows.Forms.TabPage tabStrikes;
    /// <summary>
    /// Single-select strike list with an ItemActivate handler; filled by fill_strikes_list.
    /// </summary>
    private System.Windows.Forms.ListView lvStrikes;
    private System.Windows.Forms.ColumnHeader columnHeader15;
    private System.Windows.Forms.ColumnHeader columnHeader16;
    private System.Windows.Forms.Label label26;
    private System.Windows.Forms.GroupBox groupBox7;
    /// <summary>
    /// TextChanged is wired, and rdoMinutes starts checked, so a typed length is read in minutes
    /// unless another unit radio is chosen.
    /// </summary>
    private System.Windows.Forms.TextBox txtStrikeLength;
    private System.Windows.Forms.RadioButton rdoDays;
    private System.Windows.Forms.RadioButton rdoHours;
    private System.Windows.Forms.RadioButton rdoMinutes;
    private System.Windows.Forms.ColumnHeader columnHeader17;
    private System.Windows.Forms.ColumnHeader columnHeader18;
    private System.Windows.Forms.Button btnModifyStrike;
    private System.Windows.Forms.Button btnDeleteStrike;
    private System.Windows.Forms.Button btnAddStrike;
    /// <summary>
    /// The three labels in the Equals group start at "0".
    /// </summary>
    private System.Windows.Forms.Label lblDays;
    private System.Windows.Forms.GroupBox groupBox8;
    private System.Windows.Forms.Label lblHours;
    private System.Windows.Forms.Label label27;
    private System.Windows.Forms.Label label28;
    private System.Windows.Forms.Label label29;
    private System.Windows.Forms.Label lblMinutes;
    private System.Windows.Forms.Label label30;
    private System.Windows.Forms.Label label31;
    private System.Windows.Forms.Label label32;
    /// <summary>
    /// Shows minutes; the stored StrikeCheckInterval is divided by 60000, and the fallback is "0".
    /// </summary>
    private System.Windows.Forms.TextBox txtStrikeCheckInterval;
    private System.Windows.Forms.CheckBox chkTimestamp;
    private System.Windows.Forms.CheckBox chkLoggingEnabled;
    private System.Windows.Forms.CheckBox chkPageStartupEnabled;
    private System.Windows.Forms.CheckBox chkProxy;
    private System.Windows.Forms.Button btnSetFont;
    private System.Windows.Forms.TextBox txtFontName;
    private System.Windows.Forms.TextBox txtFontSize;
    private System.Windows.Forms.TabPage tabDBInfo;
    private System.Windows.Forms.GroupBox groupBox9;
    /// <summary>
    /// One of three database-type radios, chosen in the constructor from the DatabaseType string.
    /// </summary>
    private System.Windows.Forms.RadioButton rdoLocalDb;
    private System.Windows.Forms.RadioButton rdoMySqlDb;
    private System.Windows.Forms.Label label35;
    private System.Windows.Forms.Label label36;
    private System.Windows.Forms.Label label37;
    private System.Windows.Forms.Label label38;
    private System.Windows.Forms.TextBox txtMySQLDb;
    private System.Windows.Forms.TextBox txtMySQLUser;
    private System.Windows.Forms.TextBox txtMySQLPassword;
    private System.Windows.Forms.TextBox txtMySQLIp;
    /// <summary>
    /// Group holding the server, database, user and password boxes used for both MySQL and SQL
    /// Server.
    /// </summary>
    private System.Windows.Forms.GroupBox dfdf;
    private System.Windows.Forms.RadioButton rdoSqlServerDb;
    private System.Windows.Forms.CheckBox chkDebug;
    /// <summary>
    /// Container that owns the tooltips created in InitializeComponent; Dispose releases it.
    /// </summary>
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckBox chkGreetings;
    private System.Windows.Forms.Label label33;
    /// <summary>
    /// Multiline greeting box capped at 100 characters, with a KeyPress handler attached.
    /// </summary>
    private System.Windows.Forms.TextBox txtGreeting;
    private System.Windows.Forms.TabPage tabLockout;
    private System.Windows.Forms.GroupBox groupBox10;
    private System.Windows.Forms.Label label34;
    private System.Windows.Forms.Label label39;
    private System.Windows.Forms.GroupBox groupBox11;
    private System.Windows.Forms.GroupBox groupBox12;
    private System.Windows.Forms.Label label41;
    /// <summary>
    /// DropDownList style, so only entries from its bound list of rank descriptions can be
    /// selected.
    /// </summary>
    private System.Windows.Forms.ComboBox cboLockoutPriv;
    private System.Windows.Forms.RadioButton rdoLockoutBan;
    private System.Windows.Forms.RadioButton rdoLockoutKick;
    private System.Windows.Forms.TextBox txtLockoutMessage;
    private System.Windows.Forms.CheckBox chkLockoutEnabled;
    /// <summary>
    /// Auto-response list with keyword, whisper, message, command and enabled columns.
    /// </summary>
    private System.Windows.Forms.ListView lvAutoResponse;
    private System.Windows.Forms.ColumnHeader keyword;
    private System.Windows.Forms.Button btnAutoRespModify;
    private System.Windows.Forms.Button btnAutoRespDelete;
    private System.Windows.Forms.Button btnAutoRespAdd;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.RadioButton rdoChat;
    private System.Windows.Forms.RadioButton rdoMod;
    /// <summary>
    /// Disabled by the constructor in chat mode, together with five other bot-only checkboxes.
    /// </summary>
    private System.Windows.Forms.CheckBox chkModerate;
    private System.Windows.Forms.TabPage tabClientAccess;
    private System.Windows.Forms.Label label44;
    private System.Windows.Forms.GroupBox groupBox13;
    private System.Windows.Forms.GroupBox groupBox14;
    private System.Windows.Forms.GroupBox groupBox15;
    private System.Windows.Forms.GroupBox groupBox16;
    private System.Windows.Forms.Label label45;
    /// <summary>
    /// First of eleven client checkboxes; each is loaded from its own Lock* config flag and falls
    /// back to unchecked.
    /// </summary>
    private System.Windows.Forms.CheckBox chkLockCHAT;
    private System.Windows.Forms.CheckBox chkLockSTAR;
    private System.Windows.Forms.CheckBox chkLockJSTR;
    private System.Windows.Forms.CheckBox chkLockSSHR;
    private System.Windows.Forms.CheckBox chkLockDRTL;
    private System.Windows.Forms.CheckBox chkLockDSHR;
    private System.Windows.Forms.CheckBox chkLockW2BN;
    private System.Windows.Forms.CheckBox chkLockWAR3;
    private System.Windows.Forms.CheckBox chkLockSEXP;
    private System.Windows.Forms.CheckBox chkLockD2DV;
    private System.Windows.Forms.CheckBox chkLockD2XP;
    private System.Windows.Forms.RadioButton rdoLockKick;
    private System.Windows.Forms.RadioButton rdoLockBan;
    private System.Windows.Forms.TextBox txtLockMessage;
    /// <summary>
    /// DropDownList style as well, bound to the same rank descriptions as cboLockoutPriv.
    /// </summary>
    private System.Windows.Forms.ComboBox cboLockRank;
    private System.Windows.Forms.CheckBox chkGreetingWhisper;
    private System.Windows.Forms.CheckBox chkUnbanScanEnable;
    private System.Windows.Forms.Label label46;
    /// <summary>
    /// Enabled only while chkUnbanScanEnable is checked, a state the constructor sets once both
    /// have loaded.
    /// </summary>
    private System.Windows.Forms.TextBox txtUnbanScanInterval;
    private System.Windows.Forms.Label label47;
    private System.Windows.Forms.CheckBox chkShowJoinMessages;
    private System.Windows.Forms.Label label48;
    private System.Windows.Forms.CheckBox chkLimitChatDisplay;
    private System.Windows.Forms.CheckBox chkAutoClearAcctHistoryCheckBox;
    /// <summary>
    /// Enabled only while chkLimitChatDisplay is checked.
    /// </summary>
    private System.Windows.Forms.TextBox txtChatDisplayLines;
    private System.Windows.Forms.CheckBox chkAutoConnectOnLaunch;
    private System.Windows.Forms.Label label49;
    private System.Windows.Forms.CheckBox chkAutoPopUpWhisper;
    private System.Windows.Forms.CheckBox chkBotMailOnJoin;
    private System.Windows.Forms.CheckBox chkIntervalLoggingEnabled;
    private System.Windows.Forms.Label label50;
    /// <summary>
    /// Masked with '*'; its text comes from PasswordOverride.ToString().
    /// </summary>
    private System.Windows.Forms.TextBox txtPasswordOverride;
    private System.Windows.Forms.TabPage tabTagBan;
    private System.Windows.Forms.ColumnHeader columnHeader4;
    private System.Windows.Forms.ColumnHeader columnHeader5;
    private System.Windows.Forms.GroupBox groupBox17;
    /// <summary>
    /// Single-select list of permitted tags with a SelectedIndexChanged handler; lvRestrictTags
    /// beside it holds the restricted tags.
    /// </summary>
    private System.Windows.Forms.ListView lvPermitTags;
    private System.Windows.Forms.ListView lvRestrictTags;
    private System.Windows.Forms.RadioButton rdoPermitTags;
    private System.Windows.Forms.RadioButton rdoRestrictTags;
    private System.Windows.Forms.Button btnTagPermitModify;
    private System.Windows.Forms.Button btnTagPermitDelete;
    private System.Windows.Forms.Button btnTagPermitAdd;
    private System.Windows.Forms.Button btnTagRestrictModify;
    private System.Windows.Forms.Button btnTagRestrictDelete;
    private System.Windows.Forms.Button btnTagRestrictAdd;
    private System.Windows.Forms.CheckBox chkTagBan;
    private System.Windows.Forms.TextBox txtTagBanMessage;
    private System.Windows.Forms.GroupBox groupBox18;
    private System.Windows.Forms.Label label51;
    /// <summary>
    /// Items are BAN and KICK, but the style is not DropDownList, so any TagBanAction text from the
    /// config is shown as it is.
    /// </summary>
    private System.Windows.Forms.ComboBox cboTagBanAction;
    private System.Windows.Forms.Label label52;
    private ColumnHeader whisper;
    private ColumnHeader message;
    private ColumnHeader command;
    private ColumnHeader enabled;
    private Label label40;
    /// <summary>
    /// Click is wired to btnCompact_Click.
    /// </summary>
    private Button btnCompact;

    /// <summary>
    /// Builds the controls only; no config is loaded, no list is filled and m_cmd stays null.
    /// </summary>
    public OptionsForm()
    {
      // Control fields stay null until this runs.
      InitializeComponent();
    }

    /// <summary>
    /// Loads the dialog from myConfig and the database behind DBCommand; most settings are read one
    /// at a time, so a throwing getter costs only that setting.
    /// </summary>
    public OptionsForm(IDbCommand DBCommand ,XbotConfig myConfig)
    {
      // Catches anything the inner tries miss, such as the unguarded lockout or tag-ban reads or a
      // failing list fill, and stops loading at that point.
      try
      {        
        // Stored first because the rank lookups below pass m_cmd.
        m_cmd = DBCommand;      
        
        // Must run before any control is touched, because the fields it assigns are null until
        // then.
        InitializeComponent();         

        // attempt to load connection settings and user interface settings from array.
        // if we are unable to do this, we still support the form by loading default values manually.

        // Load the account Name...
        try { txtAcctName.Text = myConfig.AccountName; }
        catch { txtAcctName.Text = "MyBnetAccountName"; }

        // figure out how to load the account password...
        try { txtAcctPwd.Text = myConfig.AccountPassword; }
        catch { txtAcctPwd.Text = "MyBnetPassword"; }

        // figure out how to load the bnet connection IP...
        try { txtConnectIP.Text = myConfig.ConnectionIP; }
        catch { txtConnectIP.Text = "127.0.0.1"; }

        // figure out how to load the bnet connection port...
        try { txtConnectPort.Text = Convert.ToString(myConfig.ConnectionPort); }
        catch { txtConnectPort.Text = "6112"; }

        // figure out how to load the bnet home channel...
        try { txtHomeChannel.Text = myConfig.HomeChannel; }
        catch { txtHomeChannel.Text = "my home channel"; }

        // figure out how to load the bnet log file name...
        try { txtLogFileName.Text = myConfig.LogFileName; }
        catch { txtLogFileName.Text = "xbotchat.log"; }

        // figure out how to load the bnet Capture?...
        try { chkCaptureIP.Checked = myConfig.CaptureIP; }
        catch { chkCaptureIP.Checked = false; }
        
        // figure out how to load the bnet log path...
        try { txtLogPath.Text = myConfig.LogPath; }
        catch { txtLogPath.Text = "c:\\"; }
        
        // i.f.. capture interval in minutes...
        try { txtCaptureInterval.Text = Convert.ToString(myConfig.CaptureIPInterval/60000);  }
        catch { txtCaptureInterval.Text = "5"; }

        // i.f.. is logging enabled?
        try { chkLoggingEnabled.Checked = myConfig.LoggingEnabled;  }
        catch { chkLoggingEnabled.Checked = true; }

        // i.f.. page wave file location...
        try { txtPageWaveFileLocation.Text = myConfig.PageWaveFile; }
        catch { txtPageWaveFileLocation.Text = "c:\\mypagesound.wav"; }
        
        // i.f.. play once or repeat?
        try
        {
          // Sets both radios explicitly in each branch so the pair never ends up with both or
          // neither checked.
          if (myConfig.PageRepeat)
          {
            rdoPagePlayOnce.Checked = false;
            rdoPageRepeat.Checked = true;
          }
          else
          {
            rdoPagePlayOnce.Checked = true;
            rdoPageRepeat.Checked = false;
          }
        }
        catch
        {
          // When the read throws, "play once" is the default.
          rdoPagePlayOnce.Checked = true;
          rdoPageRepeat.Checked = false;
        }

        // i.f.. what is the repeat interval?
        try { txtPageInterval.Text = Convert.ToString(myConfig.PageRepeatInterval/1000); }
        catch { txtPageInterval.Text = "10"; }

        // i.f.. is the pager enabled at startup?
        try { chkPageStartupEnabled.Checked = myConfig.PageStartEnabled;  }
        catch { chkPageStartupEnabled.Checked = false; }

        // i.f.. what is the command prefix for bot commands?
        try { txtCommandPrefix.Text = myConfig.CommandPrefix;  }
        catch { txtCommandPrefix.Text = "@"; }

        // i.f.. are we in bot mode or chat mode?
        try
        {
          // In bot mode the designer's enabled state is kept; in chat mode the six bot-only
          // checkboxes are disabled. Their checked values are still loaded further down.
          if (myConfig.BotEnabled)
            rdoMod.Checked = true;
          else
            {
            // Checking a radio raises its CheckedChanged event, so the rdoChat/rdoMod handlers run
            // during construction.
            rdoChat.Checked = true;
            chkModerate.Enabled = false;
            chkGreetings.Enabled = false;
            chkProxy.Enabled = false;
            chkLockoutEnabled.Enabled = false;
            chkBotMailOnJoin.Enabled = false;
            chkTagBan.Enabled = false;} 
        }
        catch
        { rdoChat.Checked = true; }

        // i.f.. should we moderate the channel?
        try { chkModerate.Checked = myConfig.Moderate;  }
        catch { chkModerate.Checked = false; }

        // i.f.. should we use the proxy to moderate the channel?
        try { if (myConfig.ModerateByProxy) chkProxy.Checked = true;  }
        catch { chkProxy.Checked = false; }

        // i.f.. should we use timestamps?
        try { if (myConfig.IncludeTimestamp) chkTimestamp.Checked = true;  }
        catch { chkTimestamp.Checked = false; }           

        // i.f.. what is the refresh interval for the strike list in minutes?
        try { txtStrikeCheckInterval.Text = Convert.ToString(myConfig.StrikeCheckInterval / 60000);  }
        catch { txtStrikeCheckInterval.Text = "0"; }

        // i.f.. what is the name of the font we are using?
        try { txtFontName.Text = Convert.ToString(myConfig.FontName);  }
        catch { txtFontName.Text = "Arial"; }

        // i.f.. what is the size of the font we are using?
        try { txtFontSize.Text = Convert.ToString(myConfig.FontSize); }
        catch { txtFontSize.Text = "10"; }

        // If the stored value is null, ToString throws and the catch fills in the placeholder; the
        // same holds for the next three reads.
        try { txtMySQLIp.Text = myConfig.MySQLIp.ToString();}
        catch { txtMySQLIp.Text = "127.0.0.1"; }

        try { txtMySQLDb.Text = myConfig.MySQLDb.ToString(); }
        catch { txtMySQLDb.Text = "DefaultDbName"; }

        try { txtMySQLUser.Text = myConfig.MySQLUser.ToString(); }
        catch { txtMySQLUser.Text = "YourUserID"; }

        try { txtMySQLPassword.Text = myConfig.MySQLPassword.ToString(); }
        catch { txtMySQLPassword.Text = "YourPassword"; }

        // Defaults to hiding join messages when the read fails.
        try { chkShowJoinMessages.Checked = myConfig.ShowJoinMessages; }
        catch { chkShowJoinMessages.Checked = false; }

        // Case-sensitive match on the stored type; any other string, null included, falls to
        // default and selects the local database. For example, "mysql" in lower case selects
        // Local.
        try { switch (myConfig.DatabaseType)
            {
              case "Local":
                rdoLocalDb.Checked = true;
                break;
              case "MySQL":
                rdoMySqlDb.Checked = true;
                break;
              case "SqlServer":
                rdoSqlServerDb.Checked = true;
                break;
              default:
                rdoLocalDb.Checked = true;
                break;
            } 
          }
        catch { rdoLocalDb.Checked = true; }

        // Only sets the box to checked; a false value leaves the designer's unchecked state.
        try
        {
          // i.f.. are we running in Debug mode?
          if (myConfig.Debug) chkDebug.Checked = true;
        }
        catch { chkProxy.Checked = false; }

        // Like the debug flag, this only checks the box when greetings are on.
        try
        {
          // i.f.. do we greet users now?
          if (myConfig.GreetingsEnabled) chkGreetings.Checked = true;          
        }
        catch { chkGreetings.Checked = false; }

        // lockout settings...
        try
        {
          // The list is bound before Text is set, so the Text assignment can pick the matching
          // entry from the bound list; a failure in either call leaves the combo as it is.
          cboLockoutPriv.DataSource = XbotData.GetAllPrivDesc(m_cmd);
          // LockoutRank is turned into its description through GetPrivDesc, because the combo
          // shows descriptions rather than levels.
          cboLockoutPriv.Text = XbotData.GetPrivDesc(m_cmd, myConfig.LockoutRank);      
        }
        catch { }

        // Compares exactly to "KICK"; any other value, including lower case or null, selects Ban.
        if (myConfig.LockoutMethod == "KICK")
          rdoLockoutKick.Checked = true;
        else
          rdoLockoutBan.Checked = true;

        // Not wrapped in its own try, so a throw here jumps to the outer catch and skips every
        // later setting and list fill.
        txtLockoutMessage.Text = myConfig.LockoutMessage;
        chkLockoutEnabled.Checked = myConfig.LockoutEnabled;

        // Get the auto pop-up mode for whispers.
        try { chkAutoPopUpWhisper.Checked = myConfig.AutoPopUpWhisper; }
        catch { chkAutoPopUpWhisper.Checked = false; }

        // client access lockouts...
        // check for chat client lockout
        try { chkLockCHAT.Checked = myConfig.LockCHAT; }
        catch { chkLockCHAT.Checked = false; }

        // check for D2XP client lockout
        try { chkLockD2XP.Checked = myConfig.LockD2XP; }
        catch { chkLockD2XP.Checked = false; }

        // check for DSHR client lockout
        try { chkLockDSHR.Checked = myConfig.LockDSHR; }
        catch { chkLockDSHR.Checked = false; }

        // check for D2DV client lockout
        try { chkLockD2DV.Checked = myConfig.LockD2DV; }
        catch { chkLockD2DV.Checked = false; }

        // check for starcraft exp client lockout
        try { chkLockSEXP.Checked = myConfig.LockSEXP; }
        catch { chkLockSEXP.Checked = false; }

        // check for starcraft client lockout
        try { chkLockSTAR.Checked = myConfig.LockSTAR; }
        catch { chkLockSTAR.Checked = false; }

        // check for starcraft shr client lockout
        try { chkLockSSHR.Checked = myConfig.LockSSHR; }
        catch { chkLockSSHR.Checked = false; }

        // check for warcraft III client lockout
        try { chkLockWAR3.Checked = myConfig.LockWAR3; }
        catch { chkLockWAR3.Checked = false; }

        // check for DRTL client lockout
        try { chkLockDRTL.Checked = myConfig.LockDRTL; }
        catch { chkLockDRTL.Checked = false; }

        // check for jstr client lockout
        try { chkLockJSTR.Checked = myConfig.LockJSTR; }
        catch { chkLockJSTR.Checked = false; }

        // check for warcraft 2 client lockout
        try { chkLockW2BN.Checked = myConfig.LockW2BN; }
        catch { chkLockW2BN.Checked = false; }

        // Same bind-then-select pattern as the lockout rank, using ClientLockPrivLevel.
        try
        {
          // fill up the lock rank info...
          cboLockRank.DataSource = XbotData.GetAllPrivDesc(m_cmd);
          // An empty catch means a failed lookup leaves the combo with whatever selection it
          // already has.
          cboLockRank.Text = XbotData.GetPrivDesc(m_cmd, myConfig.ClientLockPrivLevel);      
        }
        catch { }

        // fill up the lock message info...
        try { txtLockMessage.Text = myConfig.ClientLockMessage; }
        catch { txtLockMessage.Text = "Unauthorized clients not permitted."; }

        // fill up the ban/kick message info
        if (myConfig.ClientLockMethod == "KICK")
          rdoLockKick.Checked = true;
        else
          rdoLockBan.Checked = true;

        // should we automatically unban users from the IP -based clan check?
        try
        {
          // Defaults to unchecked when the read throws.
          chkUnbanScanEnable.Checked = myConfig.RegistrationUnbanEnabled;
        }
        catch
        {chkUnbanScanEnable.Checked = false;}

        // the unban users scan interval
        try
        {
          // The stored value is divided by 60 for display, so 300 appears as 5 in the minutes box.
          txtUnbanScanInterval.Text = (myConfig.RegistrationUnbanScanInterval / 60).ToString();
        }
        catch
        {txtUnbanScanInterval.Text = "1";}

        // Auto Connect on Launch
        try
        {
          // Defaults to not connecting at launch.
          chkAutoConnectOnLaunch.Checked= myConfig.AutoConnectOnLaunch;
        }
        catch
        {chkAutoConnectOnLaunch.Checked = false;}

        // Auto clear account history feature
        try
        {
          // Defaults to unchecked.
          chkAutoClearAcctHistoryCheckBox.Checked = myConfig.AutoClearAcctHistoryCheckBox;
        }
        catch
        {
          chkAutoClearAcctHistoryCheckBox.Checked = false;
        }
        
        // Limit Chat Display
        try
        {
          // Unlike most flags here, the fallback is checked.
          chkLimitChatDisplay.Checked = myConfig.LimitChatDisplay;
        }
        catch
        {
          chkLimitChatDisplay.Checked = true;
        }

        // Chat Display Lines
        try
        {
          // The fallback line count is "1000".
          txtChatDisplayLines.Text = myConfig.ChatDisplayLines.ToString();
        }
        catch
        {
          txtChatDisplayLines.Text = "1000";
        }
        // Runs after both reads so the box follows the final checkbox state, including a fallback.
        txtChatDisplayLines.Enabled = chkLimitChatDisplay.Checked;

        // Unguarded; a throw here goes to the outer catch.
        chkBotMailOnJoin.Checked = myConfig.CheckBotMailOnJoin;

        // Chat Logging Interval
        chkIntervalLoggingEnabled.Checked = myConfig.IntervalLoggingEnabled;

        // Turn off Unban Scan Interval if checkbox is unchecked
        txtUnbanScanInterval.Enabled = chkUnbanScanEnable.Checked;

        // fill up the list views...
        // for account history listview
        lblAcctFilter.Text = "%";
        // Puts the priv and status filter labels back to "%", matching the account filter above.
        lblPrivFilter.Text = "%";
        // These labels are only shown; the constructor itself does not query with them.
        lblStatusFilter.Text = "%";             

        // make sure interval logging can only be enabled if we are logging...
        chkIntervalLoggingEnabled.Enabled = chkLoggingEnabled.Checked;

        // Password Override
        txtPasswordOverride.Text = myConfig.PasswordOverride.ToString();

        // TagBan Tab
        chkTagBan.Checked = myConfig.TagBanEnabled;
        // true selects restricted-tag mode, false selects permitted-tag mode; one of the two
        // radios is always checked.
        if (myConfig.TagBanRestrictMode)
          rdoRestrictTags.Checked = true;
        else
          rdoPermitTags.Checked = true;
        // Plain Text assignment, so a value outside BAN/KICK still appears in the box.
        cboTagBanAction.Text = myConfig.TagBanAction;
        // Unguarded like the other tag-ban reads.
        txtTagBanMessage.Text = myConfig.TagBanMessage;

        // The user list loads only for an OleDB connection; for other connection types listView1
        // stays empty here.
        if (DbInterfaces.DbSelector.ConnectionType == DbInterfaces.DbSelector.ConnectionTypeEnum.OleDB)
          update_listview();

        // fill in the mod table control...
        fill_proxy_list("select * from tblProxyMods order by accountname;");

        // fill in the 8 ball saying table control...
        fill_8ball_list();

        // fill in the custom commands table control...
        fill_cmd_list();

        // fill in the privilege table control...
        fill_priv_list();

        // fill in the strikes table control...
        fill_strikes_list();

        // fill in the auto responder table control...
        fill_autoresp_list();

        // fill in the tag ban permit table control...
        fill_tagpermit_list();
        // Runs after the permitted list so both tag lists are loaded before the tooltip and tab
        // selection.
        fill_tagrestrict_list();

        // set a tool tip for the chkProxy setting
        GeneralTip.SetToolTip(chkProxy, "Enabling Mod By Proxy causes all moderation commands \r\n(ie kick, strike, ban, etc) to be directed to another bot.");


        // fill in the last selected "tab" from the option form...
        tabControl1.SelectedIndex = myConfig.LastOptionTab;
      }
      catch(Exception ex)
      {MessageBox.Show(ex.Message.ToString());}
    }   

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose( bool disposing )
    {
      // Managed components are released only on an explicit dispose, not during finalization.
      if( disposing )
      {
          // components can be null if InitializeComponent never ran.
          if(components != null)
          {
              // Releases the tooltips created with this container.
              components.Dispose();
          }
      }
      // Runs in both cases so the base Form releases its own resources.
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
      this.tabControl1 = new System.Windows.Forms.TabControl();
      this.tabConnectionSettings = new System.Windows.Forms.TabPage();
      this.tabLogging = new System.Windows.Forms.TabPage();
      this.btnSave = new System.Windows.Forms.Button();
      this.btnCancel = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.label2 = new System.Windows.Forms.Label();
      this.label3 = new System.Windows.Forms.Label();
      this.label4 = new System.Windows.Forms.Label();
      this.label5 = new System.Windows.Forms.Label();
      this.label6 = new System.Windows.Forms.Label();
      this.label7 = new System.Windows.Forms.Label();
      this.txtAcctName = new System.Windows.Forms.TextBox();
      this.txtAcctPwd = new System.Windows.Forms.TextBox();
      this.txtConnectIP = new System.Windows.Forms.TextBox();
      this.label8 = new System.Windows.Forms.Label();
      this.txtConnectPort = new System.Windows.Forms.TextBox();
      this.txtHomeChannel = new System.Windows.Forms.TextBox();
      this.txtLogFileName = new System.Windows.Forms.TextBox();
      this.txtLogPath = new System.Windows.Forms.TextBox();
      this.label9 = new System.Windows.Forms.Label();
      this.label10 = new System.Windows.Forms.Label();
      this.label12 = new System.Windows.Forms.Label();
      this.txtCaptureInterval = new System.Windows.Forms.TextBox();
      this.label14 = new System.Windows.Forms.Label();
      this.label15 = new System.Windows.Forms.Label();
      this.label16 = new System.Windows.Forms.Label();
      this.groupBox1 = new System.Windows.Forms.GroupBox();
      this.txtPageWaveFileLocation = new System.Windows.Forms.TextBox();
      this.rdoPagePlayOnce = new System.Windows.Forms.RadioButton();
      this.rdoPageRepeat = new System.Windows.Forms.RadioButton();
      this.txtPageInterval = new System.Windows.Forms.TextBox();
      this.btnPageBrowse = new System.Windows.Forms.Button();
      this.chkCaptureIP = new System.Windows.Forms.CheckBox();
      this.groupBox2 = new System.Windows.Forms.GroupBox();
      this.bnetid = new System.Windows.Forms.ToolTip(this.components);
      this.bnetpassword = new System.Windows.Forms.ToolTip(this.components);
      this.tabPager = new System.Windows.Forms.TabPage();
      this.tabGeneral = new System.Windows.Forms.TabPage();
      this.label11 = new System.Windows.Forms.Label();
      this.CommandPrefix = new System.Windows.Forms.ToolTip(this.components);
      this.txtCommandPrefix = new System.Windows.Forms.TextBox();
      this.tabUsers = new System.Windows.Forms.TabPage();
      this.listView1 = new System.Windows.Forms.ListView();
      this.Account = new System.Windows.Forms.ColumnHeader();
      this.Priv = new System.Windows.Forms.ColumnHeader();
      this.Status = new System.Windows.Forms.ColumnHeader();
      this.groupBox3 = new System.Windows.Forms.GroupBox();
      this.label17 = new System.Windows.Forms.Label();
      this.label18 = new System.Windows.Forms.Label();
      this.label19 = new System.Windows.Forms.Label();
      this.lblAcctFilter = new System.Windows.Forms.Label();
      this.lblPrivFilter = new System.Windows.Forms.Label();
      this.lblStatusFilter = new System.Windows.Forms.Label();
      this.btnReloadUsers = new System.Windows.Forms.Button();
      this.btnFilterUsers = new System.Windows.Forms.Button();
      this.btnAddUsers = new System.Windows.Forms.Button();
      this.btnDeleteUser = new System.Windows.Forms.Button();
      this.btnModifyUser = new System.Windows.Forms.Button();
      this.label20 = new System.Windows.Forms.Label();
      this.lblRecords = new System.Windows.Forms.Label();
      this.tabModeration = new System.Windows.Forms.TabPage();
      this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
      this.groupBox5 = new System.Windows.Forms.GroupBox();
      this.lvProxy = new System.Windows.Forms.ListView();
      this.btnProxyDelete = new System.Windows.Forms.Button();
      this.btnProxyAdd = new System.Windows.Forms.Button();
      this.CmdPrefix = new System.Windows.Forms.ColumnHeader();
      this.Kick = new System.Windows.Forms.ColumnHeader();
      this.Strike = new System.Windows.Forms.ColumnHeader();
      this.Ban = new System.Windows.Forms.ColumnHeader();
      this.GeneralTip = new System.Windows.Forms.ToolTip(this.components);
      this.btnProxyModify = new System.Windows.Forms.Button();
      this.tab8Ball = new System.Windows.Forms.TabPage();
      this.tabPage3 = new System.Windows.Forms.TabPage();
      this.groupBox6 = new System.Windows.Forms.GroupBox();
      this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
      this.txtSaying = new System.Windows.Forms.TextBox();
      this.label13 = new System.Windows.Forms.Label();
      this.btnAddNewSaying = new System.Windows.Forms.Button();
      this.btnDeleteSaying = new System.Windows.Forms.Button();
      this.lv8Ball = new System.Windows.Forms.ListView();
      this.tabCommandConfig = new System.Windows.Forms.TabPage();
      this.tabPriv = new System.Windows.Forms.TabPage();
      this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
      this.lvCmd = new System.Windows.Forms.ListView();
      this.btnModifyCmd = new System.Windows.Forms.Button();
      this.btnAddCommand = new System.Windows.Forms.Button();
      this.btnDeleteCommand = new System.Windows.Forms.Button();
      this.StatusDate = new System.Windows.Forms.ColumnHeader();
      this.lvPrivs = new System.Windows.Forms.ListView();
      this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
      this.txtPrivLevelEdit = new System.Windows.Forms.TextBox();
      this.txtPrivDescEdit = new System.Windows.Forms.TextBox();
      this.btnModPriv = new System.Windows.Forms.Button();
      this.btnDeletePriv = new System.Windows.Forms.Button();
      this.btnAddPriv = new System.Windows.Forms.Button();
      this.label21 = new System.Windows.Forms.Label();
      this.label22 = new System.Windows.Forms.Label();
      this.label23 = new System.Windows.Forms.Label();
      this.label24 = new System.Windows.Forms.Label();
      this.label25 = new System.Windows.Forms.Label();
      this.chkUserNoConfirm = new System.Windows.Forms.CheckBox();
      this.tabStrikes = new System.Windows.Forms.TabPage();
      this.lvStrikes = new System.Windows.Forms.ListView();
      this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
      this.label26 = new System.Windows.Forms.Label();
      this.groupBox7 = new System.Windows.Forms.GroupBox();
      this.txtStrikeLength = new System.Windows.Forms.TextBox();
      this.rdoDays = new System.Windows.Forms.RadioButton();
      this.rdoHours = new System.Windows.Forms.RadioButton();
      this.rdoMinutes = new System.Windows.Forms.RadioButton();
      this.columnHeader17 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader18 = new System.Windows.Forms.ColumnHeader();
      this.btnModifyStrike = new System.Windows.Forms.Button();
      this.btnDeleteStrike = new System.Windows.Forms.Button();
      this.btnAddStrike = new System.Windows.Forms.Button();
      this.lblDays = new System.Windows.Forms.Label();
      this.groupBox8 = new System.Windows.Forms.GroupBox();
      this.lblHours = new System.Windows.Forms.Label();
      this.label27 = new System.Windows.Forms.Label();
      this.label28 = new System.Windows.Forms.Label();
      this.label29 = new System.Windows.Forms.Label();
      this.lblMinutes = new System.Windows.Forms.Label();
      this.label30 = new System.Windows.Forms.Label();
      this.label31 = new System.Windows.Forms.Label();
      this.label32 = new System.Windows.Forms.Label();
      this.txtStrikeCheckInterval = new System.Windows.Forms.TextBox();
      this.chkTimestamp = new System.Windows.Forms.CheckBox();
      this.chkLoggingEnabled = new System.Windows.Forms.CheckBox();
      this.chkPageStartupEnabled = new System.Windows.Forms.CheckBox();
      this.chkProxy = new System.Windows.Forms.CheckBox();
      this.btnSetFont = new System.Windows.Forms.Button();
      this.txtFontName = new System.Windows.Forms.TextBox();
      this.txtFontSize = new System.Windows.Forms.TextBox();
      this.tabDBInfo = new System.Windows.Forms.TabPage();
      this.groupBox9 = new System.Windows.Forms.GroupBox();
      this.rdoLocalDb = new System.Windows.Forms.RadioButton();
      this.rdoMySqlDb = new System.Windows.Forms.RadioButton();
      this.label35 = new System.Windows.Forms.Label();
      this.label36 = new System.Windows.Forms.Label();
      this.label37 = new System.Windows.Forms.Label();
      this.label38 = new System.Windows.Forms.Label();
      this.txtMySQLDb = new System.Windows.Forms.TextBox();
      this.txtMySQLUser = new System.Windows.Forms.TextBox();
      this.txtMySQLPassword = new System.Windows.Forms.TextBox();
      this.txtMySQLIp = new System.Windows.Forms.TextBox();
      this.dfdf = new System.Windows.Forms.GroupBox();
      this.rdoSqlServerDb = new System.Windows.Forms.RadioButton();
      this.chkDebug = new System.Windows.Forms.CheckBox();
      this.chkGreetings = new System.Windows.Forms.CheckBox();
      this.label33 = new System.Windows.Forms.Label();
      this.txtGreeting = new System.Windows.Forms.TextBox();
      this.tabLockout = new System.Windows.Forms.TabPage();
      this.groupBox10 = new System.Windows.Forms.GroupBox();
      this.label34 = new System.Windows.Forms.Label();
      this.label39 = new System.Windows.Forms.Label();
      this.groupBox11 = new System.Windows.Forms.GroupBox();
      this.groupBox12 = new System.Windows.Forms.GroupBox();
      this.label41 = new System.Windows.Forms.Label();
      this.cboLockoutPriv = new System.Windows.Forms.ComboBox();
      this.rdoLockoutBan = new System.Windows.Forms.RadioButton();
      this.rdoLockoutKick = new System.Windows.Forms.RadioButton();
      this.txtLockoutMessage = new System.Windows.Forms.TextBox();
      this.chkLockoutEnabled = new System.Windows.Forms.CheckBox();
      this.lvAutoResponse = new System.Windows.Forms.ListView();
      this.keyword = new System.Windows.Forms.ColumnHeader();
      this.btnAutoRespModify = new System.Windows.Forms.Button();
      this.btnAutoRespDelete = new System.Windows.Forms.Button();
      this.btnAutoRespAdd = new System.Windows.Forms.Button();
      this.groupBox4 = new System.Windows.Forms.GroupBox();
      this.rdoChat = new System.Windows.Forms.RadioButton();
      this.rdoMod = new System.Windows.Forms.RadioButton();
      this.chkModerate = new System.Windows.Forms.CheckBox();
      this.tabClientAccess = new System.Windows.Forms.TabPage();
      this.label44 = new System.Windows.Forms.Label();
      this.groupBox13 = new System.Windows.Forms.GroupBox();
      this.groupBox14 = new System.Windows.Forms.GroupBox();
      this.groupBox15 = new System.Windows.Forms.GroupBox();
      this.groupBox16 = new System.Windows.Forms.GroupBox();
      this.label45 = new System.Windows.Forms.Label();
      this.chkLockCHAT = new System.Windows.Forms.CheckBox();
      this.chkLockSTAR = new System.Windows.Forms.CheckBox();
      this.chkLockJSTR = new System.Windows.Forms.CheckBox();
      this.chkLockSSHR = new System.Windows.Forms.CheckBox();
      this.chkLockDRTL = new System.Windows.Forms.CheckBox();
      this.chkLockDSHR = new System.Windows.Forms.CheckBox();
      this.chkLockW2BN = new System.Windows.Forms.CheckBox();
      this.chkLockWAR3 = new System.Windows.Forms.CheckBox();
      this.chkLockSEXP = new System.Windows.Forms.CheckBox();
      this.chkLockD2DV = new System.Windows.Forms.CheckBox();
      this.chkLockD2XP = new System.Windows.Forms.CheckBox();
      this.rdoLockKick = new System.Windows.Forms.RadioButton();
      this.rdoLockBan = new System.Windows.Forms.RadioButton();
      this.txtLockMessage = new System.Windows.Forms.TextBox();
      this.cboLockRank = new System.Windows.Forms.ComboBox();
      this.chkGreetingWhisper = new System.Windows.Forms.CheckBox();
      this.chkUnbanScanEnable = new System.Windows.Forms.CheckBox();
      this.label46 = new System.Windows.Forms.Label();
      this.txtUnbanScanInterval = new System.Windows.Forms.TextBox();
      this.label47 = new System.Windows.Forms.Label();
      this.chkShowJoinMessages = new System.Windows.Forms.CheckBox();
      this.label48 = new System.Windows.Forms.Label();
      this.chkLimitChatDisplay = new System.Windows.Forms.CheckBox();
      this.chkAutoClearAcctHistoryCheckBox = new System.Windows.Forms.CheckBox();
      this.txtChatDisplayLines = new System.Windows.Forms.TextBox();
      this.chkAutoConnectOnLaunch = new System.Windows.Forms.CheckBox();
      this.label49 = new System.Windows.Forms.Label();
      this.chkAutoPopUpWhisper = new System.Windows.Forms.CheckBox();
      this.chkBotMailOnJoin = new System.Windows.Forms.CheckBox();
      this.chkIntervalLoggingEnabled = new System.Windows.Forms.CheckBox();
      this.label50 = new System.Windows.Forms.Label();
      this.txtPasswordOverride = new System.Windows.Forms.TextBox();
      this.tabTagBan = new System.Windows.Forms.TabPage();
      this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
      this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
      this.groupBox17 = new System.Windows.Forms.GroupBox();
      this.lvPermitTags = new System.Windows.Forms.ListView();
      this.lvRestrictTags = new System.Windows.Forms.ListView();
      this.rdoPermitTags = new System.Windows.Forms.RadioButton();
      this.rdoRestrictTags = new System.Windows.Forms.RadioButton();
      this.btnTagPermitModify = new System.Windows.Forms.Button();
      this.btnTagPermitDelete = new System.Windows.Forms.Button();
      this.btnTagPermitAdd = new System.Windows.Forms.Button();
      this.btnTagRestrictModify = new System.Windows.Forms.Button();
      this.btnTagRestrictDelete = new System.Windows.Forms.Button();
      this.btnTagRestrictAdd = new System.Windows.Forms.Button();
      this.chkTagBan = new System.Windows.Forms.CheckBox();
      this.txtTagBanMessage = new System.Windows.Forms.TextBox();
      this.groupBox18 = new System.Windows.Forms.GroupBox();
      this.label51 = new System.Windows.Forms.Label();
      this.cboTagBanAction = new System.Windows.Forms.ComboBox();
      this.label52 = new System.Windows.Forms.Label();
      this.whisper = new System.Windows.Forms.ColumnHeader();
      this.message = new System.Windows.Forms.ColumnHeader();
      this.command = new System.Windows.Forms.ColumnHeader();
      this.enabled = new System.Windows.Forms.ColumnHeader();
      this.label40 = new System.Windows.Forms.Label();
      this.btnCompact = new System.Windows.Forms.Button();
      this.tabControl1.SuspendLayout();
      this.tabConnectionSettings.SuspendLayout();
      this.tabLogging.SuspendLayout();
      this.groupBox1.SuspendLayout();
      this.groupBox2.SuspendLayout();
      this.tabPager.SuspendLayout();
      this.tabGeneral.SuspendLayout();
      this.tabUsers.SuspendLayout();
      this.groupBox3.SuspendLayout();
      this.tabModeration.SuspendLayout();
      this.groupBox5.SuspendLayout();
      this.tab8Ball.SuspendLayout();
      this.tabPage3.SuspendLayout();
      this.groupBox6.SuspendLayout();
      this.tabCommandConfig.SuspendLayout();
      this.tabPriv.SuspendLayout();
      this.tabStrikes.SuspendLayout();
      this.groupBox7.SuspendLayout();
      this.groupBox8.SuspendLayout();
      this.tabDBInfo.SuspendLayout();
      this.groupBox9.SuspendLayout();
      this.dfdf.SuspendLayout();
      this.tabLockout.SuspendLayout();
      this.groupBox10.SuspendLayout();
      this.groupBox11.SuspendLayout();
      this.groupBox12.SuspendLayout();
      this.groupBox4.SuspendLayout();
      this.tabClientAccess.SuspendLayout();
      this.groupBox13.SuspendLayout();
      this.groupBox14.SuspendLayout();
      this.groupBox15.SuspendLayout();
      this.groupBox16.SuspendLayout();
      this.tabTagBan.SuspendLayout();
      this.groupBox17.SuspendLayout();
      this.groupBox18.SuspendLayout();
      this.SuspendLayout();
      // 
      // tabControl1
      // 
      this.tabControl1.Controls.Add(this.tabConnectionSettings);
      this.tabControl1.Controls.Add(this.tabLogging);
      this.tabControl1.Controls.Add(this.tabPager);
      this.tabControl1.Controls.Add(this.tabGeneral);
      this.tabControl1.Controls.Add(this.tabUsers);
      this.tabControl1.Controls.Add(this.tabModeration);
      this.tabControl1.Controls.Add(this.tab8Ball);
      this.tabControl1.Controls.Add(this.tabPage3);
      this.tabControl1.Controls.Add(this.tabCommandConfig);
      this.tabControl1.Controls.Add(this.tabPriv);
      this.tabControl1.Controls.Add(this.tabStrikes);
      this.tabControl1.Controls.Add(this.tabDBInfo);
      this.tabControl1.Controls.Add(this.tabLockout);
      this.tabControl1.Controls.Add(this.tabClientAccess);
      this.tabControl1.Controls.Add(this.tabTagBan);
      this.tabControl1.Location = new System.Drawing.Point(8, 8);
      this.tabControl1.Multiline = true;
      this.tabControl1.Name = "tabControl1";
      this.tabControl1.Size = new System.Drawing.Size(584, 408);
      this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
      // 
      // tabConnectionSettings
      // 
      this.tabConnectionSettings.Controls.Add(this.label1);
      this.tabConnectionSettings.Controls.Add(this.txtAcctName);
      this.tabConnectionSettings.Controls.Add(this.label2);
      this.tabConnectionSettings.Controls.Add(this.txtAcctPwd);
      this.tabConnectionSettings.Controls.Add(this.label6);
      this.tabConnectionSettings.Controls.Add(this.label3);
      this.tabConnectionSettings.Controls.Add(this.txtConnectIP);
      this.tabConnectionSettings.Controls.Add(this.label8);
      this.tabConnectionSettings.Controls.Add(this.txtConnectPort);
      this.tabConnectionSettings.Controls.Add(this.label7);
      this.tabConnectionSettings.Controls.Add(this.label4);
      this.tabConnectionSettings.Controls.Add(this.txtHomeChannel);
      this.tabConnectionSettings.Controls.Add(this.label5);
      this.tabConnectionSettings.Controls.Add(this.chkAutoConnectOnLaunch);
      this.tabConnectionSettings.Name = "tabConnectionSettings";
      this.tabConnectionSettings.Text = "Connection";
      // 
      // label1
      // 
      this.label1.Location = new System.Drawing.Point(16, 20);
      this.label1.Name = "label1";
      this.label1.Size = new System.Drawing.Size(120, 20);
      this.label1.Text = "Account name:";
      // 
      // txtAcctName
      // 
      this.txtAcctName.Location = new System.Drawing.Point(144, 18);
      this.txtAcctName.Name = "txtAcctName";
      this.txtAcctName.Size = new System.Drawing.Size(200, 20);
      this.bnetid.SetToolTip(this.txtAcctName, "The account name the bot logs on with.");
      // 
      // label2
      // 
      this.label2.Location = new System.Drawing.Point(16, 48);
      this.label2.Name = "label2";
      this.label2.Size = new System.Drawing.Size(120, 20);
      this.label2.Text = "Password:";
      // 
      // txtAcctPwd
      // 
      this.txtAcctPwd.Location = new System.Drawing.Point(144, 46);
      this.txtAcctPwd.Name = "txtAcctPwd";
      this.txtAcctPwd.PasswordChar = '*';
      this.txtAcctPwd.Size = new System.Drawing.Size(200, 20);
      this.bnetpassword.SetToolTip(this.txtAcctPwd, "The password of the bot account.");
      // 
      // label6
      // 
      this.label6.Location = new System.Drawing.Point(352, 20);
      this.label6.Name = "label6";
      this.label6.Size = new System.Drawing.Size(208, 48);
      this.label6.Text = "The account and password the bot logs on with.";
      // 
      // label3
      // 
      this.label3.Location = new System.Drawing.Point(16, 88);
      this.label3.Name = "label3";
      this.label3.Size = new System.Drawing.Size(120, 20);
      this.label3.Text = "Server address:";
      // 
      // txtConnectIP
      // 
      this.txtConnectIP.Location = new System.Drawing.Point(144, 86);
      this.txtConnectIP.Name = "txtConnectIP";
      this.txtConnectIP.Size = new System.Drawing.Size(200, 20);
      // 
      // label8
      // 
      this.label8.Location = new System.Drawing.Point(16, 116);
      this.label8.Name = "label8";
      this.label8.Size = new System.Drawing.Size(120, 20);
      this.label8.Text = "Port:";
      // 
      // txtConnectPort
      // 
      this.txtConnectPort.Location = new System.Drawing.Point(144, 114);
      this.txtConnectPort.Name = "txtConnectPort";
      this.txtConnectPort.Size = new System.Drawing.Size(64, 20);
      // 
      // label7
      // 
      this.label7.Location = new System.Drawing.Point(352, 88);
      this.label7.Name = "label7";
      this.label7.Size = new System.Drawing.Size(208, 48);
      this.label7.Text = "The chat server to connect to (usually port 6112).";
      // 
      // label4
      // 
      this.label4.Location = new System.Drawing.Point(16, 156);
      this.label4.Name = "label4";
      this.label4.Size = new System.Drawing.Size(120, 20);
      this.label4.Text = "Home channel:";
      // 
      // txtHomeChannel
      // 
      this.txtHomeChannel.Location = new System.Drawing.Point(144, 154);
      this.txtHomeChannel.Name = "txtHomeChannel";
      this.txtHomeChannel.Size = new System.Drawing.Size(200, 20);
      // 
      // label5
      // 
      this.label5.Location = new System.Drawing.Point(352, 156);
      this.label5.Name = "label5";
      this.label5.Size = new System.Drawing.Size(208, 32);
      this.label5.Text = "The channel joined after logon.";
      // 
      // chkAutoConnectOnLaunch
      // 
      this.chkAutoConnectOnLaunch.Location = new System.Drawing.Point(144, 192);
      this.chkAutoConnectOnLaunch.Name = "chkAutoConnectOnLaunch";
      this.chkAutoConnectOnLaunch.Size = new System.Drawing.Size(300, 24);
      this.chkAutoConnectOnLaunch.Text = "Connect when the program starts";
      // 
      // tabLogging
      // 
      this.tabLogging.Controls.Add(this.chkLoggingEnabled);
      this.tabLogging.Controls.Add(this.chkIntervalLoggingEnabled);
      this.tabLogging.Controls.Add(this.label9);
      this.tabLogging.Controls.Add(this.txtLogFileName);
      this.tabLogging.Controls.Add(this.label10);
      this.tabLogging.Controls.Add(this.txtLogPath);
      this.tabLogging.Controls.Add(this.chkCaptureIP);
      this.tabLogging.Controls.Add(this.label12);
      this.tabLogging.Controls.Add(this.txtCaptureInterval);
      this.tabLogging.Name = "tabLogging";
      this.tabLogging.Text = "Logging";
      // 
      // chkLoggingEnabled
      // 
      this.chkLoggingEnabled.Location = new System.Drawing.Point(16, 16);
      this.chkLoggingEnabled.Name = "chkLoggingEnabled";
      this.chkLoggingEnabled.Size = new System.Drawing.Size(300, 24);
      this.chkLoggingEnabled.Text = "Enable logging";
      this.chkLoggingEnabled.CheckedChanged += new System.EventHandler(this.chkLoggingEnabled_CheckedChanged);
      // 
      // chkIntervalLoggingEnabled
      // 
      this.chkIntervalLoggingEnabled.Location = new System.Drawing.Point(16, 40);
      this.chkIntervalLoggingEnabled.Name = "chkIntervalLoggingEnabled";
      this.chkIntervalLoggingEnabled.Size = new System.Drawing.Size(300, 24);
      this.chkIntervalLoggingEnabled.Text = "Start a new log file every 24 hours";
      // 
      // label9
      // 
      this.label9.Location = new System.Drawing.Point(16, 76);
      this.label9.Name = "label9";
      this.label9.Size = new System.Drawing.Size(120, 20);
      this.label9.Text = "Log file name:";
      // 
      // txtLogFileName
      // 
      this.txtLogFileName.Location = new System.Drawing.Point(144, 74);
      this.txtLogFileName.Name = "txtLogFileName";
      this.txtLogFileName.Size = new System.Drawing.Size(200, 20);
      // 
      // label10
      // 
      this.label10.Location = new System.Drawing.Point(16, 104);
      this.label10.Name = "label10";
      this.label10.Size = new System.Drawing.Size(120, 20);
      this.label10.Text = "Log path:";
      // 
      // txtLogPath
      // 
      this.txtLogPath.Location = new System.Drawing.Point(144, 102);
      this.txtLogPath.Name = "txtLogPath";
      this.txtLogPath.Size = new System.Drawing.Size(300, 20);
      // 
      // chkCaptureIP
      // 
      this.chkCaptureIP.Location = new System.Drawing.Point(16, 144);
      this.chkCaptureIP.Name = "chkCaptureIP";
      this.chkCaptureIP.Size = new System.Drawing.Size(300, 24);
      this.chkCaptureIP.Text = "Capture the IP address";
      this.chkCaptureIP.CheckedChanged += new System.EventHandler(this.chkCaptureIP_CheckedChanged);
      // 
      // label12
      // 
      this.label12.Location = new System.Drawing.Point(16, 176);
      this.label12.Name = "label12";
      this.label12.Size = new System.Drawing.Size(120, 20);
      this.label12.Text = "Capture every (min):";
      // 
      // txtCaptureInterval
      // 
      this.txtCaptureInterval.Location = new System.Drawing.Point(144, 174);
      this.txtCaptureInterval.Name = "txtCaptureInterval";
      this.txtCaptureInterval.Size = new System.Drawing.Size(48, 20);
      // 
      // tabPager
      // 
      this.tabPager.Controls.Add(this.groupBox1);
      this.tabPager.Name = "tabPager";
      this.tabPager.Text = "Pager";
      // 
      // groupBox1
      // 
      this.groupBox1.Controls.Add(this.label14);
      this.groupBox1.Controls.Add(this.txtPageWaveFileLocation);
      this.groupBox1.Controls.Add(this.btnPageBrowse);
      this.groupBox1.Controls.Add(this.rdoPagePlayOnce);
      this.groupBox1.Controls.Add(this.rdoPageRepeat);
      this.groupBox1.Controls.Add(this.label15);
      this.groupBox1.Controls.Add(this.txtPageInterval);
      this.groupBox1.Controls.Add(this.label16);
      this.groupBox1.Controls.Add(this.chkPageStartupEnabled);
      this.groupBox1.Location = new System.Drawing.Point(8, 8);
      this.groupBox1.Name = "groupBox1";
      this.groupBox1.Size = new System.Drawing.Size(552, 168);
      this.groupBox1.Text = "Page sound";
      // 
      // label14
      // 
      this.label14.Location = new System.Drawing.Point(16, 28);
      this.label14.Name = "label14";
      this.label14.Size = new System.Drawing.Size(112, 20);
      this.label14.Text = "Sound file (.wav):";
      // 
      // txtPageWaveFileLocation
      // 
      this.txtPageWaveFileLocation.Location = new System.Drawing.Point(128, 26);
      this.txtPageWaveFileLocation.Name = "txtPageWaveFileLocation";
      this.txtPageWaveFileLocation.Size = new System.Drawing.Size(320, 20);
      // 
      // btnPageBrowse
      // 
      this.btnPageBrowse.Location = new System.Drawing.Point(456, 24);
      this.btnPageBrowse.Name = "btnPageBrowse";
      this.btnPageBrowse.Size = new System.Drawing.Size(80, 24);
      this.btnPageBrowse.Text = "Browse...";
      this.btnPageBrowse.Click += new System.EventHandler(this.btnPageBrowse_Click);
      // 
      // rdoPagePlayOnce
      // 
      this.rdoPagePlayOnce.Location = new System.Drawing.Point(16, 56);
      this.rdoPagePlayOnce.Name = "rdoPagePlayOnce";
      this.rdoPagePlayOnce.Size = new System.Drawing.Size(120, 24);
      this.rdoPagePlayOnce.Text = "Play once";
      this.rdoPagePlayOnce.CheckedChanged += new System.EventHandler(this.rdoPagePlayOnce_CheckedChanged);
      this.rdoPagePlayOnce.Click += new System.EventHandler(this.rdoPagePlayOnce_Click);
      // 
      // rdoPageRepeat
      // 
      this.rdoPageRepeat.Location = new System.Drawing.Point(16, 84);
      this.rdoPageRepeat.Name = "rdoPageRepeat";
      this.rdoPageRepeat.Size = new System.Drawing.Size(120, 24);
      this.rdoPageRepeat.Text = "Repeat";
      this.rdoPageRepeat.CheckedChanged += new System.EventHandler(this.rdoPageRepeat_CheckedChanged);
      this.rdoPageRepeat.Click += new System.EventHandler(this.rdoPageRepeat_Click);
      // 
      // label15
      // 
      this.label15.Location = new System.Drawing.Point(144, 88);
      this.label15.Name = "label15";
      this.label15.Size = new System.Drawing.Size(80, 20);
      this.label15.Text = "Repeat every";
      // 
      // txtPageInterval
      // 
      this.txtPageInterval.Location = new System.Drawing.Point(224, 86);
      this.txtPageInterval.Name = "txtPageInterval";
      this.txtPageInterval.Size = new System.Drawing.Size(48, 20);
      // 
      // label16
      // 
      this.label16.Location = new System.Drawing.Point(280, 88);
      this.label16.Name = "label16";
      this.label16.Size = new System.Drawing.Size(80, 20);
      this.label16.Text = "seconds";
      // 
      // chkPageStartupEnabled
      // 
      this.chkPageStartupEnabled.Location = new System.Drawing.Point(16, 124);
      this.chkPageStartupEnabled.Name = "chkPageStartupEnabled";
      this.chkPageStartupEnabled.Size = new System.Drawing.Size(320, 24);
      this.chkPageStartupEnabled.Text = "Allow pages when the program starts";
      this.chkPageStartupEnabled.CheckedChanged += new System.EventHandler(this.chkPageStartupEnabled_CheckedChanged);
      this.chkPageStartupEnabled.Click += new System.EventHandler(this.chkPageStartupEnabled_Click);
      // 
      // tabGeneral
      // 
      this.tabGeneral.Controls.Add(this.groupBox4);
      this.tabGeneral.Controls.Add(this.label11);
      this.tabGeneral.Controls.Add(this.txtCommandPrefix);
      this.tabGeneral.Controls.Add(this.label50);
      this.tabGeneral.Controls.Add(this.txtPasswordOverride);
      this.tabGeneral.Controls.Add(this.chkDebug);
      this.tabGeneral.Controls.Add(this.groupBox2);
      this.tabGeneral.Name = "tabGeneral";
      this.tabGeneral.Text = "General";
      // 
      // groupBox4
      // 
      this.groupBox4.Controls.Add(this.rdoChat);
      this.groupBox4.Controls.Add(this.rdoMod);
      this.groupBox4.Controls.Add(this.chkModerate);
      this.groupBox4.Controls.Add(this.chkBotMailOnJoin);
      this.groupBox4.Location = new System.Drawing.Point(8, 8);
      this.groupBox4.Name = "groupBox4";
      this.groupBox4.Size = new System.Drawing.Size(272, 128);
      this.groupBox4.Text = "Mode";
      // 
      // rdoChat
      // 
      this.rdoChat.Location = new System.Drawing.Point(12, 20);
      this.rdoChat.Name = "rdoChat";
      this.rdoChat.Size = new System.Drawing.Size(248, 24);
      this.rdoChat.Text = "Chat only";
      this.rdoChat.CheckedChanged += new System.EventHandler(this.rdoChat_CheckedChanged);
      // 
      // rdoMod
      // 
      this.rdoMod.Location = new System.Drawing.Point(12, 44);
      this.rdoMod.Name = "rdoMod";
      this.rdoMod.Size = new System.Drawing.Size(248, 24);
      this.rdoMod.Text = "Bot (commands and moderation)";
      this.rdoMod.CheckedChanged += new System.EventHandler(this.rdoMod_CheckedChanged);
      // 
      // chkModerate
      // 
      this.chkModerate.Location = new System.Drawing.Point(28, 72);
      this.chkModerate.Name = "chkModerate";
      this.chkModerate.Size = new System.Drawing.Size(232, 24);
      this.chkModerate.Text = "Moderate the channel";
      // 
      // chkBotMailOnJoin
      // 
      this.chkBotMailOnJoin.Location = new System.Drawing.Point(28, 96);
      this.chkBotMailOnJoin.Name = "chkBotMailOnJoin";
      this.chkBotMailOnJoin.Size = new System.Drawing.Size(232, 24);
      this.chkBotMailOnJoin.Text = "Deliver bot mail on join";
      // 
      // label11
      // 
      this.label11.Location = new System.Drawing.Point(8, 152);
      this.label11.Name = "label11";
      this.label11.Size = new System.Drawing.Size(120, 20);
      this.label11.Text = "Command prefix:";
      // 
      // txtCommandPrefix
      // 
      this.txtCommandPrefix.Location = new System.Drawing.Point(128, 150);
      this.txtCommandPrefix.MaxLength = 1;
      this.txtCommandPrefix.Name = "txtCommandPrefix";
      this.txtCommandPrefix.Size = new System.Drawing.Size(32, 20);
      this.CommandPrefix.SetToolTip(this.txtCommandPrefix, "The character that starts a bot command, as @ in @help.");
      // 
      // label50
      // 
      this.label50.Location = new System.Drawing.Point(8, 180);
      this.label50.Name = "label50";
      this.label50.Size = new System.Drawing.Size(120, 20);
      this.label50.Text = "Password override:";
      // 
      // txtPasswordOverride
      // 
      this.txtPasswordOverride.Location = new System.Drawing.Point(128, 178);
      this.txtPasswordOverride.Name = "txtPasswordOverride";
      this.txtPasswordOverride.PasswordChar = '*';
      this.txtPasswordOverride.Size = new System.Drawing.Size(152, 20);
      // 
      // chkDebug
      // 
      this.chkDebug.Location = new System.Drawing.Point(8, 212);
      this.chkDebug.Name = "chkDebug";
      this.chkDebug.Size = new System.Drawing.Size(272, 24);
      this.chkDebug.Text = "Debug mode";
      // 
      // groupBox2
      // 
      this.groupBox2.Controls.Add(this.chkTimestamp);
      this.groupBox2.Controls.Add(this.chkShowJoinMessages);
      this.groupBox2.Controls.Add(this.chkAutoPopUpWhisper);
      this.groupBox2.Controls.Add(this.chkAutoClearAcctHistoryCheckBox);
      this.groupBox2.Controls.Add(this.chkLimitChatDisplay);
      this.groupBox2.Controls.Add(this.txtChatDisplayLines);
      this.groupBox2.Controls.Add(this.label48);
      this.groupBox2.Controls.Add(this.label49);
      this.groupBox2.Controls.Add(this.txtFontName);
      this.groupBox2.Controls.Add(this.txtFontSize);
      this.groupBox2.Controls.Add(this.btnSetFont);
      this.groupBox2.Location = new System.Drawing.Point(288, 8);
      this.groupBox2.Name = "groupBox2";
      this.groupBox2.Size = new System.Drawing.Size(272, 212);
      this.groupBox2.Text = "Display";
      // 
      // chkTimestamp
      // 
      this.chkTimestamp.Location = new System.Drawing.Point(12, 20);
      this.chkTimestamp.Name = "chkTimestamp";
      this.chkTimestamp.Size = new System.Drawing.Size(248, 24);
      this.chkTimestamp.Text = "Include timestamps";
      // 
      // chkShowJoinMessages
      // 
      this.chkShowJoinMessages.Location = new System.Drawing.Point(12, 44);
      this.chkShowJoinMessages.Name = "chkShowJoinMessages";
      this.chkShowJoinMessages.Size = new System.Drawing.Size(248, 24);
      this.chkShowJoinMessages.Text = "Show join and leave messages";
      // 
      // chkAutoPopUpWhisper
      // 
      this.chkAutoPopUpWhisper.Location = new System.Drawing.Point(12, 68);
      this.chkAutoPopUpWhisper.Name = "chkAutoPopUpWhisper";
      this.chkAutoPopUpWhisper.Size = new System.Drawing.Size(248, 24);
      this.chkAutoPopUpWhisper.Text = "Pop up the whisper window";
      // 
      // chkAutoClearAcctHistoryCheckBox
      // 
      this.chkAutoClearAcctHistoryCheckBox.Location = new System.Drawing.Point(12, 92);
      this.chkAutoClearAcctHistoryCheckBox.Name = "chkAutoClearAcctHistoryCheckBox";
      this.chkAutoClearAcctHistoryCheckBox.Size = new System.Drawing.Size(248, 24);
      this.chkAutoClearAcctHistoryCheckBox.Text = "Untick account history after an action";
      // 
      // chkLimitChatDisplay
      // 
      this.chkLimitChatDisplay.Location = new System.Drawing.Point(12, 116);
      this.chkLimitChatDisplay.Name = "chkLimitChatDisplay";
      this.chkLimitChatDisplay.Size = new System.Drawing.Size(152, 24);
      this.chkLimitChatDisplay.Text = "Clear display after";
      this.chkLimitChatDisplay.CheckedChanged += new System.EventHandler(this.chkLimitChatDisplay_CheckedChanged);
      // 
      // txtChatDisplayLines
      // 
      this.txtChatDisplayLines.Location = new System.Drawing.Point(168, 118);
      this.txtChatDisplayLines.Name = "txtChatDisplayLines";
      this.txtChatDisplayLines.Size = new System.Drawing.Size(48, 20);
      // 
      // label48
      // 
      this.label48.Location = new System.Drawing.Point(220, 120);
      this.label48.Name = "label48";
      this.label48.Size = new System.Drawing.Size(40, 20);
      this.label48.Text = "lines";
      // 
      // label49
      // 
      this.label49.Location = new System.Drawing.Point(12, 156);
      this.label49.Name = "label49";
      this.label49.Size = new System.Drawing.Size(40, 20);
      this.label49.Text = "Font:";
      // 
      // txtFontName
      // 
      this.txtFontName.Location = new System.Drawing.Point(52, 154);
      this.txtFontName.Name = "txtFontName";
      this.txtFontName.Size = new System.Drawing.Size(112, 20);
      // 
      // txtFontSize
      // 
      this.txtFontSize.Location = new System.Drawing.Point(168, 154);
      this.txtFontSize.Name = "txtFontSize";
      this.txtFontSize.Size = new System.Drawing.Size(32, 20);
      // 
      // btnSetFont
      // 
      this.btnSetFont.Location = new System.Drawing.Point(204, 152);
      this.btnSetFont.Name = "btnSetFont";
      this.btnSetFont.Size = new System.Drawing.Size(56, 24);
      this.btnSetFont.Text = "Font...";
      this.btnSetFont.Click += new System.EventHandler(this.btnSetFont_Click);
      // 
      // tabUsers
      // 
      this.tabUsers.Controls.Add(this.listView1);
      this.tabUsers.Controls.Add(this.label20);
      this.tabUsers.Controls.Add(this.lblRecords);
      this.tabUsers.Controls.Add(this.btnAddUsers);
      this.tabUsers.Controls.Add(this.btnModifyUser);
      this.tabUsers.Controls.Add(this.btnDeleteUser);
      this.tabUsers.Controls.Add(this.chkUserNoConfirm);
      this.tabUsers.Controls.Add(this.btnReloadUsers);
      this.tabUsers.Controls.Add(this.btnFilterUsers);
      this.tabUsers.Controls.Add(this.groupBox3);
      this.tabUsers.Name = "tabUsers";
      this.tabUsers.Text = "Users";
      // 
      // listView1
      // 
      this.listView1.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.Account,
        this.Priv,
        this.Status,
        this.StatusDate});
      this.listView1.FullRowSelect = true;
      this.listView1.HideSelection = false;
      this.listView1.Location = new System.Drawing.Point(8, 8);
      this.listView1.Name = "listView1";
      this.listView1.Size = new System.Drawing.Size(416, 280);
      this.listView1.View = System.Windows.Forms.View.Details;
      // 
      // Account
      // 
      this.Account.Text = "Account";
      this.Account.Width = 120;
      // 
      // Priv
      // 
      this.Priv.Text = "Priv";
      this.Priv.Width = 100;
      // 
      // Status
      // 
      this.Status.Text = "Status";
      this.Status.Width = 80;
      // 
      // StatusDate
      // 
      this.StatusDate.Text = "Status date";
      this.StatusDate.Width = 110;
      // 
      // label20
      // 
      this.label20.Location = new System.Drawing.Point(8, 296);
      this.label20.Name = "label20";
      this.label20.Size = new System.Drawing.Size(56, 20);
      this.label20.Text = "Records:";
      // 
      // lblRecords
      // 
      this.lblRecords.Location = new System.Drawing.Point(64, 296);
      this.lblRecords.Name = "lblRecords";
      this.lblRecords.Size = new System.Drawing.Size(64, 20);
      this.lblRecords.Text = "0";
      // 
      // btnAddUsers
      // 
      this.btnAddUsers.Location = new System.Drawing.Point(432, 8);
      this.btnAddUsers.Name = "btnAddUsers";
      this.btnAddUsers.Size = new System.Drawing.Size(128, 24);
      this.btnAddUsers.Text = "Add...";
      this.btnAddUsers.Click += new System.EventHandler(this.btnAddUsers_Click);
      // 
      // btnModifyUser
      // 
      this.btnModifyUser.Location = new System.Drawing.Point(432, 36);
      this.btnModifyUser.Name = "btnModifyUser";
      this.btnModifyUser.Size = new System.Drawing.Size(128, 24);
      this.btnModifyUser.Text = "Modify...";
      this.btnModifyUser.Click += new System.EventHandler(this.btnModifyUser_Click);
      // 
      // btnDeleteUser
      // 
      this.btnDeleteUser.Location = new System.Drawing.Point(432, 64);
      this.btnDeleteUser.Name = "btnDeleteUser";
      this.btnDeleteUser.Size = new System.Drawing.Size(128, 24);
      this.btnDeleteUser.Text = "Delete";
      this.btnDeleteUser.Click += new System.EventHandler(this.btnDeleteUser_Click);
      // 
      // chkUserNoConfirm
      // 
      this.chkUserNoConfirm.Location = new System.Drawing.Point(432, 92);
      this.chkUserNoConfirm.Name = "chkUserNoConfirm";
      this.chkUserNoConfirm.Size = new System.Drawing.Size(128, 24);
      this.chkUserNoConfirm.Text = "Delete without asking";
      // 
      // btnReloadUsers
      // 
      this.btnReloadUsers.Location = new System.Drawing.Point(432, 132);
      this.btnReloadUsers.Name = "btnReloadUsers";
      this.btnReloadUsers.Size = new System.Drawing.Size(128, 24);
      this.btnReloadUsers.Text = "Reload list";
      this.btnReloadUsers.Click += new System.EventHandler(this.btnReloadUsers_Click);
      // 
      // btnFilterUsers
      // 
      this.btnFilterUsers.Location = new System.Drawing.Point(432, 160);
      this.btnFilterUsers.Name = "btnFilterUsers";
      this.btnFilterUsers.Size = new System.Drawing.Size(128, 24);
      this.btnFilterUsers.Text = "Filter...";
      this.btnFilterUsers.Click += new System.EventHandler(this.btnFilterUsers_Click);
      // 
      // groupBox3
      // 
      this.groupBox3.Controls.Add(this.label17);
      this.groupBox3.Controls.Add(this.lblAcctFilter);
      this.groupBox3.Controls.Add(this.label19);
      this.groupBox3.Controls.Add(this.lblPrivFilter);
      this.groupBox3.Controls.Add(this.label18);
      this.groupBox3.Controls.Add(this.lblStatusFilter);
      this.groupBox3.Location = new System.Drawing.Point(432, 192);
      this.groupBox3.Name = "groupBox3";
      this.groupBox3.Size = new System.Drawing.Size(128, 96);
      this.groupBox3.Text = "Filter";
      // 
      // label17
      // 
      this.label17.Location = new System.Drawing.Point(8, 20);
      this.label17.Name = "label17";
      this.label17.Size = new System.Drawing.Size(48, 16);
      this.label17.Text = "Account";
      // 
      // lblAcctFilter
      // 
      this.lblAcctFilter.Location = new System.Drawing.Point(56, 20);
      this.lblAcctFilter.Name = "lblAcctFilter";
      this.lblAcctFilter.Size = new System.Drawing.Size(64, 16);
      this.lblAcctFilter.Text = "%";
      // 
      // label19
      // 
      this.label19.Location = new System.Drawing.Point(8, 44);
      this.label19.Name = "label19";
      this.label19.Size = new System.Drawing.Size(48, 16);
      this.label19.Text = "Priv";
      // 
      // lblPrivFilter
      // 
      this.lblPrivFilter.Location = new System.Drawing.Point(56, 44);
      this.lblPrivFilter.Name = "lblPrivFilter";
      this.lblPrivFilter.Size = new System.Drawing.Size(64, 16);
      this.lblPrivFilter.Text = "%";
      // 
      // label18
      // 
      this.label18.Location = new System.Drawing.Point(8, 68);
      this.label18.Name = "label18";
      this.label18.Size = new System.Drawing.Size(48, 16);
      this.label18.Text = "Status";
      // 
      // lblStatusFilter
      // 
      this.lblStatusFilter.Location = new System.Drawing.Point(56, 68);
      this.lblStatusFilter.Name = "lblStatusFilter";
      this.lblStatusFilter.Size = new System.Drawing.Size(64, 16);
      this.lblStatusFilter.Text = "%";
      // 
      // tabModeration
      // 
      this.tabModeration.Controls.Add(this.chkProxy);
      this.tabModeration.Controls.Add(this.chkUnbanScanEnable);
      this.tabModeration.Controls.Add(this.txtUnbanScanInterval);
      this.tabModeration.Controls.Add(this.label46);
      this.tabModeration.Controls.Add(this.label47);
      this.tabModeration.Controls.Add(this.groupBox5);
      this.tabModeration.Name = "tabModeration";
      this.tabModeration.Text = "Moderation";
      // 
      // chkProxy
      // 
      this.chkProxy.Location = new System.Drawing.Point(8, 8);
      this.chkProxy.Name = "chkProxy";
      this.chkProxy.Size = new System.Drawing.Size(300, 24);
      this.chkProxy.Text = "Moderate by proxy";
      // 
      // chkUnbanScanEnable
      // 
      this.chkUnbanScanEnable.Location = new System.Drawing.Point(8, 36);
      this.chkUnbanScanEnable.Name = "chkUnbanScanEnable";
      this.chkUnbanScanEnable.Size = new System.Drawing.Size(240, 24);
      this.chkUnbanScanEnable.Text = "Scan for registration unbans every";
      this.chkUnbanScanEnable.CheckedChanged += new System.EventHandler(this.chkUnbanScanEnable_CheckedChanged);
      // 
      // txtUnbanScanInterval
      // 
      this.txtUnbanScanInterval.Location = new System.Drawing.Point(248, 38);
      this.txtUnbanScanInterval.Name = "txtUnbanScanInterval";
      this.txtUnbanScanInterval.Size = new System.Drawing.Size(40, 20);
      // 
      // label46
      // 
      this.label46.Location = new System.Drawing.Point(292, 40);
      this.label46.Name = "label46";
      this.label46.Size = new System.Drawing.Size(60, 20);
      this.label46.Text = "minutes";
      // 
      // label47
      // 
      this.label47.Location = new System.Drawing.Point(24, 64);
      this.label47.Name = "label47";
      this.label47.Size = new System.Drawing.Size(400, 20);
      this.label47.Text = "The scan runs only while the bot has operator status.";
      // 
      // groupBox5
      // 
      this.groupBox5.Controls.Add(this.lvProxy);
      this.groupBox5.Controls.Add(this.btnProxyAdd);
      this.groupBox5.Controls.Add(this.btnProxyModify);
      this.groupBox5.Controls.Add(this.btnProxyDelete);
      this.groupBox5.Location = new System.Drawing.Point(8, 92);
      this.groupBox5.Name = "groupBox5";
      this.groupBox5.Size = new System.Drawing.Size(552, 216);
      this.groupBox5.Text = "Proxy moderators";
      // 
      // lvProxy
      // 
      this.lvProxy.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeader1,
        this.CmdPrefix,
        this.Kick,
        this.Strike,
        this.Ban});
      this.lvProxy.FullRowSelect = true;
      this.lvProxy.HideSelection = false;
      this.lvProxy.Location = new System.Drawing.Point(8, 20);
      this.lvProxy.Name = "lvProxy";
      this.lvProxy.Size = new System.Drawing.Size(424, 184);
      this.lvProxy.View = System.Windows.Forms.View.Details;
      // 
      // columnHeader1
      // 
      this.columnHeader1.Text = "Account";
      this.columnHeader1.Width = 120;
      // 
      // CmdPrefix
      // 
      this.CmdPrefix.Text = "Prefix";
      this.CmdPrefix.Width = 48;
      // 
      // Kick
      // 
      this.Kick.Text = "Kick";
      this.Kick.Width = 80;
      // 
      // Strike
      // 
      this.Strike.Text = "Strike";
      this.Strike.Width = 80;
      // 
      // Ban
      // 
      this.Ban.Text = "Ban";
      this.Ban.Width = 80;
      // 
      // btnProxyAdd
      // 
      this.btnProxyAdd.Location = new System.Drawing.Point(440, 20);
      this.btnProxyAdd.Name = "btnProxyAdd";
      this.btnProxyAdd.Size = new System.Drawing.Size(104, 24);
      this.btnProxyAdd.Text = "Add...";
      this.btnProxyAdd.Click += new System.EventHandler(this.btnProxyAdd_Click);
      // 
      // btnProxyModify
      // 
      this.btnProxyModify.Location = new System.Drawing.Point(440, 48);
      this.btnProxyModify.Name = "btnProxyModify";
      this.btnProxyModify.Size = new System.Drawing.Size(104, 24);
      this.btnProxyModify.Text = "Modify...";
      this.btnProxyModify.Click += new System.EventHandler(this.btnProxyModify_Click);
      // 
      // btnProxyDelete
      // 
      this.btnProxyDelete.Location = new System.Drawing.Point(440, 76);
      this.btnProxyDelete.Name = "btnProxyDelete";
      this.btnProxyDelete.Size = new System.Drawing.Size(104, 24);
      this.btnProxyDelete.Text = "Delete";
      this.btnProxyDelete.Click += new System.EventHandler(this.btnProxyDelete_Click);
      // 
      // tab8Ball
      // 
      this.tab8Ball.Controls.Add(this.lv8Ball);
      this.tab8Ball.Controls.Add(this.label13);
      this.tab8Ball.Controls.Add(this.txtSaying);
      this.tab8Ball.Controls.Add(this.btnAddNewSaying);
      this.tab8Ball.Controls.Add(this.btnDeleteSaying);
      this.tab8Ball.Name = "tab8Ball";
      this.tab8Ball.Text = "8 Ball";
      this.tab8Ball.Click += new System.EventHandler(this.tab8Ball_Click);
      // 
      // lv8Ball
      // 
      this.lv8Ball.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeader2});
      this.lv8Ball.FullRowSelect = true;
      this.lv8Ball.HideSelection = false;
      this.lv8Ball.Location = new System.Drawing.Point(8, 8);
      this.lv8Ball.Name = "lv8Ball";
      this.lv8Ball.Size = new System.Drawing.Size(552, 240);
      this.lv8Ball.View = System.Windows.Forms.View.Details;
      // 
      // columnHeader2
      // 
      this.columnHeader2.Text = "Saying";
      this.columnHeader2.Width = 520;
      // 
      // label13
      // 
      this.label13.Location = new System.Drawing.Point(8, 260);
      this.label13.Name = "label13";
      this.label13.Size = new System.Drawing.Size(80, 20);
      this.label13.Text = "New saying:";
      // 
      // txtSaying
      // 
      this.txtSaying.Location = new System.Drawing.Point(88, 258);
      this.txtSaying.MaxLength = 100;
      this.txtSaying.Name = "txtSaying";
      this.txtSaying.Size = new System.Drawing.Size(296, 20);
      // 
      // btnAddNewSaying
      // 
      this.btnAddNewSaying.Location = new System.Drawing.Point(392, 256);
      this.btnAddNewSaying.Name = "btnAddNewSaying";
      this.btnAddNewSaying.Size = new System.Drawing.Size(80, 24);
      this.btnAddNewSaying.Text = "Add";
      this.btnAddNewSaying.Click += new System.EventHandler(this.btnAddNewSaying_Click);
      // 
      // btnDeleteSaying
      // 
      this.btnDeleteSaying.Location = new System.Drawing.Point(480, 256);
      this.btnDeleteSaying.Name = "btnDeleteSaying";
      this.btnDeleteSaying.Size = new System.Drawing.Size(80, 24);
      this.btnDeleteSaying.Text = "Delete";
      this.btnDeleteSaying.Click += new System.EventHandler(this.btnDeleteSaying_Click);
      // 
      // tabPage3
      // 
      this.tabPage3.Controls.Add(this.groupBox6);
      this.tabPage3.Name = "tabPage3";
      this.tabPage3.Text = "Auto Responses";
      // 
      // groupBox6
      // 
      this.groupBox6.Controls.Add(this.lvAutoResponse);
      this.groupBox6.Controls.Add(this.btnAutoRespAdd);
      this.groupBox6.Controls.Add(this.btnAutoRespModify);
      this.groupBox6.Controls.Add(this.btnAutoRespDelete);
      this.groupBox6.Location = new System.Drawing.Point(8, 8);
      this.groupBox6.Name = "groupBox6";
      this.groupBox6.Size = new System.Drawing.Size(552, 300);
      this.groupBox6.Text = "Auto-responses to talk";
      // 
      // lvAutoResponse
      // 
      this.lvAutoResponse.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.keyword,
        this.whisper,
        this.message,
        this.command,
        this.enabled});
      this.lvAutoResponse.FullRowSelect = true;
      this.lvAutoResponse.HideSelection = false;
      this.lvAutoResponse.Location = new System.Drawing.Point(8, 20);
      this.lvAutoResponse.Name = "lvAutoResponse";
      this.lvAutoResponse.Size = new System.Drawing.Size(424, 272);
      this.lvAutoResponse.View = System.Windows.Forms.View.Details;
      // 
      // keyword
      // 
      this.keyword.Text = "Keyword";
      this.keyword.Width = 96;
      // 
      // whisper
      // 
      this.whisper.Text = "Whisper";
      this.whisper.Width = 56;
      // 
      // message
      // 
      this.message.Text = "Message";
      this.message.Width = 150;
      // 
      // command
      // 
      this.command.Text = "Command";
      this.command.Width = 60;
      // 
      // enabled
      // 
      this.enabled.Text = "Enabled";
      this.enabled.Width = 56;
      // 
      // btnAutoRespAdd
      // 
      this.btnAutoRespAdd.Location = new System.Drawing.Point(440, 20);
      this.btnAutoRespAdd.Name = "btnAutoRespAdd";
      this.btnAutoRespAdd.Size = new System.Drawing.Size(104, 24);
      this.btnAutoRespAdd.Text = "Add...";
      this.btnAutoRespAdd.Click += new System.EventHandler(this.btnAutoRespAdd_Click);
      // 
      // btnAutoRespModify
      // 
      this.btnAutoRespModify.Location = new System.Drawing.Point(440, 48);
      this.btnAutoRespModify.Name = "btnAutoRespModify";
      this.btnAutoRespModify.Size = new System.Drawing.Size(104, 24);
      this.btnAutoRespModify.Text = "Modify...";
      this.btnAutoRespModify.Click += new System.EventHandler(this.btnAutoRespModify_Click);
      // 
      // btnAutoRespDelete
      // 
      this.btnAutoRespDelete.Location = new System.Drawing.Point(440, 76);
      this.btnAutoRespDelete.Name = "btnAutoRespDelete";
      this.btnAutoRespDelete.Size = new System.Drawing.Size(104, 24);
      this.btnAutoRespDelete.Text = "Delete";
      this.btnAutoRespDelete.Click += new System.EventHandler(this.btnAutoRespDelete_Click);
      // 
      // tabCommandConfig
      // 
      this.tabCommandConfig.Controls.Add(this.lvCmd);
      this.tabCommandConfig.Controls.Add(this.label25);
      this.tabCommandConfig.Controls.Add(this.btnAddCommand);
      this.tabCommandConfig.Controls.Add(this.btnModifyCmd);
      this.tabCommandConfig.Controls.Add(this.btnDeleteCommand);
      this.tabCommandConfig.Name = "tabCommandConfig";
      this.tabCommandConfig.Text = "Commands";
      // 
      // lvCmd
      // 
      this.lvCmd.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeader3,
        this.columnHeader12,
        this.columnHeader8,
        this.columnHeader9,
        this.columnHeader10,
        this.columnHeader11});
      this.lvCmd.FullRowSelect = true;
      this.lvCmd.HideSelection = false;
      this.lvCmd.Location = new System.Drawing.Point(8, 8);
      this.lvCmd.Name = "lvCmd";
      this.lvCmd.Size = new System.Drawing.Size(552, 260);
      this.lvCmd.View = System.Windows.Forms.View.Details;
      this.lvCmd.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.lvCmd_ColumnClick);
      // 
      // columnHeader3
      // 
      this.columnHeader3.Text = "Command";
      this.columnHeader3.Width = 90;
      // 
      // columnHeader12
      // 
      this.columnHeader12.Text = "Level";
      this.columnHeader12.Width = 80;
      // 
      // columnHeader8
      // 
      this.columnHeader8.Text = "Enabled";
      this.columnHeader8.Width = 56;
      // 
      // columnHeader9
      // 
      this.columnHeader9.Text = "Help";
      this.columnHeader9.Width = 180;
      // 
      // columnHeader10
      // 
      this.columnHeader10.Text = "Trigger";
      this.columnHeader10.Width = 64;
      // 
      // columnHeader11
      // 
      this.columnHeader11.Text = "Output";
      this.columnHeader11.Width = 64;
      // 
      // label25
      // 
      this.label25.Location = new System.Drawing.Point(8, 280);
      this.label25.Name = "label25";
      this.label25.Size = new System.Drawing.Size(280, 20);
      this.label25.Text = "Click a column heading to sort the list.";
      // 
      // btnAddCommand
      // 
      this.btnAddCommand.Location = new System.Drawing.Point(304, 276);
      this.btnAddCommand.Name = "btnAddCommand";
      this.btnAddCommand.Size = new System.Drawing.Size(80, 24);
      this.btnAddCommand.Text = "Add...";
      this.btnAddCommand.Click += new System.EventHandler(this.btnAddCommand_Click);
      // 
      // btnModifyCmd
      // 
      this.btnModifyCmd.Location = new System.Drawing.Point(392, 276);
      this.btnModifyCmd.Name = "btnModifyCmd";
      this.btnModifyCmd.Size = new System.Drawing.Size(80, 24);
      this.btnModifyCmd.Text = "Modify...";
      this.btnModifyCmd.Click += new System.EventHandler(this.btnModifyCmd_Click);
      // 
      // btnDeleteCommand
      // 
      this.btnDeleteCommand.Location = new System.Drawing.Point(480, 276);
      this.btnDeleteCommand.Name = "btnDeleteCommand";
      this.btnDeleteCommand.Size = new System.Drawing.Size(80, 24);
      this.btnDeleteCommand.Text = "Delete";
      this.btnDeleteCommand.Click += new System.EventHandler(this.btnDeleteCommand_Click);
      // 
      // tabPriv
      // 
      this.tabPriv.Controls.Add(this.label23);
      this.tabPriv.Controls.Add(this.lvPrivs);
      this.tabPriv.Controls.Add(this.label21);
      this.tabPriv.Controls.Add(this.txtPrivLevelEdit);
      this.tabPriv.Controls.Add(this.label22);
      this.tabPriv.Controls.Add(this.txtPrivDescEdit);
      this.tabPriv.Controls.Add(this.label33);
      this.tabPriv.Controls.Add(this.txtGreeting);
      this.tabPriv.Controls.Add(this.chkGreetingWhisper);
      this.tabPriv.Controls.Add(this.label24);
      this.tabPriv.Controls.Add(this.btnAddPriv);
      this.tabPriv.Controls.Add(this.btnModPriv);
      this.tabPriv.Controls.Add(this.btnDeletePriv);
      this.tabPriv.Controls.Add(this.chkGreetings);
      this.tabPriv.Name = "tabPriv";
      this.tabPriv.Text = "Ranks";
      // 
      // label23
      // 
      this.label23.Location = new System.Drawing.Point(8, 8);
      this.label23.Name = "label23";
      this.label23.Size = new System.Drawing.Size(264, 20);
      this.label23.Text = "Double-click a rank to edit it.";
      // 
      // lvPrivs
      // 
      this.lvPrivs.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeader13,
        this.columnHeader14});
      this.lvPrivs.FullRowSelect = true;
      this.lvPrivs.HideSelection = false;
      this.lvPrivs.Location = new System.Drawing.Point(8, 28);
      this.lvPrivs.MultiSelect = false;
      this.lvPrivs.Name = "lvPrivs";
      this.lvPrivs.Size = new System.Drawing.Size(264, 280);
      this.lvPrivs.View = System.Windows.Forms.View.Details;
      this.lvPrivs.ItemActivate += new System.EventHandler(this.lvPrivs_ItemActivate);
      // 
      // columnHeader13
      // 
      this.columnHeader13.Text = "Level";
      this.columnHeader13.Width = 56;
      // 
      // columnHeader14
      // 
      this.columnHeader14.Text = "Description";
      this.columnHeader14.Width = 180;
      // 
      // label21
      // 
      this.label21.Location = new System.Drawing.Point(280, 30);
      this.label21.Name = "label21";
      this.label21.Size = new System.Drawing.Size(80, 20);
      this.label21.Text = "Level:";
      // 
      // txtPrivLevelEdit
      // 
      this.txtPrivLevelEdit.Location = new System.Drawing.Point(360, 28);
      this.txtPrivLevelEdit.Name = "txtPrivLevelEdit";
      this.txtPrivLevelEdit.Size = new System.Drawing.Size(64, 20);
      // 
      // label22
      // 
      this.label22.Location = new System.Drawing.Point(280, 58);
      this.label22.Name = "label22";
      this.label22.Size = new System.Drawing.Size(80, 20);
      this.label22.Text = "Description:";
      // 
      // txtPrivDescEdit
      // 
      this.txtPrivDescEdit.Location = new System.Drawing.Point(360, 56);
      this.txtPrivDescEdit.MaxLength = 30;
      this.txtPrivDescEdit.Name = "txtPrivDescEdit";
      this.txtPrivDescEdit.Size = new System.Drawing.Size(200, 20);
      // 
      // label33
      // 
      this.label33.Location = new System.Drawing.Point(280, 86);
      this.label33.Name = "label33";
      this.label33.Size = new System.Drawing.Size(80, 20);
      this.label33.Text = "Greeting:";
      // 
      // txtGreeting
      // 
      this.txtGreeting.Location = new System.Drawing.Point(360, 84);
      this.txtGreeting.MaxLength = 100;
      this.txtGreeting.Multiline = true;
      this.txtGreeting.Name = "txtGreeting";
      this.txtGreeting.Size = new System.Drawing.Size(200, 64);
      this.txtGreeting.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtGreeting_KeyPress);
      // 
      // chkGreetingWhisper
      // 
      this.chkGreetingWhisper.Location = new System.Drawing.Point(360, 152);
      this.chkGreetingWhisper.Name = "chkGreetingWhisper";
      this.chkGreetingWhisper.Size = new System.Drawing.Size(200, 24);
      this.chkGreetingWhisper.Text = "Whisper the greeting";
      // 
      // label24
      // 
      this.label24.Location = new System.Drawing.Point(280, 180);
      this.label24.Name = "label24";
      this.label24.Size = new System.Drawing.Size(280, 32);
      this.label24.Text = "In a greeting, %a stands for the account name and %c for the command prefix.";
      // 
      // btnAddPriv
      // 
      this.btnAddPriv.Location = new System.Drawing.Point(360, 216);
      this.btnAddPriv.Name = "btnAddPriv";
      this.btnAddPriv.Size = new System.Drawing.Size(64, 24);
      this.btnAddPriv.Text = "Add";
      this.btnAddPriv.Click += new System.EventHandler(this.btnAddPriv_Click);
      // 
      // btnModPriv
      // 
      this.btnModPriv.Location = new System.Drawing.Point(428, 216);
      this.btnModPriv.Name = "btnModPriv";
      this.btnModPriv.Size = new System.Drawing.Size(64, 24);
      this.btnModPriv.Text = "Modify";
      this.btnModPriv.Click += new System.EventHandler(this.btnModPriv_Click);
      // 
      // btnDeletePriv
      // 
      this.btnDeletePriv.Location = new System.Drawing.Point(496, 216);
      this.btnDeletePriv.Name = "btnDeletePriv";
      this.btnDeletePriv.Size = new System.Drawing.Size(64, 24);
      this.btnDeletePriv.Text = "Delete";
      this.btnDeletePriv.Click += new System.EventHandler(this.btnDeletePriv_Click);
      // 
      // chkGreetings
      // 
      this.chkGreetings.Location = new System.Drawing.Point(280, 260);
      this.chkGreetings.Name = "chkGreetings";
      this.chkGreetings.Size = new System.Drawing.Size(280, 24);
      this.chkGreetings.Text = "Greet users on join by rank";
      // 
      // tabStrikes
      // 
      this.tabStrikes.Controls.Add(this.label26);
      this.tabStrikes.Controls.Add(this.lvStrikes);
      this.tabStrikes.Controls.Add(this.groupBox7);
      this.tabStrikes.Controls.Add(this.groupBox8);
      this.tabStrikes.Controls.Add(this.btnAddStrike);
      this.tabStrikes.Controls.Add(this.btnModifyStrike);
      this.tabStrikes.Controls.Add(this.btnDeleteStrike);
      this.tabStrikes.Controls.Add(this.label30);
      this.tabStrikes.Controls.Add(this.txtStrikeCheckInterval);
      this.tabStrikes.Controls.Add(this.label31);
      this.tabStrikes.Controls.Add(this.label32);
      this.tabStrikes.Name = "tabStrikes";
      this.tabStrikes.Text = "Strikes";
      // 
      // label26
      // 
      this.label26.Location = new System.Drawing.Point(8, 8);
      this.label26.Name = "label26";
      this.label26.Size = new System.Drawing.Size(552, 20);
      this.label26.Text = "Length of each strike, kept in minutes. Double-click a strike to edit it.";
      // 
      // lvStrikes
      // 
      this.lvStrikes.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeader15,
        this.columnHeader16});
      this.lvStrikes.FullRowSelect = true;
      this.lvStrikes.HideSelection = false;
      this.lvStrikes.Location = new System.Drawing.Point(8, 32);
      this.lvStrikes.MultiSelect = false;
      this.lvStrikes.Name = "lvStrikes";
      this.lvStrikes.Size = new System.Drawing.Size(200, 232);
      this.lvStrikes.View = System.Windows.Forms.View.Details;
      this.lvStrikes.ItemActivate += new System.EventHandler(this.lvStrikes_ItemActivate);
      // 
      // columnHeader15
      // 
      this.columnHeader15.Text = "Strike";
      this.columnHeader15.Width = 56;
      // 
      // columnHeader16
      // 
      this.columnHeader16.Text = "Minutes";
      this.columnHeader16.Width = 120;
      // 
      // groupBox7
      // 
      this.groupBox7.Controls.Add(this.txtStrikeLength);
      this.groupBox7.Controls.Add(this.rdoMinutes);
      this.groupBox7.Controls.Add(this.rdoHours);
      this.groupBox7.Controls.Add(this.rdoDays);
      this.groupBox7.Location = new System.Drawing.Point(216, 32);
      this.groupBox7.Name = "groupBox7";
      this.groupBox7.Size = new System.Drawing.Size(168, 120);
      this.groupBox7.Text = "Length";
      // 
      // txtStrikeLength
      // 
      this.txtStrikeLength.Location = new System.Drawing.Point(8, 20);
      this.txtStrikeLength.Name = "txtStrikeLength";
      this.txtStrikeLength.Size = new System.Drawing.Size(80, 20);
      this.txtStrikeLength.TextChanged += new System.EventHandler(this.txtStrikeLength_TextChanged);
      // 
      // rdoMinutes
      // 
      this.rdoMinutes.Checked = true;
      this.rdoMinutes.Location = new System.Drawing.Point(8, 44);
      this.rdoMinutes.Name = "rdoMinutes";
      this.rdoMinutes.Size = new System.Drawing.Size(150, 24);
      this.rdoMinutes.Text = "Minutes";
      this.rdoMinutes.CheckedChanged += new System.EventHandler(this.rdoMinutes_CheckedChanged);
      // 
      // rdoHours
      // 
      this.rdoHours.Location = new System.Drawing.Point(8, 68);
      this.rdoHours.Name = "rdoHours";
      this.rdoHours.Size = new System.Drawing.Size(150, 24);
      this.rdoHours.Text = "Hours";
      this.rdoHours.CheckedChanged += new System.EventHandler(this.rdoHours_CheckedChanged);
      // 
      // rdoDays
      // 
      this.rdoDays.Location = new System.Drawing.Point(8, 92);
      this.rdoDays.Name = "rdoDays";
      this.rdoDays.Size = new System.Drawing.Size(150, 24);
      this.rdoDays.Text = "Days";
      this.rdoDays.CheckedChanged += new System.EventHandler(this.rdoDays_CheckedChanged);
      // 
      // groupBox8
      // 
      this.groupBox8.Controls.Add(this.label27);
      this.groupBox8.Controls.Add(this.lblDays);
      this.groupBox8.Controls.Add(this.label28);
      this.groupBox8.Controls.Add(this.lblHours);
      this.groupBox8.Controls.Add(this.label29);
      this.groupBox8.Controls.Add(this.lblMinutes);
      this.groupBox8.Location = new System.Drawing.Point(392, 32);
      this.groupBox8.Name = "groupBox8";
      this.groupBox8.Size = new System.Drawing.Size(168, 120);
      this.groupBox8.Text = "Equals";
      // 
      // label27
      // 
      this.label27.Location = new System.Drawing.Point(8, 24);
      this.label27.Name = "label27";
      this.label27.Size = new System.Drawing.Size(56, 20);
      this.label27.Text = "Days:";
      // 
      // lblDays
      // 
      this.lblDays.Location = new System.Drawing.Point(64, 24);
      this.lblDays.Name = "lblDays";
      this.lblDays.Size = new System.Drawing.Size(96, 20);
      this.lblDays.Text = "0";
      // 
      // label28
      // 
      this.label28.Location = new System.Drawing.Point(8, 52);
      this.label28.Name = "label28";
      this.label28.Size = new System.Drawing.Size(56, 20);
      this.label28.Text = "Hours:";
      // 
      // lblHours
      // 
      this.lblHours.Location = new System.Drawing.Point(64, 52);
      this.lblHours.Name = "lblHours";
      this.lblHours.Size = new System.Drawing.Size(96, 20);
      this.lblHours.Text = "0";
      // 
      // label29
      // 
      this.label29.Location = new System.Drawing.Point(8, 80);
      this.label29.Name = "label29";
      this.label29.Size = new System.Drawing.Size(56, 20);
      this.label29.Text = "Minutes:";
      // 
      // lblMinutes
      // 
      this.lblMinutes.Location = new System.Drawing.Point(64, 80);
      this.lblMinutes.Name = "lblMinutes";
      this.lblMinutes.Size = new System.Drawing.Size(96, 20);
      this.lblMinutes.Text = "0";
      // 
      // btnAddStrike
      // 
      this.btnAddStrike.Location = new System.Drawing.Point(216, 160);
      this.btnAddStrike.Name = "btnAddStrike";
      this.btnAddStrike.Size = new System.Drawing.Size(80, 24);
      this.btnAddStrike.Text = "Add";
      this.btnAddStrike.Click += new System.EventHandler(this.btnAddStrike_Click);
      // 
      // btnModifyStrike
      // 
      this.btnModifyStrike.Location = new System.Drawing.Point(304, 160);
      this.btnModifyStrike.Name = "btnModifyStrike";
      this.btnModifyStrike.Size = new System.Drawing.Size(80, 24);
      this.btnModifyStrike.Text = "Modify";
      this.btnModifyStrike.Click += new System.EventHandler(this.btnModifyStrike_Click);
      // 
      // btnDeleteStrike
      // 
      this.btnDeleteStrike.Location = new System.Drawing.Point(392, 160);
      this.btnDeleteStrike.Name = "btnDeleteStrike";
      this.btnDeleteStrike.Size = new System.Drawing.Size(80, 24);
      this.btnDeleteStrike.Text = "Delete";
      this.btnDeleteStrike.Click += new System.EventHandler(this.btnDeleteStrike_Click);
      // 
      // label30
      // 
      this.label30.Location = new System.Drawing.Point(216, 204);
      this.label30.Name = "label30";
      this.label30.Size = new System.Drawing.Size(152, 20);
      this.label30.Text = "Check strike expiry every";
      // 
      // txtStrikeCheckInterval
      // 
      this.txtStrikeCheckInterval.Location = new System.Drawing.Point(368, 202);
      this.txtStrikeCheckInterval.Name = "txtStrikeCheckInterval";
      this.txtStrikeCheckInterval.Size = new System.Drawing.Size(40, 20);
      // 
      // label31
      // 
      this.label31.Location = new System.Drawing.Point(412, 204);
      this.label31.Name = "label31";
      this.label31.Size = new System.Drawing.Size(60, 20);
      this.label31.Text = "minutes";
      // 
      // label32
      // 
      this.label32.Location = new System.Drawing.Point(216, 228);
      this.label32.Name = "label32";
      this.label32.Size = new System.Drawing.Size(344, 20);
      this.label32.Text = "0 means every 10 minutes.";
      // 
      // tabDBInfo
      // 
      this.tabDBInfo.Controls.Add(this.groupBox9);
      this.tabDBInfo.Controls.Add(this.dfdf);
      this.tabDBInfo.Controls.Add(this.label40);
      this.tabDBInfo.Controls.Add(this.btnCompact);
      this.tabDBInfo.Name = "tabDBInfo";
      this.tabDBInfo.Text = "Database";
      // 
      // groupBox9
      // 
      this.groupBox9.Controls.Add(this.rdoLocalDb);
      this.groupBox9.Controls.Add(this.rdoMySqlDb);
      this.groupBox9.Controls.Add(this.rdoSqlServerDb);
      this.groupBox9.Location = new System.Drawing.Point(8, 8);
      this.groupBox9.Name = "groupBox9";
      this.groupBox9.Size = new System.Drawing.Size(200, 112);
      this.groupBox9.Text = "Database type";
      // 
      // rdoLocalDb
      // 
      this.rdoLocalDb.Location = new System.Drawing.Point(12, 20);
      this.rdoLocalDb.Name = "rdoLocalDb";
      this.rdoLocalDb.Size = new System.Drawing.Size(176, 24);
      this.rdoLocalDb.Text = "Local database file";
      // 
      // rdoMySqlDb
      // 
      this.rdoMySqlDb.Location = new System.Drawing.Point(12, 48);
      this.rdoMySqlDb.Name = "rdoMySqlDb";
      this.rdoMySqlDb.Size = new System.Drawing.Size(176, 24);
      this.rdoMySqlDb.Text = "MySQL";
      // 
      // rdoSqlServerDb
      // 
      this.rdoSqlServerDb.Location = new System.Drawing.Point(12, 76);
      this.rdoSqlServerDb.Name = "rdoSqlServerDb";
      this.rdoSqlServerDb.Size = new System.Drawing.Size(176, 24);
      this.rdoSqlServerDb.Text = "SQL Server";
      // 
      // dfdf
      // 
      this.dfdf.Controls.Add(this.label35);
      this.dfdf.Controls.Add(this.txtMySQLIp);
      this.dfdf.Controls.Add(this.label36);
      this.dfdf.Controls.Add(this.txtMySQLDb);
      this.dfdf.Controls.Add(this.label37);
      this.dfdf.Controls.Add(this.txtMySQLUser);
      this.dfdf.Controls.Add(this.label38);
      this.dfdf.Controls.Add(this.txtMySQLPassword);
      this.dfdf.Location = new System.Drawing.Point(216, 8);
      this.dfdf.Name = "dfdf";
      this.dfdf.Size = new System.Drawing.Size(344, 140);
      this.dfdf.Text = "MySQL / SQL Server";
      // 
      // label35
      // 
      this.label35.Location = new System.Drawing.Point(12, 24);
      this.label35.Name = "label35";
      this.label35.Size = new System.Drawing.Size(72, 20);
      this.label35.Text = "Server:";
      // 
      // txtMySQLIp
      // 
      this.txtMySQLIp.Location = new System.Drawing.Point(88, 22);
      this.txtMySQLIp.Name = "txtMySQLIp";
      this.txtMySQLIp.Size = new System.Drawing.Size(240, 20);
      // 
      // label36
      // 
      this.label36.Location = new System.Drawing.Point(12, 52);
      this.label36.Name = "label36";
      this.label36.Size = new System.Drawing.Size(72, 20);
      this.label36.Text = "Database:";
      // 
      // txtMySQLDb
      // 
      this.txtMySQLDb.Location = new System.Drawing.Point(88, 50);
      this.txtMySQLDb.Name = "txtMySQLDb";
      this.txtMySQLDb.Size = new System.Drawing.Size(240, 20);
      // 
      // label37
      // 
      this.label37.Location = new System.Drawing.Point(12, 80);
      this.label37.Name = "label37";
      this.label37.Size = new System.Drawing.Size(72, 20);
      this.label37.Text = "User:";
      // 
      // txtMySQLUser
      // 
      this.txtMySQLUser.Location = new System.Drawing.Point(88, 78);
      this.txtMySQLUser.Name = "txtMySQLUser";
      this.txtMySQLUser.Size = new System.Drawing.Size(240, 20);
      // 
      // label38
      // 
      this.label38.Location = new System.Drawing.Point(12, 108);
      this.label38.Name = "label38";
      this.label38.Size = new System.Drawing.Size(72, 20);
      this.label38.Text = "Password:";
      // 
      // txtMySQLPassword
      // 
      this.txtMySQLPassword.Location = new System.Drawing.Point(88, 106);
      this.txtMySQLPassword.Name = "txtMySQLPassword";
      this.txtMySQLPassword.PasswordChar = '*';
      this.txtMySQLPassword.Size = new System.Drawing.Size(240, 20);
      // 
      // label40
      // 
      this.label40.Location = new System.Drawing.Point(8, 168);
      this.label40.Name = "label40";
      this.label40.Size = new System.Drawing.Size(400, 20);
      this.label40.Text = "Compact the local database file:";
      // 
      // btnCompact
      // 
      this.btnCompact.Location = new System.Drawing.Point(8, 192);
      this.btnCompact.Name = "btnCompact";
      this.btnCompact.Size = new System.Drawing.Size(120, 24);
      this.btnCompact.Text = "Compact";
      this.btnCompact.Click += new System.EventHandler(this.btnCompact_Click);
      // 
      // tabLockout
      // 
      this.tabLockout.Controls.Add(this.groupBox10);
      this.tabLockout.Controls.Add(this.groupBox11);
      this.tabLockout.Controls.Add(this.groupBox12);
      this.tabLockout.Name = "tabLockout";
      this.tabLockout.Text = "Lockout";
      // 
      // groupBox10
      // 
      this.groupBox10.Controls.Add(this.chkLockoutEnabled);
      this.groupBox10.Controls.Add(this.label41);
      this.groupBox10.Location = new System.Drawing.Point(8, 8);
      this.groupBox10.Name = "groupBox10";
      this.groupBox10.Size = new System.Drawing.Size(552, 72);
      this.groupBox10.Text = "Lockout mode";
      // 
      // chkLockoutEnabled
      // 
      this.chkLockoutEnabled.Location = new System.Drawing.Point(12, 20);
      this.chkLockoutEnabled.Name = "chkLockoutEnabled";
      this.chkLockoutEnabled.Size = new System.Drawing.Size(240, 24);
      this.chkLockoutEnabled.Text = "Enable lockout";
      // 
      // label41
      // 
      this.label41.Location = new System.Drawing.Point(12, 46);
      this.label41.Name = "label41";
      this.label41.Size = new System.Drawing.Size(528, 20);
      this.label41.Text = "Users at or below the chosen rank are kicked or banned when they join.";
      // 
      // groupBox11
      // 
      this.groupBox11.Controls.Add(this.rdoLockoutKick);
      this.groupBox11.Controls.Add(this.rdoLockoutBan);
      this.groupBox11.Location = new System.Drawing.Point(8, 88);
      this.groupBox11.Name = "groupBox11";
      this.groupBox11.Size = new System.Drawing.Size(160, 76);
      this.groupBox11.Text = "Action";
      // 
      // rdoLockoutKick
      // 
      this.rdoLockoutKick.Location = new System.Drawing.Point(12, 20);
      this.rdoLockoutKick.Name = "rdoLockoutKick";
      this.rdoLockoutKick.Size = new System.Drawing.Size(136, 24);
      this.rdoLockoutKick.Text = "Kick";
      // 
      // rdoLockoutBan
      // 
      this.rdoLockoutBan.Location = new System.Drawing.Point(12, 44);
      this.rdoLockoutBan.Name = "rdoLockoutBan";
      this.rdoLockoutBan.Size = new System.Drawing.Size(136, 24);
      this.rdoLockoutBan.Text = "Ban";
      // 
      // groupBox12
      // 
      this.groupBox12.Controls.Add(this.label34);
      this.groupBox12.Controls.Add(this.cboLockoutPriv);
      this.groupBox12.Controls.Add(this.label39);
      this.groupBox12.Controls.Add(this.txtLockoutMessage);
      this.groupBox12.Location = new System.Drawing.Point(176, 88);
      this.groupBox12.Name = "groupBox12";
      this.groupBox12.Size = new System.Drawing.Size(384, 128);
      this.groupBox12.Text = "Rank and message";
      // 
      // label34
      // 
      this.label34.Location = new System.Drawing.Point(12, 24);
      this.label34.Name = "label34";
      this.label34.Size = new System.Drawing.Size(80, 20);
      this.label34.Text = "Rank:";
      // 
      // cboLockoutPriv
      // 
      this.cboLockoutPriv.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboLockoutPriv.Location = new System.Drawing.Point(96, 22);
      this.cboLockoutPriv.Name = "cboLockoutPriv";
      this.cboLockoutPriv.Size = new System.Drawing.Size(200, 21);
      // 
      // label39
      // 
      this.label39.Location = new System.Drawing.Point(12, 52);
      this.label39.Name = "label39";
      this.label39.Size = new System.Drawing.Size(80, 20);
      this.label39.Text = "Message:";
      // 
      // txtLockoutMessage
      // 
      this.txtLockoutMessage.Location = new System.Drawing.Point(96, 50);
      this.txtLockoutMessage.Multiline = true;
      this.txtLockoutMessage.Name = "txtLockoutMessage";
      this.txtLockoutMessage.Size = new System.Drawing.Size(276, 64);
      this.txtLockoutMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLockoutMessage_KeyPress);
      // 
      // tabClientAccess
      // 
      this.tabClientAccess.Controls.Add(this.label44);
      this.tabClientAccess.Controls.Add(this.groupBox13);
      this.tabClientAccess.Controls.Add(this.groupBox14);
      this.tabClientAccess.Controls.Add(this.groupBox15);
      this.tabClientAccess.Controls.Add(this.groupBox16);
      this.tabClientAccess.Name = "tabClientAccess";
      this.tabClientAccess.Text = "Client Access";
      // 
      // label44
      // 
      this.label44.Location = new System.Drawing.Point(8, 8);
      this.label44.Name = "label44";
      this.label44.Size = new System.Drawing.Size(552, 32);
      this.label44.Text = "Users below the chosen rank who join with a checked client are kicked or banned.";
      // 
      // groupBox13
      // 
      this.groupBox13.Controls.Add(this.chkLockCHAT);
      this.groupBox13.Controls.Add(this.chkLockSTAR);
      this.groupBox13.Controls.Add(this.chkLockSEXP);
      this.groupBox13.Controls.Add(this.chkLockSSHR);
      this.groupBox13.Controls.Add(this.chkLockJSTR);
      this.groupBox13.Controls.Add(this.chkLockW2BN);
      this.groupBox13.Controls.Add(this.chkLockWAR3);
      this.groupBox13.Controls.Add(this.chkLockDRTL);
      this.groupBox13.Controls.Add(this.chkLockDSHR);
      this.groupBox13.Controls.Add(this.chkLockD2DV);
      this.groupBox13.Controls.Add(this.chkLockD2XP);
      this.groupBox13.Location = new System.Drawing.Point(8, 44);
      this.groupBox13.Name = "groupBox13";
      this.groupBox13.Size = new System.Drawing.Size(272, 176);
      this.groupBox13.Text = "Clients to lock out";
      // 
      // chkLockCHAT
      // 
      this.chkLockCHAT.Location = new System.Drawing.Point(12, 20);
      this.chkLockCHAT.Name = "chkLockCHAT";
      this.chkLockCHAT.Size = new System.Drawing.Size(128, 24);
      this.chkLockCHAT.Text = "CHAT (chat client)";
      // 
      // chkLockSTAR
      // 
      this.chkLockSTAR.Location = new System.Drawing.Point(12, 44);
      this.chkLockSTAR.Name = "chkLockSTAR";
      this.chkLockSTAR.Size = new System.Drawing.Size(128, 24);
      this.chkLockSTAR.Text = "STAR (StarCraft)";
      // 
      // chkLockSEXP
      // 
      this.chkLockSEXP.Location = new System.Drawing.Point(12, 68);
      this.chkLockSEXP.Name = "chkLockSEXP";
      this.chkLockSEXP.Size = new System.Drawing.Size(128, 24);
      this.chkLockSEXP.Text = "SEXP (StarCraft exp.)";
      // 
      // chkLockSSHR
      // 
      this.chkLockSSHR.Location = new System.Drawing.Point(12, 92);
      this.chkLockSSHR.Name = "chkLockSSHR";
      this.chkLockSSHR.Size = new System.Drawing.Size(128, 24);
      this.chkLockSSHR.Text = "SSHR (StarCraft shr.)";
      // 
      // chkLockJSTR
      // 
      this.chkLockJSTR.Location = new System.Drawing.Point(12, 116);
      this.chkLockJSTR.Name = "chkLockJSTR";
      this.chkLockJSTR.Size = new System.Drawing.Size(128, 24);
      this.chkLockJSTR.Text = "JSTR";
      // 
      // chkLockW2BN
      // 
      this.chkLockW2BN.Location = new System.Drawing.Point(12, 140);
      this.chkLockW2BN.Name = "chkLockW2BN";
      this.chkLockW2BN.Size = new System.Drawing.Size(128, 24);
      this.chkLockW2BN.Text = "W2BN (WarCraft II)";
      // 
      // chkLockWAR3
      // 
      this.chkLockWAR3.Location = new System.Drawing.Point(144, 20);
      this.chkLockWAR3.Name = "chkLockWAR3";
      this.chkLockWAR3.Size = new System.Drawing.Size(128, 24);
      this.chkLockWAR3.Text = "WAR3 (WarCraft III)";
      // 
      // chkLockDRTL
      // 
      this.chkLockDRTL.Location = new System.Drawing.Point(144, 44);
      this.chkLockDRTL.Name = "chkLockDRTL";
      this.chkLockDRTL.Size = new System.Drawing.Size(128, 24);
      this.chkLockDRTL.Text = "DRTL";
      // 
      // chkLockDSHR
      // 
      this.chkLockDSHR.Location = new System.Drawing.Point(144, 68);
      this.chkLockDSHR.Name = "chkLockDSHR";
      this.chkLockDSHR.Size = new System.Drawing.Size(128, 24);
      this.chkLockDSHR.Text = "DSHR";
      // 
      // chkLockD2DV
      // 
      this.chkLockD2DV.Location = new System.Drawing.Point(144, 92);
      this.chkLockD2DV.Name = "chkLockD2DV";
      this.chkLockD2DV.Size = new System.Drawing.Size(128, 24);
      this.chkLockD2DV.Text = "D2DV";
      // 
      // chkLockD2XP
      // 
      this.chkLockD2XP.Location = new System.Drawing.Point(144, 116);
      this.chkLockD2XP.Name = "chkLockD2XP";
      this.chkLockD2XP.Size = new System.Drawing.Size(128, 24);
      this.chkLockD2XP.Text = "D2XP";
      // 
      // groupBox14
      // 
      this.groupBox14.Controls.Add(this.rdoLockKick);
      this.groupBox14.Controls.Add(this.rdoLockBan);
      this.groupBox14.Location = new System.Drawing.Point(288, 44);
      this.groupBox14.Name = "groupBox14";
      this.groupBox14.Size = new System.Drawing.Size(272, 76);
      this.groupBox14.Text = "Action";
      // 
      // rdoLockKick
      // 
      this.rdoLockKick.Location = new System.Drawing.Point(12, 20);
      this.rdoLockKick.Name = "rdoLockKick";
      this.rdoLockKick.Size = new System.Drawing.Size(248, 24);
      this.rdoLockKick.Text = "Kick";
      // 
      // rdoLockBan
      // 
      this.rdoLockBan.Location = new System.Drawing.Point(12, 44);
      this.rdoLockBan.Name = "rdoLockBan";
      this.rdoLockBan.Size = new System.Drawing.Size(248, 24);
      this.rdoLockBan.Text = "Ban";
      // 
      // groupBox15
      // 
      this.groupBox15.Controls.Add(this.txtLockMessage);
      this.groupBox15.Location = new System.Drawing.Point(288, 128);
      this.groupBox15.Name = "groupBox15";
      this.groupBox15.Size = new System.Drawing.Size(272, 92);
      this.groupBox15.Text = "Message";
      // 
      // txtLockMessage
      // 
      this.txtLockMessage.Location = new System.Drawing.Point(12, 20);
      this.txtLockMessage.Multiline = true;
      this.txtLockMessage.Name = "txtLockMessage";
      this.txtLockMessage.Size = new System.Drawing.Size(248, 60);
      this.txtLockMessage.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtLockMessage_KeyPress);
      // 
      // groupBox16
      // 
      this.groupBox16.Controls.Add(this.label45);
      this.groupBox16.Controls.Add(this.cboLockRank);
      this.groupBox16.Location = new System.Drawing.Point(8, 228);
      this.groupBox16.Name = "groupBox16";
      this.groupBox16.Size = new System.Drawing.Size(552, 56);
      this.groupBox16.Text = "Rank";
      // 
      // label45
      // 
      this.label45.Location = new System.Drawing.Point(12, 24);
      this.label45.Name = "label45";
      this.label45.Size = new System.Drawing.Size(120, 20);
      this.label45.Text = "Lock out ranks below:";
      // 
      // cboLockRank
      // 
      this.cboLockRank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.cboLockRank.Location = new System.Drawing.Point(136, 22);
      this.cboLockRank.Name = "cboLockRank";
      this.cboLockRank.Size = new System.Drawing.Size(200, 21);
      // 
      // tabTagBan
      // 
      this.tabTagBan.Controls.Add(this.chkTagBan);
      this.tabTagBan.Controls.Add(this.groupBox17);
      this.tabTagBan.Controls.Add(this.lvPermitTags);
      this.tabTagBan.Controls.Add(this.btnTagPermitAdd);
      this.tabTagBan.Controls.Add(this.btnTagPermitModify);
      this.tabTagBan.Controls.Add(this.btnTagPermitDelete);
      this.tabTagBan.Controls.Add(this.lvRestrictTags);
      this.tabTagBan.Controls.Add(this.btnTagRestrictAdd);
      this.tabTagBan.Controls.Add(this.btnTagRestrictModify);
      this.tabTagBan.Controls.Add(this.btnTagRestrictDelete);
      this.tabTagBan.Controls.Add(this.groupBox18);
      this.tabTagBan.Name = "tabTagBan";
      this.tabTagBan.Text = "Tag Ban";
      // 
      // chkTagBan
      // 
      this.chkTagBan.Location = new System.Drawing.Point(8, 8);
      this.chkTagBan.Name = "chkTagBan";
      this.chkTagBan.Size = new System.Drawing.Size(240, 24);
      this.chkTagBan.Text = "Enable tag ban";
      // 
      // groupBox17
      // 
      this.groupBox17.Controls.Add(this.rdoRestrictTags);
      this.groupBox17.Controls.Add(this.rdoPermitTags);
      this.groupBox17.Location = new System.Drawing.Point(8, 36);
      this.groupBox17.Name = "groupBox17";
      this.groupBox17.Size = new System.Drawing.Size(552, 48);
      this.groupBox17.Text = "Mode";
      // 
      // rdoRestrictTags
      // 
      this.rdoRestrictTags.Location = new System.Drawing.Point(12, 18);
      this.rdoRestrictTags.Name = "rdoRestrictTags";
      this.rdoRestrictTags.Size = new System.Drawing.Size(264, 24);
      this.rdoRestrictTags.Text = "Act on names with a restricted tag";
      // 
      // rdoPermitTags
      // 
      this.rdoPermitTags.Location = new System.Drawing.Point(280, 18);
      this.rdoPermitTags.Name = "rdoPermitTags";
      this.rdoPermitTags.Size = new System.Drawing.Size(264, 24);
      this.rdoPermitTags.Text = "Act on names without a permitted tag";
      // 
      // lvPermitTags
      // 
      this.lvPermitTags.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeader4});
      this.lvPermitTags.FullRowSelect = true;
      this.lvPermitTags.HideSelection = false;
      this.lvPermitTags.Location = new System.Drawing.Point(8, 92);
      this.lvPermitTags.MultiSelect = false;
      this.lvPermitTags.Name = "lvPermitTags";
      this.lvPermitTags.Size = new System.Drawing.Size(184, 184);
      this.lvPermitTags.View = System.Windows.Forms.View.Details;
      this.lvPermitTags.SelectedIndexChanged += new System.EventHandler(this.lvPermitTags_SelectedIndexChanged);
      // 
      // columnHeader4
      // 
      this.columnHeader4.Text = "Permitted tags";
      this.columnHeader4.Width = 160;
      // 
      // btnTagPermitAdd
      // 
      this.btnTagPermitAdd.Location = new System.Drawing.Point(8, 284);
      this.btnTagPermitAdd.Name = "btnTagPermitAdd";
      this.btnTagPermitAdd.Size = new System.Drawing.Size(56, 24);
      this.btnTagPermitAdd.Text = "Add...";
      this.btnTagPermitAdd.Click += new System.EventHandler(this.btnTagPermitAdd_Click);
      // 
      // btnTagPermitModify
      // 
      this.btnTagPermitModify.Location = new System.Drawing.Point(68, 284);
      this.btnTagPermitModify.Name = "btnTagPermitModify";
      this.btnTagPermitModify.Size = new System.Drawing.Size(60, 24);
      this.btnTagPermitModify.Text = "Modify...";
      this.btnTagPermitModify.Click += new System.EventHandler(this.btnTagPermitModify_Click);
      // 
      // btnTagPermitDelete
      // 
      this.btnTagPermitDelete.Location = new System.Drawing.Point(132, 284);
      this.btnTagPermitDelete.Name = "btnTagPermitDelete";
      this.btnTagPermitDelete.Size = new System.Drawing.Size(60, 24);
      this.btnTagPermitDelete.Text = "Delete";
      this.btnTagPermitDelete.Click += new System.EventHandler(this.btnTagPermitDelete_Click);
      // 
      // lvRestrictTags
      // 
      this.lvRestrictTags.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.columnHeader5});
      this.lvRestrictTags.FullRowSelect = true;
      this.lvRestrictTags.HideSelection = false;
      this.lvRestrictTags.Location = new System.Drawing.Point(200, 92);
      this.lvRestrictTags.MultiSelect = false;
      this.lvRestrictTags.Name = "lvRestrictTags";
      this.lvRestrictTags.Size = new System.Drawing.Size(184, 184);
      this.lvRestrictTags.View = System.Windows.Forms.View.Details;
      // 
      // columnHeader5
      // 
      this.columnHeader5.Text = "Restricted tags";
      this.columnHeader5.Width = 160;
      // 
      // btnTagRestrictAdd
      // 
      this.btnTagRestrictAdd.Location = new System.Drawing.Point(200, 284);
      this.btnTagRestrictAdd.Name = "btnTagRestrictAdd";
      this.btnTagRestrictAdd.Size = new System.Drawing.Size(56, 24);
      this.btnTagRestrictAdd.Text = "Add...";
      this.btnTagRestrictAdd.Click += new System.EventHandler(this.btnTagRestrictAdd_Click);
      // 
      // btnTagRestrictModify
      // 
      this.btnTagRestrictModify.Location = new System.Drawing.Point(260, 284);
      this.btnTagRestrictModify.Name = "btnTagRestrictModify";
      this.btnTagRestrictModify.Size = new System.Drawing.Size(60, 24);
      this.btnTagRestrictModify.Text = "Modify...";
      this.btnTagRestrictModify.Click += new System.EventHandler(this.btnTagRestrictModify_Click);
      // 
      // btnTagRestrictDelete
      // 
      this.btnTagRestrictDelete.Location = new System.Drawing.Point(324, 284);
      this.btnTagRestrictDelete.Name = "btnTagRestrictDelete";
      this.btnTagRestrictDelete.Size = new System.Drawing.Size(60, 24);
      this.btnTagRestrictDelete.Text = "Delete";
      this.btnTagRestrictDelete.Click += new System.EventHandler(this.btnTagRestrictDelete_Click);
      // 
      // groupBox18
      // 
      this.groupBox18.Controls.Add(this.label51);
      this.groupBox18.Controls.Add(this.cboTagBanAction);
      this.groupBox18.Controls.Add(this.label52);
      this.groupBox18.Controls.Add(this.txtTagBanMessage);
      this.groupBox18.Location = new System.Drawing.Point(392, 92);
      this.groupBox18.Name = "groupBox18";
      this.groupBox18.Size = new System.Drawing.Size(168, 216);
      this.groupBox18.Text = "Names without a permitted tag";
      // 
      // label51
      // 
      this.label51.Location = new System.Drawing.Point(8, 28);
      this.label51.Name = "label51";
      this.label51.Size = new System.Drawing.Size(152, 20);
      this.label51.Text = "Action:";
      // 
      // cboTagBanAction
      // 
      this.cboTagBanAction.Items.AddRange(new object[] {
        "BAN",
        "KICK"});
      this.cboTagBanAction.Location = new System.Drawing.Point(8, 48);
      this.cboTagBanAction.Name = "cboTagBanAction";
      this.cboTagBanAction.Size = new System.Drawing.Size(152, 21);
      // 
      // label52
      // 
      this.label52.Location = new System.Drawing.Point(8, 80);
      this.label52.Name = "label52";
      this.label52.Size = new System.Drawing.Size(152, 20);
      this.label52.Text = "Message:";
      // 
      // txtTagBanMessage
      // 
      this.txtTagBanMessage.Location = new System.Drawing.Point(8, 100);
      this.txtTagBanMessage.Name = "txtTagBanMessage";
      this.txtTagBanMessage.Size = new System.Drawing.Size(152, 20);
      // 
      // btnSave
      // 
      this.btnSave.Location = new System.Drawing.Point(424, 424);
      this.btnSave.Name = "btnSave";
      this.btnSave.Size = new System.Drawing.Size(80, 28);
      this.btnSave.Text = "Save";
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      // 
      // btnCancel
      // 
      this.btnCancel.Location = new System.Drawing.Point(512, 424);
      this.btnCancel.Name = "btnCancel";
      this.btnCancel.Size = new System.Drawing.Size(80, 28);
      this.btnCancel.Text = "Cancel";
      this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
      // 
      // columnHeader17
      // 
      this.columnHeader17.Width = 60;
      // 
      // columnHeader18
      // 
      this.columnHeader18.Width = 60;
      // 
      // OptionsForm
      // 
      this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
      this.CancelButton = this.btnCancel;
      this.ClientSize = new System.Drawing.Size(600, 460);
      this.Controls.Add(this.tabControl1);
      this.Controls.Add(this.btnSave);
      this.Controls.Add(this.btnCancel);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "OptionsForm";
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Options";
      this.Closing += new System.ComponentModel.CancelEventHandler(this.OptionsForm_Closing);
      this.Deactivate += new System.EventHandler(this.OptionsForm_Deactivate);
      this.tabControl1.ResumeLayout(false);
      this.tabConnectionSettings.ResumeLayout(false);
      this.tabLogging.ResumeLayout(false);
      this.groupBox1.ResumeLayout(false);
      this.groupBox2.ResumeLayout(false);
      this.tabPager.ResumeLayout(false);
      this.tabGeneral.ResumeLayout(false);
      this.tabUsers.ResumeLayout(false);
      this.groupBox3.ResumeLayout(false);
      this.tabModeration.ResumeLayout(false);
      this.groupBox5.ResumeLayout(false);
      this.tab8Ball.ResumeLayout(false);
      this.tabPage3.ResumeLayout(false);
      this.groupBox6.ResumeLayout(false);
      this.tabCommandConfig.ResumeLayout(false);
      this.tabPriv.ResumeLayout(false);
      this.tabStrikes.ResumeLayout(false);
      this.groupBox7.ResumeLayout(false);
      this.groupBox8.ResumeLayout(false);
      this.tabDBInfo.ResumeLayout(false);
      this.groupBox9.ResumeLayout(false);
      this.dfdf.ResumeLayout(false);
      this.tabLockout.ResumeLayout(false);
      this.groupBox10.ResumeLayout(false);
      this.groupBox11.ResumeLayout(false);
      this.groupBox12.ResumeLayout(false);
      this.groupBox4.ResumeLayout(false);
      this.tabClientAccess.ResumeLayout(false);
      this.groupBox13.ResumeLayout(false);
      this.groupBox14.ResumeLayout(false);
      this.groupBox15.ResumeLayout(false);
      this.groupBox16.ResumeLayout(false);
      this.tabTagBan.ResumeLayout(false);
      this.groupBox17.ResumeLayout(false);
      this.groupBox18.ResumeLayout(false);
      this.ResumeLayout(false);

    }
    #endregion
  }
}
