/*
 * Holds the bot's settings in memory, fills them with defaults on construction, and persists 72 of
 * them to xbotconfig.xml in the directory of the executing assembly. Save turns each persisted
 * field into a name/value string row of a Settings table in a DataSet and writes it as XML with an
 * inline schema. Load reads that file back and looks up each row's name in a static name-to-number
 * table, and a switch on that number parses the text into the matching field. If the file can't be
 * read, Load first writes a file of defaults and then reads that one. A few fields, such as the
 * logged-in name and the current channel, are run-time state and are never written or read.
 */
using System;
using System.Data;
using System.Collections;

using System.Windows.Forms;
using System.Reflection;

namespace xbot
{
	/// <summary>
	/// Summary description for XbotConfig.
	/// </summary>
	public class XbotConfig
	{
		/// <summary>
		/// Backing fields. Each persisted field needs three matching entries: a row in Save, a name
		/// in Load's table, and a switch case with that name's number. A field left out of Save is
		/// never written, so it keeps its default across restarts.
		/// </summary>
		private string m_strAccountName;
		private string m_strAccountPassword;
		private string m_strHomeChannel;
		private string m_strConnectionIP;
		private string m_strLogPath;
		private string m_strLogFileName;
		private int m_intConnectionPort;
		private bool m_boolAutoReconnect;
		private bool m_boolCaptureIP;
		private int m_intCaptureIPInterval;
		private bool m_boolLoggingEnabled;
		private string m_strPageWaveFile;
		private bool m_boolPageRepeat;
		private int m_intPageRepeatInterval;
		private bool m_boolPageStartEnabled;
		private string m_strCommandPrefix;
		private bool m_boolBotEnabled;
		private bool m_boolModerateByProxy;
		private bool m_boolPageRepeatingCurrently;
		private bool m_boolPagerEnabled;
		private int m_intStrikeCheckInterval;
		private string m_strCurrentChannel;
		private object m_objUtilityObject;
		/// <summary>
		/// Starts as (disconnected) from this initializer, not from Initialize, so the reset in
		/// Load's fallback path leaves it alone; it is neither saved nor loaded.
		/// </summary>
		private string m_strLoggedInName = "(disconnected)";
		private bool m_boolIncludeTimestamp;
		/// <summary>
		/// Not assigned by Initialize and not persisted, so it stays null until a caller sets it.
		/// </summary>
		private string m_strXbotVersion;
		private int m_intLastOptionTab;
		private string m_strFontName;
		private Single m_floatFontSize;
		private string m_strMySQLDriver;
		private string m_strMySQLIp;
		private string m_strMySQLPort;
		private string m_strMySQLDb;
		private string m_strMySQLUser;
		private string m_strMySQLPassword;
		private string m_strMySQLOption;
		private string m_strDatabaseType;
		private bool m_boolDebug;
		private bool m_boolGreetingsEnabled;
		private int m_intLockoutRank;
		private string m_strLockoutMethod;
		private string m_strLockoutMessage;
		private bool m_boolLockoutEnabled;
		private bool m_boolModerate;
		/// <summary>
		/// Set only through BotHasOps; Initialize, Save and Load leave it alone, so it is run-time
		/// state that starts false on each instance.
		/// </summary>
		private bool m_boolBotHasOps = false;
		
		/// <summary>
		/// Eleven Lock flags, each saved and loaded under its own name and all set to false in
		/// Initialize.
		/// </summary>
		private bool m_boolLockCHAT;
		private bool m_boolLockD2XP;
		private bool m_boolLockDSHR;
		private bool m_boolLockD2DV;
		private bool m_boolLockSEXP;
		private bool m_boolLockSTAR;
		private bool m_boolLockSSHR;
		private bool m_boolLockWAR3;
		private bool m_boolLockDRTL;
		private bool m_boolLockJSTR;
		private bool m_boolLockW2BN;
		private int m_intClientLockPrivLevel;
		private string m_strClientLockMethod;
		private string m_strClientLockMessage;
		private bool m_boolRegistrationUnbanEnabled;
		private int m_intRegistrationUnbanScanInterval;
		private bool m_boolShowJoinMessages;
		private bool m_boolLimitChatDisplay;
		private int m_intChatDisplayLines;
		private bool m_boolAutoConnectOnLaunch;
		private bool m_boolAutoClearAcctHistoryCheckBox;
		private bool m_boolAutoPopUpWhisper;
		private bool m_boolCheckBotMailOnJoin;
		private bool m_boolIntervalLoggingEnabled;
		private string m_strPasswordOverride;
		private int m_intStartLocationX;
		private int m_intStartLocationY;
		private int m_intStartSizeHeight;
		private int m_intStartSizeWidth;
		private string m_strStartWindowState;
		private bool m_boolTagBanEnabled;
		private bool m_boolTagBanRestrictMode;
		private string m_strTagBanMessage;
		private string m_strTagBanAction;

		/// <summary>
		/// Every property is a plain accessor with no validation or change notification. A value
		/// set here reaches the file only when Save is next called, and a later Load replaces it
		/// with whatever the file holds for that name.
		/// </summary>
		public string TagBanMessage
		{
			get {return(m_strTagBanMessage);}
			set {m_strTagBanMessage=value;}
		}

		public string TagBanAction
		{
			get {return(m_strTagBanAction);}
			set {m_strTagBanAction=value;}
		}

		public bool TagBanEnabled
		{
			get {return(m_boolTagBanEnabled);}
			set {m_boolTagBanEnabled=value;}
		}

		public bool TagBanRestrictMode
		{
			get {return(m_boolTagBanRestrictMode);}
			set {m_boolTagBanRestrictMode=value;}
		}

