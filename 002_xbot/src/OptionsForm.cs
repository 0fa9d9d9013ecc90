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
    private System.Windows.Forms.TabControl tabControl1;
    private System.Windows.Forms.TabPage tabConnectionSettings;
    private System.Windows.Forms.TabPage tabLogging;
    private System.Windows.Forms.Button btnSave;
    private System.Windows.Forms.Button btnCancel;
    private System.Windows.Forms.Label label1;
    private System.Windows.Forms.Label label2;
    private System.Windows.Forms.Label label3;
    private System.Windows.Forms.Label label4;
    private System.Windows.Forms.Label label5;
    private System.Windows.Forms.Label label6;
    private System.Windows.Forms.Label label7;
    private System.Windows.Forms.TextBox txtAcctName;
    private System.Windows.Forms.TextBox txtAcctPwd;
    private System.Windows.Forms.TextBox txtConnectIP;
    private System.Windows.Forms.Label label8;
    private System.Windows.Forms.TextBox txtConnectPort;
    private System.Windows.Forms.TextBox txtHomeChannel;
    private System.Windows.Forms.TextBox txtLogFileName;
    private System.Windows.Forms.TextBox txtLogPath;
    private System.Windows.Forms.Label label9;
    private System.Windows.Forms.Label label10;
    private System.Windows.Forms.Label label12;
    private System.Windows.Forms.TextBox txtCaptureInterval;

    // local variables.  DB statements use the database type specified.
    private IDbCommand m_cmd;
    private System.Windows.Forms.Label label14;
    private System.Windows.Forms.Label label15;
    private System.Windows.Forms.Label label16;
    private System.Windows.Forms.GroupBox groupBox1;
    private System.Windows.Forms.TextBox txtPageWaveFileLocation;
    private System.Windows.Forms.RadioButton rdoPagePlayOnce;
    private System.Windows.Forms.RadioButton rdoPageRepeat;
    private System.Windows.Forms.TextBox txtPageInterval;
    private System.Windows.Forms.Button btnPageBrowse;
    private System.Windows.Forms.CheckBox chkCaptureIP;

    private System.Windows.Forms.GroupBox groupBox2;
    private System.Windows.Forms.ToolTip bnetid;
    private System.Windows.Forms.ToolTip bnetpassword;
    private System.Windows.Forms.TabPage tabPager;
    private System.Windows.Forms.TabPage tabGeneral;
    private System.Windows.Forms.Label label11;
    private System.Windows.Forms.ToolTip CommandPrefix;
    private System.Windows.Forms.TextBox txtCommandPrefix;
    private System.Windows.Forms.TabPage tabUsers;
    private System.Windows.Forms.ListView listView1;
    private System.Windows.Forms.ColumnHeader Account;
    private System.Windows.Forms.ColumnHeader Priv;
    private System.Windows.Forms.ColumnHeader Status;
    private System.Windows.Forms.GroupBox groupBox3;
    private System.Windows.Forms.Label label17;
    private System.Windows.Forms.Label label18;
    private System.Windows.Forms.Label label19;
    private System.Windows.Forms.Label lblAcctFilter;
    private System.Windows.Forms.Label lblPrivFilter;
    private System.Windows.Forms.Label lblStatusFilter;
    private System.Windows.Forms.Button btnReloadUsers;
    private System.Windows.Forms.Button btnFilterUsers;
    private System.Windows.Forms.Button btnAddUsers;
    private System.Windows.Forms.Button btnDeleteUser;
    private System.Windows.Forms.Button btnModifyUser;
    private System.Windows.Forms.Label label20;
    private System.Windows.Forms.Label lblRecords;
    private System.Windows.Forms.TabPage tabModeration;
    private System.Windows.Forms.ColumnHeader columnHeader1;
    private System.Windows.Forms.GroupBox groupBox5;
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
    private System.Windows.Forms.ListView lv8Ball;
    private System.Windows.Forms.TabPage tabCommandConfig;
    private System.Windows.Forms.TabPage tabPriv;
    private System.Windows.Forms.ColumnHeader columnHeader3;
    private System.Windows.Forms.ColumnHeader columnHeader12;
    private System.Windows.Forms.ListView lvCmd;
    private System.Windows.Forms.Button btnModifyCmd;
    private System.Windows.Forms.Button btnAddCommand;
    private System.Windows.Forms.Button btnDeleteCommand;
    private System.Windows.Forms.ColumnHeader StatusDate;

    private System.Windows.Forms.ListView lvPrivs;
    private System.Windows.Forms.ColumnHeader columnHeader13;
    private System.Windows.Forms.ColumnHeader columnHeader14;
    private System.Windows.Forms.TextBox txtPrivLevelEdit;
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
    private System.Windows.Forms.ListView lvStrikes;
    private System.Windows.Forms.ColumnHeader columnHeader15;
    private System.Windows.Forms.ColumnHeader columnHeader16;
    private System.Windows.Forms.Label label26;
    private System.Windows.Forms.GroupBox groupBox7;
    private System.Windows.Forms.TextBox txtStrikeLength;
    private System.Windows.Forms.RadioButton rdoDays;
    private System.Windows.Forms.RadioButton rdoHours;
    private System.Windows.Forms.RadioButton rdoMinutes;
    private System.Windows.Forms.ColumnHeader columnHeader17;
    private System.Windows.Forms.ColumnHeader columnHeader18;
    private System.Windows.Forms.Button btnModifyStrike;
    private System.Windows.Forms.Button btnDeleteStrike;
    private System.Windows.Forms.Button btnAddStrike;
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
    private System.Windows.Forms.GroupBox dfdf;
    private System.Windows.Forms.RadioButton rdoSqlServerDb;
    private System.Windows.Forms.CheckBox chkDebug;
    private System.ComponentModel.IContainer components;
    private System.Windows.Forms.CheckBox chkGreetings;
    private System.Windows.Forms.Label label33;
    private System.Windows.Forms.TextBox txtGreeting;
    private System.Windows.Forms.TabPage tabLockout;
    private System.Windows.Forms.GroupBox groupBox10;
    private System.Windows.Forms.Label label34;
    private System.Windows.Forms.Label label39;
    private System.Windows.Forms.GroupBox groupBox11;
    private System.Windows.Forms.GroupBox groupBox12;
    private System.Windows.Forms.Label label41;
    private System.Windows.Forms.ComboBox cboLockoutPriv;
    private System.Windows.Forms.RadioButton rdoLockoutBan;
    private System.Windows.Forms.RadioButton rdoLockoutKick;
    private System.Windows.Forms.TextBox txtLockoutMessage;
    private System.Windows.Forms.CheckBox chkLockoutEnabled;
    private System.Windows.Forms.ListView lvAutoResponse;
    private System.Windows.Forms.ColumnHeader keyword;
    private System.Windows.Forms.Button btnAutoRespModify;
    private System.Windows.Forms.Button btnAutoRespDelete;
    private System.Windows.Forms.Button btnAutoRespAdd;
    private System.Windows.Forms.GroupBox groupBox4;
    private System.Windows.Forms.RadioButton rdoChat;
    private System.Windows.Forms.RadioButton rdoMod;
    private System.Windows.Forms.CheckBox chkModerate;
    private System.Windows.Forms.TabPage tabClientAccess;
    private System.Windows.Forms.Label label44;
    private System.Windows.Forms.GroupBox groupBox13;
    private System.Windows.Forms.GroupBox groupBox14;
    private System.Windows.Forms.GroupBox groupBox15;
    private System.Windows.Forms.GroupBox groupBox16;
    private System.Windows.Forms.Label label45;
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
    private System.Windows.Forms.ComboBox cboLockRank;
    private System.Windows.Forms.CheckBox chkGreetingWhisper;
    private System.Windows.Forms.CheckBox chkUnbanScanEnable;
    private System.Windows.Forms.Label label46;
    private System.Windows.Forms.TextBox txtUnbanScanInterval;
    private System.Windows.Forms.Label label47;
    private System.Windows.Forms.CheckBox chkShowJoinMessages;
    private System.Windows.Forms.Label label48;
    private System.Windows.Forms.CheckBox chkLimitChatDisplay;
    private System.Windows.Forms.CheckBox chkAutoClearAcctHistoryCheckBox;
    private System.Windows.Forms.TextBox txtChatDisplayLines;
    private System.Windows.Forms.CheckBox chkAutoConnectOnLaunch;
    private System.Windows.Forms.Label label49;
    private System.Windows.Forms.CheckBox chkAutoPopUpWhisper;
    private System.Windows.Forms.CheckBox chkBotMailOnJoin;
    private System.Windows.Forms.CheckBox chkIntervalLoggingEnabled;
    private System.Windows.Forms.Label label50;
    private System.Windows.Forms.TextBox txtPasswordOverride;
    private System.Windows.Forms.TabPage tabTagBan;
    private System.Windows.Forms.ColumnHeader columnHeader4;
    private System.Windows.Forms.ColumnHeader columnHeader5;
    private System.Windows.Forms.GroupBox groupBox17;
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
    private System.Windows.Forms.ComboBox cboTagBanAction;
    private System.Windows.Forms.Label label52;
    private ColumnHeader whisper;
    private ColumnHeader message;
    private ColumnHeader command;
    private ColumnHeader enabled;
    private Label label40;
    private Button btnCompact;

    public OptionsForm()
    {
      // This overload never sets m_cmd, so it stays null and no list or setting is loaded.
      InitializeComponent();
    }

    /// <summary>
    /// Each setting is read in its own try block, so one unreadable value falls back to its default
    /// without stopping the others. Only statements outside those blocks can escape to the outer
    /// catch. That catch shows the message and leaves the rest of the form unfilled, while the form
    /// is still constructed.
    /// </summary>
    public OptionsForm(IDbCommand DBCommand ,XbotConfig myConfig)
    {
      try
      {        
        // Stored before anything else because the privilege lookups and every fill_* call below go
        // through m_cmd.
        m_cmd = DBCommand;      
        
        // Controls are created here, so no setting can be assigned before this call.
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
          // Both radio buttons are set explicitly in every branch so the pair never ends up with
          // neither or both selected.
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
          // Chat mode disables the moderation-related checkboxes. Their Checked values are still
          // loaded below, so saved settings survive while the controls are greyed out.
          if (myConfig.BotEnabled)
            rdoMod.Checked = true;
          else
            {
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

        // ToString on a null value throws NullReferenceException, which the catch turns into the
        // default shown.
        try { txtMySQLIp.Text = myConfig.MySQLIp.ToString();}
        catch { txtMySQLIp.Text = "127.0.0.1"; }

        try { txtMySQLDb.Text = myConfig.MySQLDb.ToString(); }
        catch { txtMySQLDb.Text = "DefaultDbName"; }

        try { txtMySQLUser.Text = myConfig.MySQLUser.ToString(); }
        catch { txtMySQLUser.Text = "YourUserID"; }

        try { txtMySQLPassword.Text = myConfig.MySQLPassword.ToString(); }
        catch { txtMySQLPassword.Text = "YourPassword"; }

        try { chkShowJoinMessages.Checked = myConfig.ShowJoinMessages; }
        catch { chkShowJoinMessages.Checked = false; }

        // Any unrecognised database type string falls back to the local database, the same as a
        // failed read.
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

        try
        {
          // i.f.. are we running in Debug mode?
          if (myConfig.Debug) chkDebug.Checked = true;
        }
        catch { chkProxy.Checked = false; }

        try
        {
          // i.f.. do we greet users now?
          if (myConfig.GreetingsEnabled) chkGreetings.Checked = true;          
        }
        catch { chkGreetings.Checked = false; }

        // lockout settings...
        try
        {
          // DataSource is bound before Text so the text can match one of the loaded descriptions.
          // The empty catch leaves the combo as it was if the lookup fails, with no default.
          cboLockoutPriv.DataSource = XbotData.GetAllPrivDesc(m_cmd);
          cboLockoutPriv.Text = XbotData.GetPrivDesc(m_cmd, myConfig.LockoutRank);      
        }
        catch { }

        // Only the exact string "KICK" selects kick; any other value, including an empty one,
        // selects ban. This read is not wrapped in its own try, so an exception here skips every
        // remaining setting and list.
        if (myConfig.LockoutMethod == "KICK")
          rdoLockoutKick.Checked = true;
        else
          rdoLockoutBan.Checked = true;

        // Not guarded, so a failing read here goes to the outer catch and skips all later loading.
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

        // Same ordering as the lockout rank: bind the list first, then select the stored level's
        // description. A failure here leaves the combo empty without a message.
        try
        {
          // fill up the lock rank info...
          cboLockRank.DataSource = XbotData.GetAllPrivDesc(m_cmd);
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
          // A failed read leaves the scan disabled, which also disables the interval box further
          // down.
          chkUnbanScanEnable.Checked = myConfig.RegistrationUnbanEnabled;
        }
        catch
        {chkUnbanScanEnable.Checked = false;}

        // the unban users scan interval
        try
        {
          // The stored interval is divided by 60 for display; 120 shows as 2. Integer division
          // drops any remainder, so 90 shows as 1.
          txtUnbanScanInterval.Text = (myConfig.RegistrationUnbanScanInterval / 60).ToString();
        }
        catch
        {txtUnbanScanInterval.Text = "1";}

        // Auto Connect on Launch
        try
        {
          chkAutoConnectOnLaunch.Checked= myConfig.AutoConnectOnLaunch;
        }
        catch
        {chkAutoConnectOnLaunch.Checked = false;}

        // Auto clear account history feature
        try
        {
          chkAutoClearAcctHistoryCheckBox.Checked = myConfig.AutoClearAcctHistoryCheckBox;
        }
        catch
        {
          chkAutoClearAcctHistoryCheckBox.Checked = false;
        }
        
        // Limit Chat Display
        try
        {
          // Defaults to limiting the display when the setting cannot be read.
          chkLimitChatDisplay.Checked = myConfig.LimitChatDisplay;
        }
        catch
        {
          chkLimitChatDisplay.Checked = true;
        }

        // Chat Display Lines
        try
        {
          // A failed read shows 1000 lines as the default.
          txtChatDisplayLines.Text = myConfig.ChatDisplayLines.ToString();
        }
        catch
        {
          txtChatDisplayLines.Text = "1000";
        }
        // Set after the checkbox value is final so the line count is editable only when limiting
        // is on, including when the default was used.
        txtChatDisplayLines.Enabled = chkLimitChatDisplay.Checked;

        // No per-setting fallback here or for the next several assignments. Any exception from
        // these reads ends loading early through the outer catch.
        chkBotMailOnJoin.Checked = myConfig.CheckBotMailOnJoin;

        // Chat Logging Interval
        chkIntervalLoggingEnabled.Checked = myConfig.IntervalLoggingEnabled;

        // Turn off Unban Scan Interval if checkbox is unchecked
        txtUnbanScanInterval.Enabled = chkUnbanScanEnable.Checked;

        // fill up the list views...
        // for account history listview
        lblAcctFilter.Text = "%";
        // These filters are set before update_listview runs further down, so they must stay ahead
        // of that call.
        lblPrivFilter.Text = "%";
        lblStatusFilter.Text = "%";             

        // make sure interval logging can only be enabled if we are logging...
        chkIntervalLoggingEnabled.Enabled = chkLoggingEnabled.Checked;

        // Password Override
        txtPasswordOverride.Text = myConfig.PasswordOverride.ToString();

        // TagBan Tab
        chkTagBan.Checked = myConfig.TagBanEnabled;
        // The restrict and permit radio buttons are driven by a single flag, so exactly one of
        // them is selected.
        if (myConfig.TagBanRestrictMode)
          rdoRestrictTags.Checked = true;
        else
          rdoPermitTags.Checked = true;
        // Assigned as plain text; the combo is not bound to a data source here, so the stored
        // action is shown even if it is not one of its items.
        cboTagBanAction.Text = myConfig.TagBanAction;
        txtTagBanMessage.Text = myConfig.TagBanMessage;

        // The account list is filled only for OleDB connections; for other types the account tab
        // stays empty until reloaded.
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
        // The restrict list is filled as well as the permit list, so both tag lists reflect the
        // database whichever mode is active.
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
      // Managed components are released only on an explicit Dispose, never during finalization.
      if( disposing )
      {
          if(components != null)
          {
              components.Dispose();
          }
      }
      // Always called so the base form releases its own handle and resources.
      base.Dispose( disposing );
    }
  }
}