		/// <summary>
		/// A free string rather than an enum; whatever is stored is written and read back as it is,
		/// with Normal as the default.
		/// </summary>
		public string StartWindowState
		{
			get {return(m_strStartWindowState);}
			set {m_strStartWindowState=value;}
		}

		public int StartLocationX
		{
			get {return(m_intStartLocationX);}
			set {m_intStartLocationX=value;}
		}

		public int StartLocationY
		{
			get {return(m_intStartLocationY);}
			set {m_intStartLocationY=value;}
		}

		public int StartSizeHeight
		{
			get {return(m_intStartSizeHeight);}
			set {m_intStartSizeHeight=value;}
		}

		public int StartSizeWidth
		{
			get {return(m_intStartSizeWidth);}
			set {m_intStartSizeWidth=value;}
		}

		public string PasswordOverride
		{
			get {return(m_strPasswordOverride);}
			set {m_strPasswordOverride=value;}
		}

		public bool IntervalLoggingEnabled
		{
			get {return(m_boolIntervalLoggingEnabled);}
			set {m_boolIntervalLoggingEnabled=value;}
		}

		public bool CheckBotMailOnJoin
		{
			get {return(m_boolCheckBotMailOnJoin);}
			set {m_boolCheckBotMailOnJoin=value;}
		}

		public bool AutoPopUpWhisper
		{
			get {return(m_boolAutoPopUpWhisper);}
			set {m_boolAutoPopUpWhisper=value;}
		}

		public bool LimitChatDisplay
		{
			get {return(m_boolLimitChatDisplay);}
			set {m_boolLimitChatDisplay=value;}
		}

		/// <summary>
		/// No range check: zero or a negative count is stored, saved and loaded as given.
		/// </summary>
		public int ChatDisplayLines
		{
			get {return(m_intChatDisplayLines);}
			set {m_intChatDisplayLines=value;}
		}

		public bool AutoConnectOnLaunch
		{
			get {return(m_boolAutoConnectOnLaunch);}
			set {m_boolAutoConnectOnLaunch=value;}
		}

		public bool AutoClearAcctHistoryCheckBox
		{
			get {return(m_boolAutoClearAcctHistoryCheckBox);}
			set {m_boolAutoClearAcctHistoryCheckBox=value;}
		}

		public bool ShowJoinMessages
		{
			get {return(m_boolShowJoinMessages);}
			set {m_boolShowJoinMessages=value;}
		}

		/// <summary>
		/// Initialize's comment gives this default in seconds, while CaptureIPInterval and
		/// PageRepeatInterval have defaults commented in milliseconds; this class stores the
		/// numbers without any unit conversion.
		/// </summary>
		public int RegistrationUnbanScanInterval
		{
			get {return(m_intRegistrationUnbanScanInterval);}
			set {m_intRegistrationUnbanScanInterval=value;}
		}
		public bool RegistrationUnbanEnabled
		{
			get {return(m_boolRegistrationUnbanEnabled);}
			set {m_boolRegistrationUnbanEnabled=value;}	
		}

		public string ClientLockMessage
		{
			get {return(m_strClientLockMessage);}
			set {m_strClientLockMessage=value;}
		}

		public int ClientLockPrivLevel
		{
			get {return(m_intClientLockPrivLevel);}
			set {m_intClientLockPrivLevel=value;}
		}

		public string ClientLockMethod
		{
			get {return(m_strClientLockMethod);}
			set {m_strClientLockMethod=value;}
		}

		public bool LockCHAT
		{
			get {return(m_boolLockCHAT);}
			set {m_boolLockCHAT=value;}
		}
		
		public bool LockD2XP
		{
			get {return(m_boolLockD2XP);}
			set {m_boolLockD2XP=value;}
		}

		public bool LockDSHR
		{
			get {return(m_boolLockDSHR);}
			set {m_boolLockDSHR=value;}
		}

		public bool LockD2DV
		{
			get {return(m_boolLockD2DV);}
			set {m_boolLockD2DV=value;}
		}

		public bool LockSEXP
		{
			get {return(m_boolLockSEXP);}
			set {m_boolLockSEXP=value;}
		}

		public bool LockSTAR
		{
			get {return(m_boolLockSTAR);}
			set {m_boolLockSTAR=value;}
		}

		public bool LockSSHR
		{
			get {return(m_boolLockSSHR);}
			set {m_boolLockSSHR=value;}
		}

		public bool LockWAR3
		{
			get {return(m_boolLockWAR3);}
			set {m_boolLockWAR3=value;}
		}

		public bool LockDRTL
		{
			get {return(m_boolLockDRTL);}
			set {m_boolLockDRTL=value;}
		}

		public bool LockJSTR
		{
			get {return(m_boolLockJSTR);}
			set {m_boolLockJSTR=value;}
		}

		public bool LockW2BN
		{
			get {return(m_boolLockW2BN);}
			set {m_boolLockW2BN=value;}
		}

		public bool BotHasOps
		{
			get {return(m_boolBotHasOps);}
			set {m_boolBotHasOps=value;}
		}

		public bool Moderate
		{
			get {return(m_boolModerate);}
			set {m_boolModerate=value;}
		}
		public bool LockoutEnabled
		{
			get {return(m_boolLockoutEnabled);}
			set {m_boolLockoutEnabled=value;}
		}

		public string LockoutMessage
		{
			get {return(m_strLockoutMessage);}
			set {m_strLockoutMessage=value;}
		}

		public string LockoutMethod
		{
			get {return(m_strLockoutMethod);}
			set {m_strLockoutMethod=value;}
		}
		public int LockoutRank
		{
			get {return(m_intLockoutRank);}
			set {m_intLockoutRank=value;}
		}

		public bool GreetingsEnabled
		{
			get {return(m_boolGreetingsEnabled);}
			set {m_boolGreetingsEnabled=value;}
		}

		public bool Debug
		{
			get {return(m_boolDebug);}
			set {m_boolDebug=value;}
		}
		/// <summary>
		/// Stored and persisted as text only; nothing in this class reads it to choose between the
		/// local settings and the MySQL settings.
		/// </summary>
		public string DatabaseType
		{
			get {return(m_strDatabaseType);}
			set {m_strDatabaseType=value;}
		}


		public string MySQLOption
		{
			get {return(m_strMySQLOption);}
			set {m_strMySQLOption=value;}
		}

		public string MySQLPassword
		{
			get {return(m_strMySQLPassword);}
			set {m_strMySQLPassword=value;}
		}
		public string MySQLUser
		{
			get {return(m_strMySQLUser);}
			set {m_strMySQLUser=value;}
		}

		public string MySQLDb
		{
			get {return(m_strMySQLDb);}
			set {m_strMySQLDb=value;}
		}


		/// <summary>
		/// Kept as a string, unlike ConnectionPort, so Load copies it without parsing and no number
		/// check happens in this class.
		/// </summary>
		public string MySQLPort
		{
			get {return(m_strMySQLPort);}
			set {m_strMySQLPort=value;}
		}

		public string MySQLIp
		{
			get {return(m_strMySQLIp);}
			set {m_strMySQLIp=value;}
		}

		public string MySQLDriver
		{
			get {return(m_strMySQLDriver);}
			set {m_strMySQLDriver=value;}
		}

		public string FontName
		{
			get {return(m_strFontName);}
			set {m_strFontName=value;}
		}

		/// <summary>
		/// Save writes this with Convert.ToString and Load reads it with Convert.ToSingle, and both
		/// use the current culture. A value such as 10.5 therefore reads back correctly when it is
		/// saved and loaded under the same number format.
		/// </summary>
		public Single FontSize
		{
			get {return(m_floatFontSize);}
			set {m_floatFontSize=value;}
		}

		public int LastOptionTab
		{
			get {return(m_intLastOptionTab);}
			set {m_intLastOptionTab=value;}
		}

		public string XbotVersion
		{
			get {return(m_strXbotVersion);}
			set {m_strXbotVersion=value;}
		}

		public bool IncludeTimestamp
		{
			get {return(m_boolIncludeTimestamp);}
			set {m_boolIncludeTimestamp=value;}
		}

		public string LoggedInName
		{
			get {return(m_strLoggedInName);}
			set {m_strLoggedInName=value;}
		}

		/// <summary>
		/// Run-time only: not set by Initialize and not persisted, so it is null until assigned.
		/// </summary>
		public string CurrentChannel
		{
			get {return(m_strCurrentChannel);}
			set {m_strCurrentChannel=value;}
		}

		/// <summary>
		/// An untyped slot that this class only stores and returns. It is not persisted, and
		/// callers must cast what they read.
		/// </summary>
		public object UtilityObject
		{
			get {return(m_objUtilityObject);}
			set {m_objUtilityObject=value;}
		}
		public string AccountName
		{
			get {return(m_strAccountName);}
			set {m_strAccountName=value;}
		}

		public string AccountPassword
		{
			get {return(m_strAccountPassword);}
			set {m_strAccountPassword=value;}
		}
		
		public string HomeChannel
		{
			get {return(m_strHomeChannel);}
			set {m_strHomeChannel=value;}
		}

		public string ConnectionIP
		{
			get {return(m_strConnectionIP);}
			set {m_strConnectionIP=value;}
		}

		public int ConnectionPort
		{
			get {return(m_intConnectionPort);}
			set {m_intConnectionPort=value;}
		}

		public bool AutoReconnect
		{
			get {return(m_boolAutoReconnect);}
			set {m_boolAutoReconnect=value;}
		}

		public bool CaptureIP
		{
			get {return(m_boolCaptureIP);}
			set {m_boolCaptureIP=value;}
		}

		public string LogPath
		{
			get {return(m_strLogPath);}
			set {m_strLogPath=value;}
		}

		public string LogFileName
		{
			get {return(m_strLogFileName);}
			set {m_strLogFileName=value;}
		}

		public int CaptureIPInterval
		{
			get {return(m_intCaptureIPInterval);}
			set {m_intCaptureIPInterval=value;}
		}

		public bool LoggingEnabled
		{
			get {return(m_boolLoggingEnabled);}
			set {m_boolLoggingEnabled=value;}
		}

		public string PageWaveFile
		{
			get {return(m_strPageWaveFile);}
			set {m_strPageWaveFile=value;}
		}

		public bool PageRepeat
		{
			get {return(m_boolPageRepeat);}
			set {m_boolPageRepeat=value;}
		}

		public int PageRepeatInterval
		{
			get {return(m_intPageRepeatInterval);}
			set {m_intPageRepeatInterval=value;}
		}

		public bool PageStartEnabled
		{
			get {return(m_boolPageStartEnabled);}
			set {m_boolPageStartEnabled=value;}
		}

		public string CommandPrefix
		{
			get {return(m_strCommandPrefix);}
			set {m_strCommandPrefix=value;}
		}

		public bool BotEnabled
		{
			get {return(m_boolBotEnabled);}
			set {m_boolBotEnabled=value;}
		}

		public bool ModerateByProxy
		{
			get {return(m_boolModerateByProxy);}
			set {m_boolModerateByProxy=value;}
		}

		/// <summary>
		/// A run-time flag, like PagerEnabled below. Initialize doesn't set either of them and Save
		/// doesn't write them, so both start false on each new instance.
		/// </summary>
		public bool PageRepeatingCurrently
		{
			get {return(m_boolPageRepeatingCurrently);}
			set {m_boolPageRepeatingCurrently=value;}
		}

		public bool PagerEnabled
		{
			get {return(m_boolPagerEnabled);}
			set {m_boolPagerEnabled=value;}
		}

		public int StrikeCheckInterval
		{
			get {return(m_intStrikeCheckInterval);}
			set {m_intStrikeCheckInterval=value;}
		}

		/// <summary>
		/// Only applies defaults and touches no file, so callers that want the saved values must
		/// call Load afterwards.
		/// </summary>
		public XbotConfig ()
		{
			Initialize();
		}

		/// <summary>
		/// Assigns the default for every persisted field. Load's fallback path reuses it, so the
		/// file written there holds exactly these values. The fields it doesn't assign
		/// (LoggedInName, CurrentChannel, UtilityObject, XbotVersion, BotHasOps,
		/// PageRepeatingCurrently, PagerEnabled) keep whatever they already hold.
		/// </summary>
		private void Initialize()
		{
			m_strAccountName="BnetAccountName";
			m_strAccountPassword="BnetAccountPwd";
			m_strHomeChannel="Home Channel";
			m_strConnectionIP="127.0.0.1";
			m_strLogPath="c:\\";
			m_strLogFileName="xbotchat.log";
			m_intConnectionPort=6112;
			m_boolAutoReconnect=true;
			m_boolCaptureIP=false;
			m_intCaptureIPInterval=300000; //5 mins
			m_boolLoggingEnabled=true;
			m_strPageWaveFile="c:\\mysound.wav";
			m_boolPageRepeat=false;
			m_intPageRepeatInterval=10000; //10 secs
			m_boolPageStartEnabled=false;
			m_strCommandPrefix="@";
			m_boolBotEnabled=true;
			m_boolModerateByProxy=false;
			m_intStrikeCheckInterval=0;
			m_boolIncludeTimestamp=false;
			m_intLastOptionTab=0;
			m_strFontName="Arial";
			m_floatFontSize=10;
			m_strMySQLDriver="MySQL ODBC 3.51 Driver";
			m_strMySQLIp="127.0.0.1";
			m_strMySQLPort="3306";
			m_strMySQLDb="DefaultDbName";
			m_strMySQLUser="YourUserID";
			m_strMySQLPassword="YourPassword";
			m_strMySQLOption="3";
			m_strDatabaseType="Local";
			m_boolDebug=false;
			m_boolGreetingsEnabled=false;
			m_intLockoutRank=10;
			m_strLockoutMethod="KICK";
			m_boolAutoPopUpWhisper = false;
			m_boolCheckBotMailOnJoin = false;
			m_strLockoutMessage="You are a victim of lockout mode.";
			m_boolLockoutEnabled=false;
			m_boolModerate=false;
			m_boolLockCHAT=false;
			m_boolLockD2XP=false;
			m_boolLockDSHR=false;
			m_boolLockD2DV=false;
			m_boolLockSEXP=false;
			m_boolLockSTAR=false;
			m_boolLockSSHR=false;
			m_boolLockWAR3=false;
			m_boolLockDRTL=false;
			m_boolLockJSTR=false;
			m_boolLockW2BN=false;
			m_intClientLockPrivLevel=10;
			m_strClientLockMethod="KICK";
			m_strClientLockMessage="Unauthorized clients are not permitted.";
			m_boolRegistrationUnbanEnabled=false;
			m_intRegistrationUnbanScanInterval=60; //60 secs
			m_boolShowJoinMessages=false;
			m_boolLimitChatDisplay=false;
			m_intChatDisplayLines=1000;
			m_boolAutoConnectOnLaunch=false;
			m_boolAutoClearAcctHistoryCheckBox=false;
			m_boolIntervalLoggingEnabled=false;
			m_strPasswordOverride="xbot";
			m_intStartLocationX=100;
			m_intStartLocationY=100;
			m_intStartSizeHeight=464;
			m_intStartSizeWidth=784;
			m_strStartWindowState="Normal";
			m_boolTagBanEnabled=false;
			m_boolTagBanRestrictMode=true;
			m_strTagBanMessage="Tag banned.";
			m_strTagBanAction="BAN";

		}

		/// <summary>
		/// Save our configuration file
		/// </summary>
	
		public void Save ()
		{
			
			// A fresh DataSet on each call, so the file is rewritten whole. The DataSet name
			// becomes the XML root element, and Settings names each row element; Settings is also
			// the table name Load looks up.
			DataSet ds = new DataSet("XBOTConfig");
			DataTable dt = ds.Tables.Add("Settings");
	
			// Both columns are strings, so every value is turned into text here and parsed back by
			// type in Load.
			dt.Columns.Add("SettingName",typeof(string));
			dt.Columns.Add("SettingValue",typeof(string));
			// Seventy-two rows, one per persisted field. Each first-column text must equal the key
			// Load's table uses for that field, because Load matches by that text alone.
			dt.Rows.Add(new Object[] {"AccountName",m_strAccountName});
			dt.Rows.Add(new Object[] {"AccountPassword",m_strAccountPassword});
			dt.Rows.Add(new Object[] {"HomeChannel",m_strHomeChannel});
			dt.Rows.Add(new Object[] {"ConnectionIP",m_strConnectionIP});
			dt.Rows.Add(new Object[] {"LogPath",m_strLogPath});
			dt.Rows.Add(new Object[] {"LogFileName",m_strLogFileName});
			// Convert.ToString writes booleans as True or False and ints as decimal text, the
			// forms that Convert.ToBoolean and Convert.ToInt32 accept in Load.
			dt.Rows.Add(new Object[] {"ConnectionPort",Convert.ToString(m_intConnectionPort)});
			dt.Rows.Add(new Object[] {"AutoReconnect",Convert.ToString(m_boolAutoReconnect)});
			dt.Rows.Add(new Object[] {"CaptureIP",Convert.ToString(m_boolCaptureIP)});
			dt.Rows.Add(new Object[] {"CaptureIPInterval",Convert.ToString(m_intCaptureIPInterval)});
			dt.Rows.Add(new Object[] {"LoggingEnabled",Convert.ToString(m_boolLoggingEnabled)});
			dt.Rows.Add(new Object[] {"PageWaveFile",m_strPageWaveFile});
			dt.Rows.Add(new Object[] {"PageRepeat",Convert.ToString(m_boolPageRepeat)});
			dt.Rows.Add(new Object[] {"PageRepeatInterval",Convert.ToString(m_intPageRepeatInterval)});
			dt.Rows.Add(new Object[] {"PageStartEnabled",Convert.ToString(m_boolPageStartEnabled)});
			dt.Rows.Add(new Object[] {"CommandPrefix",m_strCommandPrefix});
			dt.Rows.Add(new Object[] {"BotEnabled",Convert.ToString(m_boolBotEnabled)});
			dt.Rows.Add(new Object[] {"ModerateByProxy",Convert.ToString(m_boolModerateByProxy)});
			dt.Rows.Add(new Object[] {"StrikeCheckInterval",Convert.ToString(m_intStrikeCheckInterval)});
			dt.Rows.Add(new Object[] {"IncludeTimestamp",Convert.ToString(m_boolIncludeTimestamp)});
			dt.Rows.Add(new Object[] {"LastOptionTab",Convert.ToString(m_intLastOptionTab)});
			dt.Rows.Add(new Object[] {"FontName",Convert.ToString(m_strFontName)});
			dt.Rows.Add(new Object[] {"FontSize",Convert.ToString(m_floatFontSize)});
			dt.Rows.Add(new Object[] {"MySQLDriver",Convert.ToString(m_strMySQLDriver)});
			dt.Rows.Add(new Object[] {"MySQLIp",Convert.ToString(m_strMySQLIp)});
			// Load matches rows by name, so their order doesn't matter to it. Here MySQLDb comes
			// before MySQLPort, although Load's table numbers them the other way round.
			dt.Rows.Add(new Object[] {"MySQLDb",Convert.ToString(m_strMySQLDb)});
			dt.Rows.Add(new Object[] {"MySQLUser",Convert.ToString(m_strMySQLUser)});
			dt.Rows.Add(new Object[] {"MySQLPassword",Convert.ToString(m_strMySQLPassword)});
			dt.Rows.Add(new Object[] {"MySQLOption",Convert.ToString(m_strMySQLOption)});
			dt.Rows.Add(new Object[] {"MySQLPort",Convert.ToString(m_strMySQLPort)});
			dt.Rows.Add(new Object[] {"DatabaseType",Convert.ToString(m_strDatabaseType)});
			dt.Rows.Add(new Object[] {"Debug",Convert.ToString(m_boolDebug)});
			dt.Rows.Add(new Object[] {"GreetingsEnabled",Convert.ToString(m_boolGreetingsEnabled)});
			dt.Rows.Add(new Object[] {"LockoutRank",Convert.ToString(m_intLockoutRank)});
			dt.Rows.Add(new Object[] {"LockoutMethod",Convert.ToString(m_strLockoutMethod)});
			dt.Rows.Add(new Object[] {"LockoutMessage",Convert.ToString(m_strLockoutMessage)});
			dt.Rows.Add(new Object[] {"LockoutEnabled",Convert.ToString(m_boolLockoutEnabled)});
			dt.Rows.Add(new Object[] {"Moderate",Convert.ToString(m_boolModerate)});
			dt.Rows.Add(new Object[] {"LockCHAT",Convert.ToString(m_boolLockCHAT)});
			dt.Rows.Add(new Object[] {"LockD2XP",Convert.ToString(m_boolLockD2XP)});
			dt.Rows.Add(new Object[] {"LockDSHR",Convert.ToString(m_boolLockDSHR)});
			dt.Rows.Add(new Object[] {"LockD2DV",Convert.ToString(m_boolLockD2DV)});
			dt.Rows.Add(new Object[] {"LockSEXP",Convert.ToString(m_boolLockSEXP)});
			dt.Rows.Add(new Object[] {"LockSTAR",Convert.ToString(m_boolLockSTAR)});
			dt.Rows.Add(new Object[] {"LockSSHR",Convert.ToString(m_boolLockSSHR)});
			dt.Rows.Add(new Object[] {"LockWAR3",Convert.ToString(m_boolLockWAR3)});
			dt.Rows.Add(new Object[] {"LockDRTL",Convert.ToString(m_boolLockDRTL)});
			dt.Rows.Add(new Object[] {"LockJSTR",Convert.ToString(m_boolLockJSTR)});
			dt.Rows.Add(new Object[] {"LockW2BN",Convert.ToString(m_boolLockW2BN)});
			dt.Rows.Add(new Object[] {"ClientLockPrivLevel",Convert.ToString(m_intClientLockPrivLevel)});
			dt.Rows.Add(new Object[] {"ClientLockMethod",Convert.ToString(m_strClientLockMethod)});
			dt.Rows.Add(new Object[] {"ClientLockMessage",Convert.ToString(m_strClientLockMessage)});
			dt.Rows.Add(new Object[] {"RegistrationUnbanEnabled",Convert.ToString(m_boolRegistrationUnbanEnabled)});
			dt.Rows.Add(new Object[] {"RegistrationUnbanScanInterval",Convert.ToString(m_intRegistrationUnbanScanInterval)});
			dt.Rows.Add(new Object[] {"ShowJoinMessages",Convert.ToString(m_boolShowJoinMessages)});
			dt.Rows.Add(new Object[] {"LimitChatDisplay",Convert.ToString(m_boolLimitChatDisplay)});
			dt.Rows.Add(new Object[] {"AutoConnectOnLaunch",Convert.ToString(m_boolAutoConnectOnLaunch)});
			dt.Rows.Add(new Object[] {"AutoClearAcctHistoryCheckBox",Convert.ToString(m_boolAutoClearAcctHistoryCheckBox)});
			dt.Rows.Add(new Object[] {"ChatDisplayLines",Convert.ToString(m_intChatDisplayLines)});
			dt.Rows.Add(new Object[] {"AutoPopUpWhisper",Convert.ToString(m_boolAutoPopUpWhisper)});
			dt.Rows.Add(new Object[] {"CheckBotMailOnJoin",Convert.ToString(m_boolCheckBotMailOnJoin)});
			dt.Rows.Add(new Object[] {"IntervalLoggingEnabled",Convert.ToString(m_boolIntervalLoggingEnabled)});
			dt.Rows.Add(new Object[] {"PasswordOverride",Convert.ToString(m_strPasswordOverride)});
			dt.Rows.Add(new Object[] {"StartLocationX",Convert.ToString(m_intStartLocationX)});
			dt.Rows.Add(new Object[] {"StartLocationY",Convert.ToString(m_intStartLocationY)});
			dt.Rows.Add(new Object[] {"StartSizeHeight",Convert.ToString(m_intStartSizeHeight)});
			dt.Rows.Add(new Object[] {"StartSizeWidth",Convert.ToString(m_intStartSizeWidth)});
			dt.Rows.Add(new Object[] {"StartWindowState",Convert.ToString(m_strStartWindowState)});
			dt.Rows.Add(new Object[] {"TagBanEnabled",Convert.ToString(m_boolTagBanEnabled)});
			dt.Rows.Add(new Object[] {"TagBanRestrictMode",Convert.ToString(m_boolTagBanRestrictMode)});
			dt.Rows.Add(new Object[] {"TagBanMessage",Convert.ToString(m_strTagBanMessage)});
			dt.Rows.Add(new Object[] {"TagBanAction",Convert.ToString(m_strTagBanAction)});


			try 
			{
				// GetAppDirectory keeps the trailing backslash when the path has one, so the file
				// name is appended without a separator; Load builds the same path.
				string strConfigFilename = GetAppDirectory() + "xbotconfig.xml";
				// WriteSchema embeds the schema in the file, so Load's XmlReadMode.Auto gets the
				// string column types from the file itself.
				ds.WriteXml(strConfigFilename,XmlWriteMode.WriteSchema);
			}
			catch(Exception eX)
			{
				// Any failure here, such as a directory that can't be written, is rethrown with
				// the original error as InnerException. On Load's fallback path this exception
				// leaves Load.
				throw new Exception("Failed to save the configuration file.", eX);
			}


		}

		/// <summary>
		/// Maps each setting name to its switch case number. The field is static: the first Load
		/// that finds it null fills it, and every later Load on any instance reuses it.
		/// </summary>
		private static Hashtable m_SettingCases;

		/// <summary>
		/// Applies saved values over the current fields without resetting them first. A setting
		/// missing from the file keeps its present value, which on a fresh instance is the
		/// constructor default. Rows with unknown names are skipped, and a value that fails to
		/// parse leaves its field as it was.
		/// </summary>
		public void Load()
		{
			// Switch statement workaround
			if (m_SettingCases==null)
			{
				// Capacity 144, load factor 0.5. The default comparer makes lookups
				// case-sensitive, so a row named accountname matches no entry. Adding the same
				// name twice would throw ArgumentException here on the first Load.
				Hashtable table = new Hashtable(144,.5f);
				table.Add("AccountName",0);
				table.Add("AccountPassword",1);
				table.Add("HomeChannel",2);
				table.Add("ConnectionIP",3);
				table.Add("LogPath",4);
				table.Add("LogFileName",5);
				table.Add("ConnectionPort",6);
				table.Add("AutoReconnect",7);
				table.Add("CaptureIP",8);
				table.Add("CaptureIPInterval",9);
				table.Add("LoggingEnabled",10);
				table.Add("PageWaveFile",11);
				table.Add("PageRepeat",12);
				table.Add("PageRepeatInterval",13);
				table.Add("PageStartEnabled",14);
				table.Add("CommandPrefix",15);
				table.Add("BotEnabled",16);
				table.Add("ModerateByProxy",17);
				table.Add("StrikeCheckInterval",18);
				table.Add("IncludeTimestamp",19);
				table.Add("LastOptionTab",20);
				table.Add("FontName",21);
				table.Add("FontSize",22);
				table.Add("MySQLDriver",23);
				table.Add("MySQLIp",24);
				table.Add("MySQLPort",25);
				table.Add("MySQLDb",26);
				table.Add("MySQLUser",27);
				table.Add("MySQLPassword",28);
				table.Add("MySQLOption",29);
				table.Add("DatabaseType",30);
				table.Add("Debug",31);
				table.Add("GreetingsEnabled",32);
				table.Add("LockoutRank",33);
				table.Add("LockoutMethod",34);
				table.Add("LockoutMessage",35);
				table.Add("LockoutEnabled",36);
				table.Add("Moderate",37);
				table.Add("LockCHAT",38);
				table.Add("LockD2XP",39);
				table.Add("LockDSHR",40);
				table.Add("LockD2DV",41);
				table.Add("LockSEXP",42);
				table.Add("LockSTAR",43);
				table.Add("LockSSHR",44);
				table.Add("LockWAR3",45);
				table.Add("LockDRTL",46);
				table.Add("LockJSTR",47);
				table.Add("LockW2BN",48);
				table.Add("ClientLockPrivLevel",49);
				table.Add("ClientLockMethod",50);
				table.Add("ClientLockMessage",51);
				table.Add("RegistrationUnbanEnabled",52);
				table.Add("RegistrationUnbanScanInterval",53);
				table.Add("ShowJoinMessages",54);
				table.Add("LimitChatDisplay",55);
				table.Add("AutoConnectOnLaunch",56);
				table.Add("AutoClearAcctHistoryCheckBox",57);
				table.Add("ChatDisplayLines",58);
				table.Add("AutoPopUpWhisper",59);
				table.Add("CheckBotMailOnJoin",60);
				table.Add("IntervalLoggingEnabled",61);
				table.Add("PasswordOverride",62);
				table.Add("StartLocationX",63);
				table.Add("StartLocationY",64);
				table.Add("StartSizeHeight",65);
				table.Add("StartSizeWidth",66);
				table.Add("StartWindowState",67);
				table.Add("TagBanEnabled",68);
				table.Add("TagBanRestrictMode",69);
				table.Add("TagBanMessage",70);
				table.Add("TagBanAction",71);
				// Assigned only after all 72 entries have been added, so a later Load that finds
				// it non-null gets the full table.
				m_SettingCases=table;
			}
			DataSet ds = new DataSet();
			try 
			{
				string strConfigFilename = GetAppDirectory() + "xbotconfig.xml";
				// Auto mode uses the inline schema that Save writes. Any exception, from a missing
				// file or from malformed XML alike, goes to the catch, which writes defaults over
				// the file, so the earlier contents of an unreadable file are lost.
				ds.ReadXml(strConfigFilename, XmlReadMode.Auto);
			}
			catch 
			{
				// The defaults are restored before saving so the file written holds only default
				// values, not a mix with anything set earlier on this instance. Reading right
				// after Save depends on Save having written the file; a failed write throws
				// from Save.
				Initialize();
				Save();
				string strConfigFilename = GetAppDirectory() + "xbotconfig.xml";
				// This read is outside any try, so if the freshly written file still can't be
				// read, the exception leaves Load.
				ds.ReadXml(strConfigFilename, XmlReadMode.Auto);
			}

			// Looked up by the exact table name that Save creates.
			DataTable dt = ds.Tables["Settings"];
			
			foreach(DataRow dr in dt.Rows)
			{
				// A DBNull name converts to an empty string, which is not in the table, so that
				// row falls to -1.
				string settingName=dr["SettingName"].ToString();
				if(settingName!=null)
				switch(m_SettingCases[settingName]!=null?(int)m_SettingCases[settingName]:-1)
				{
					// For an unknown name the Hashtable indexer returns null, which becomes -1; no
					// case handles -1, so the row is ignored. Values are unboxed as int, so every
					// table entry must be added as an int or the cast throws. If the file holds
					// the same name twice, the later row wins.
					case 0:
						// String settings are copied as text. An empty or DBNull value stores an
						// empty string here, not the default.
						m_strAccountName=dr["SettingValue"].ToString();
						break;
					case 1:
						m_strAccountPassword=dr["SettingValue"].ToString();
						break;
					case 2:
						m_strHomeChannel=dr["SettingValue"].ToString();
						break;
					case 3:
						m_strConnectionIP=dr["SettingValue"].ToString();
						break;
					case 4:
						m_strLogPath=dr["SettingValue"].ToString();
						break;
					case 5:
						m_strLogFileName=dr["SettingValue"].ToString();
						break;
					case 6:
						// A non-numeric or out-of-range value makes Convert.ToInt32 throw, and the
						// empty catch leaves the field unchanged. For example, ConnectionPort text
						// abc on a fresh instance leaves the port at 6112.
						try{m_intConnectionPort=Convert.ToInt32(dr["SettingValue"].ToString());}catch {}
						break;
					case 7:
						// Convert.ToBoolean accepts True or False in any letter case, with
						// surrounding whitespace allowed. Text such as 1, yes or an empty value
						// throws, the error is swallowed, and the field keeps its current value.
						try{m_boolAutoReconnect=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 8:
						try{m_boolCaptureIP=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 9:
						try{m_intCaptureIPInterval=Convert.ToInt32(dr["SettingValue"].ToString());}catch {}
						break;
					case 10:
						try{m_boolLoggingEnabled=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 11:
						m_strPageWaveFile=dr["SettingValue"].ToString();
						break;
					case 12:
						try{m_boolPageRepeat=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 13:
						try{m_intPageRepeatInterval=Convert.ToInt32(dr["SettingValue"].ToString());}catch {}
						break;
					case 14:
						try{m_boolPageStartEnabled=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 15:
						// ToString on a column value doesn't throw for DBNull, so in the string
						// cases the try only matters if the column access itself fails.
						try{m_strCommandPrefix=dr["SettingValue"].ToString();}catch {}
						break;
					case 16:
						try{m_boolBotEnabled=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;

					case 17:
						try{m_boolModerateByProxy=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;

					case 18:
						try{m_intStrikeCheckInterval=Convert.ToInt32(dr["SettingValue"].ToString());}catch {}
						break;

					case 19:
						try{m_boolIncludeTimestamp=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;

					case 20:
						try{m_intLastOptionTab=Convert.ToInt32(dr["SettingValue"].ToString());}catch {}
						break;
				
					case 21:
						try{m_strFontName=dr["SettingValue"].ToString();}catch {}
						break;

					case 22:
						try{m_floatFontSize=Convert.ToSingle(dr["SettingValue"].ToString());}catch {}
						break;
	
					case 23:
						try{m_strMySQLDriver=dr["SettingValue"].ToString();}catch {}
						break;

					case 24:
						try{m_strMySQLIp=dr["SettingValue"].ToString();}catch {}
						break;
						
					case 25:
						try{m_strMySQLPort=dr["SettingValue"].ToString();}catch {}
						break;
					case 26:
						try{m_strMySQLDb=dr["SettingValue"].ToString();}catch {}
						break;
					case 27:
						try{m_strMySQLUser=dr["SettingValue"].ToString();}catch {}
						break;
					case 28:
						try{m_strMySQLPassword=dr["SettingValue"].ToString();}catch {}
						break;
					case 29:
						try{m_strMySQLOption=dr["SettingValue"].ToString();}catch {}
						break;
					case 30:
						try{m_strDatabaseType=dr["SettingValue"].ToString();}catch {}
						break;
					case 31:
						try{m_boolDebug=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 32:
						try{m_boolGreetingsEnabled=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 33:
						try{m_intLockoutRank=Convert.ToInt32(dr["SettingValue"].ToString());}catch {}
						break;
					case 34:
						try{m_strLockoutMethod=dr["SettingValue"].ToString();}catch {}
						break;
					case 35:
						try{m_strLockoutMessage=dr["SettingValue"].ToString();}catch {}
						break;
					case 36:
						try{m_boolLockoutEnabled=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 37:
						try{m_boolModerate=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 38:
						try{m_boolLockCHAT=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 39:
						try{m_boolLockD2XP=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 40:
						try{m_boolLockDSHR=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 41:
						try{m_boolLockD2DV=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 42:
						try{m_boolLockSEXP=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 43:
						try{m_boolLockSTAR=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 44:
						try{m_boolLockSSHR=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 45:
						try{m_boolLockWAR3=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 46:
						try{m_boolLockDRTL=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 47:
						try{m_boolLockJSTR=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 48:
						try{m_boolLockW2BN=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 49:
						// Like LockoutRank above, this int is not range-checked: any value
						// Convert.ToInt32 parses is accepted.
						try{m_intClientLockPrivLevel=Convert.ToInt32(dr["SettingValue"].ToString());}catch {}
						break;
					case 50:
						try{m_strClientLockMethod=dr["SettingValue"].ToString();}catch {}
						break;
					case 51:
						try{m_strClientLockMessage=dr["SettingValue"].ToString();}catch {}
						break;
					case 52:
						try{m_boolRegistrationUnbanEnabled=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 53:
						try{m_intRegistrationUnbanScanInterval=Convert.ToInt32(dr["SettingValue"].ToString());}catch {}
						break;
					case 54:
						try{m_boolShowJoinMessages=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 55:
						try{m_boolLimitChatDisplay=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 56:
						try{m_boolAutoConnectOnLaunch=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 57:
						try{m_boolAutoClearAcctHistoryCheckBox=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 58:
						try{m_intChatDisplayLines=Convert.ToInt32(dr["SettingValue"].ToString());}catch {}
						break;
					case 59:
						try{m_boolAutoPopUpWhisper=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 60:
						try{m_boolCheckBotMailOnJoin=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 61:
						try{m_boolIntervalLoggingEnabled=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 62:
						try{m_strPasswordOverride=dr["SettingValue"].ToString();}catch {}
						break;
					case 63:
						try{m_intStartLocationX=Convert.ToInt32(dr["SettingValue"].ToString());}catch {}
						break;
					case 64:
						try{m_intStartLocationY=Convert.ToInt32(dr["SettingValue"].ToString());}catch {}
						break;
					case 65:
						try{m_intStartSizeHeight=Convert.ToInt32(dr["SettingValue"].ToString());}catch {}
						break;
					case 66:
						try{m_intStartSizeWidth=Convert.ToInt32(dr["SettingValue"].ToString());}catch {}
						break;
					case 67:
						try{m_strStartWindowState=dr["SettingValue"].ToString();}catch {}
						break;
					case 68:
						try{m_boolTagBanEnabled=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 69:
						try{m_boolTagBanRestrictMode=Convert.ToBoolean(dr["SettingValue"].ToString());}catch {}
						break;
					case 70:
						try{m_strTagBanMessage=dr["SettingValue"].ToString();}catch {}
						break;
					// Case 71 is the highest number in the table. A new setting would take 72 here
					// and in the table, and would also need its row in Save.
					case 71:
						try{m_strTagBanAction=dr["SettingValue"].ToString();}catch {}
						break;

				}
			}
	
		}

		/// <summary>
		/// Returns the directory of the xbot assembly
		/// </summary>
		public static string GetAppDirectory()
		{
			// Location is the full path of the loaded assembly file, file name included.
			string strResult = System.Reflection.Assembly.GetExecutingAssembly().Location;

			// If anything in this block throws, the empty catch returns the path unchanged.
			try 
			{			
				int intBeforePosition;
				// Finds the last backslash. For C:\apps\xbot\xbot.exe (length 21) this gives 12,
				// and Remove(13, 8) then drops xbot.exe, leaving C:\apps\xbot\ with its trailing
				// backslash.
				intBeforePosition = strResult.LastIndexOf("\\") ;
				// If there is no backslash the index is -1, and Remove(0, Length) yields an empty
				// string. Callers then open xbotconfig.xml as a relative path, resolved against
				// the current directory.
				strResult = strResult.Remove(intBeforePosition + 1, strResult.Length - intBeforePosition - 1); 
			}
			catch 
			{			
			}
			return(strResult);
		}
	}
}
