/*
 * Describes one bot command loaded from the tblCommand table and runs it against an incoming chat
 * message. A caller builds the object with a command name, and LoadCommandInfo looks that name up
 * to fill the flags, level, trigger type and output type. Process then checks the trigger type and
 * the user's privilege level, and sends the lowercased command name to a matching handler class.
 * It turns that handler's lines into outgoing text, adding a whisper prefix where the output type
 * calls for one. Process also uses the static CommandLocator overloads to split the raw message
 * into command and subcommand.
 */
namespace xbot
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Data.OleDb;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for XbotCommand.
	/// </summary>
	public class XbotCommand
	{
		/// <summary>
		/// Passed to XbotData.GetUserPriv and to every handler in Process; LoadCommandInfo does not
		/// use it and opens its own OleDb connection instead.
		/// </summary>
		private System.Data.IDbCommand m_cmd;

		private bool			m_boolValidCommand;
		private string			m_strCommandName;
		private int				m_intCommandLevel;
		private bool			m_boolEnabled;
		private string			m_strHelpText;
		private string			m_strTriggerType;
		private string			m_strOutputType;
		/// <summary>
		/// Process sets this for commands the caller must finish itself: clearlog, cleardisplay,
		/// page, lockout, dbmode, endpage and flush. Only Initialize resets it, so once it is true
		/// it stays true for later Process calls on the same object.
		/// </summary>
		private bool			m_boolProcessInMain;
		private bool			m_boolConfigurable;

		
		public bool ValidCommand
		{
			get{return m_boolValidCommand;}
			set{m_boolValidCommand = value;}
		}

		public string CommandName
		{
			get{return m_strCommandName;}
			set{m_strCommandName = value;}
		}

		public int CommandLevel
		{
			get{return m_intCommandLevel;}
			set{m_intCommandLevel = value;}
		}

		public bool Enabled
		{
			get{return m_boolEnabled;}
			set{m_boolEnabled = value;}
		}

		public string HelpText
		{
			get{return m_strHelpText;}
			set{m_strHelpText = value;}
		}

		public string TriggerType
		{
			get {return m_strTriggerType;}
			set {m_strTriggerType = value;}
		}

		public string OutputType
		{
			get {return m_strOutputType;}
			set {m_strOutputType = value;}
		}
		public bool ProcessInMain
		{
			get {return m_boolProcessInMain;}
		}
		public bool Configurable
		{
			get {return m_boolConfigurable;}
		}





		/// <summary>
		/// Leaves every field at its Initialize default without reading the database, so
		/// ValidCommand is false and Process produces no output unless LoadCommandInfo is called
		/// first.
		/// </summary>
		public XbotCommand(IDbCommand DbCommand)
		{
			Initialize();
		}

		/// <summary>
		/// Stores the command object, resets the defaults and loads the named command. Any failure,
		/// including a database error that LoadCommandInfo has already wrapped, is wrapped again,
		/// so the caller sees one outer exception.
		/// </summary>
		public XbotCommand(IDbCommand DbCommand, string Cmd) 
		{
			try 
			{
				m_cmd = DbCommand;
				Initialize();
				this.LoadCommandInfo(Cmd);
                
			}
			catch( Exception e )
			{
				throw new Exception("Failed to initialize XbotCommand object.", e);
			}
		}


		private void Initialize()
		{
			m_boolValidCommand		= false;	//default command to invalid
			m_strCommandName		= "";
			m_intCommandLevel		= -1;		//set to invalid
			m_boolEnabled			= false;
			m_strHelpText			= "";
			m_strTriggerType		= "";
			m_strOutputType			= "";
			m_boolProcessInMain		= false;
			m_boolConfigurable		= false;
		}

		/// <summary>
		/// Looks the name up with a parameterized query, where null becomes an empty string, and
		/// copies only the first matching row. With no match only ValidCommand is cleared, and the
		/// other fields keep whatever values they had. The reader and connection are closed in
		/// finally whether or not reading succeeded. A missing column, or a null in CommandLevel,
		/// Enabled or Configurable, throws and is rethrown as a wrapped exception.
		/// </summary>
		public void LoadCommandInfo(string Cmd)
		{
			//read EVERYTHING about the given command into the object 


			OleDbConnection cn = new OleDbConnection(XbotData.myconnstring());

			string strSQL;
			strSQL = "select * from tblCommand where CommandName = ?;";
			
			
			OleDbCommand cmd = new OleDbCommand(strSQL, cn);
			cmd.Parameters.Add("CommandName", OleDbType.VarWChar).Value = (Cmd == null ? "" : Cmd);

			OleDbDataReader dr = null;



			try 
			{
				cn.Open();
				dr = cmd.ExecuteReader();
				if( dr.Read() ) 

				{
					m_boolValidCommand = true;
					
					m_strCommandName			= dr["CommandName"].ToString();
					m_intCommandLevel			= dr.GetInt32(dr.GetOrdinal("CommandLevel"));
					m_boolEnabled				= dr.GetBoolean(dr.GetOrdinal("Enabled"));
					m_strHelpText				= dr["CommandHelp"].ToString();
					m_strTriggerType			= dr["TriggerType"].ToString();
					m_strOutputType				= dr["OutputType"].ToString();
					m_boolConfigurable			= dr.GetBoolean(dr.GetOrdinal("Configurable"));

				}
				else
				{
					m_boolValidCommand = false;
				}

			}
			catch( Exception e )
			{
				throw new Exception("Failed to load command info.", e);
			}
			finally
			{
				if( dr != null)
					dr.Close();
				cn.Close();
						
			}



			return;
		}
		/// <summary>
		/// Returns the text between the first character and the first space, treating the first
		/// character as a prefix to skip. For "!help me", IndexOf gives 5, so Substring(1, 4)
		/// returns "help". With no space, IndexOf is -1 and the length becomes -2, which throws, so
		/// the catch returns everything after the first character, for example "help" for "!help".
		/// An empty or null message throws from inside the catch.
		/// </summary>
		public static string CommandLocator(string strMsg)
		{
			//given the full message text, returns "command"

			string strCmdTmp = "";

			try
			{
				strCmdTmp = strMsg.Substring(1, strMsg.IndexOf(" ",0) - 1);

				
			}
            catch
			{
				strCmdTmp = strMsg.Substring(1);

			}



			return strCmdTmp;

		}
		/// <summary>
		/// Splits the message the same way as the single-result overload, and also returns the text
		/// after the first space. For "!help me too", Cmd is "help", SubCmd is "me too" and the
		/// result is true. For "!help" the Substring length goes negative, so the catch sets Cmd to
		/// "help", SubCmd to "" and the result stays false. A trailing space, as in "!help ", still
		/// counts as a subcommand, with SubCmd empty.
		/// </summary>
		public static bool CommandLocator(string strMsg, out string Cmd, out string SubCmd)
		{
			//given the full message text, retursn "command" and "SubCommand"
			//returns true if the given string broke down into both a command and a subcommand (i.e. space found)
			//returns false if no space found (only command, no subcommand)

			bool HasSubCommand = false;
			

			try
			{
				Cmd = strMsg.Substring(1, strMsg.IndexOf(" ",0) - 1);
				SubCmd = strMsg.Substring(strMsg.IndexOf(" ", 0)+1);

				HasSubCommand = true;
			}
            catch
			{
				Cmd = strMsg.Substring(1);
				SubCmd = "";
				

			}

			return HasSubCommand;

		}

		/// <summary>
		/// Returns true when a handler's output, or the insufficient-rights reply, is meant to be
		/// sent, and those non-empty lines go into arrDataToSend; strDataToDisplayOnly is always
		/// returned empty. The trigger type gates the command first, then the privilege level is
		/// checked, then the handler runs, and then its lines are formatted.
		/// </summary>
		public bool Process (string strAcct, string strMsg, bool WasWhispered, XbotConfig xbotSettings,
                             out ArrayList arrDataToSend, out string strDataToDisplayOnly)
		{
			//returns TRUE if the Command was found AND
			//has been set to process the Output within.
			//garuanteed that the DataToSend array will have everything (if anything) from command and subcommand
			strDataToDisplayOnly = "";
			arrDataToSend =  new ArrayList();;
			ArrayList arrOutput = new ArrayList();

			bool boolResult = false;
			int UserPriv = -1;
			bool IsCommand = false;
			

			if(this.m_boolValidCommand) //and command is enabled
			{
				if(this.m_boolEnabled)
				{
					// Only a valid, enabled command can pass: BOTH accepts any message, TALK only
					// unwhispered ones, WHISPER only whispered ones, and any other trigger type
					// leaves IsCommand false.
					switch(this.m_strTriggerType)
					{
						case "BOTH":
							IsCommand = true;
							break;
						case "TALK":
							if(!WasWhispered)
								IsCommand = true;
							else
								IsCommand = false;
							break;
						case "WHISPER":
							IsCommand = WasWhispered;
							break;
						default:
							break;
					}
				}
			}

			//determine if true command, and break command from subcommand
			string strCommand, strSubCommand;
			// The split and the privilege lookup below both run even when IsCommand is already
			// false.
			bool hasSubCommand = CommandLocator(strMsg, out strCommand, out strSubCommand);

			//Get users priv level 
			UserPriv = XbotData.GetUserPriv(m_cmd, strAcct);

			if (IsCommand) //if we should still process this command
			{
				// This comparison is on the raw, case-sensitive name, so "DBMODE" goes through the
				// privilege check, even though the switch below lowercases it and still matches
				// dbmode.
				if (strCommand == "dbmode" || strCommand == "pwpromote")
				{
					;//no priv check needed go down to switch below
				}
				else
				{
					//do priv check
					if (this.m_intCommandLevel > UserPriv)
					{
						// A command level above the user's blocks the command. A proxy moderator
						// under ModerateByProxy gets no reply at all, and anyone else gets the
						// rights message and a true result. For example, level 3 against a
						// UserPriv of 1 is refused.
						IsCommand = false;
						if (xbotSettings.ModerateByProxy && XbotData.IsProxyMod(strAcct))
						{
							;
						}
						else
						{
							arrOutput.Add("You have insufficient rights.");
							boolResult = true;
						}
							
					}
				}
			}




			if (IsCommand) //if we should still process this command
			{
				//String is converted to all lowercase for non-case sensitivity on command processing
				//subcommands must be all lower case:  (i.e. takes username uncapitalized)
				switch(strCommand.ToLower())
				{
					case "help":
						arrOutput = cmd_Help.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					// clearlog and cleardisplay run no handler and leave boolResult false; they
					// only set ProcessInMain for the caller.
					case "clearlog":
						this.m_boolProcessInMain = true;
						break;
					case "cleardisplay":
						this.m_boolProcessInMain = true;
						break;
					case "page":
						arrOutput = cmd_Page.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						this.m_boolProcessInMain = true;
						break;
					case "random":
						arrOutput = cmd_Random.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "lockout":
						arrOutput = cmd_Lockout.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						this.m_boolProcessInMain = true;
						break;
					case "dbmode":
						arrOutput = cmd_Dbmode.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						this.m_boolProcessInMain = true;
						break;
					case "pwpromote":
						arrOutput = cmd_Pwpromote.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "endpage":
						arrOutput = cmd_EndPage.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						this.m_boolProcessInMain = true;
						break;
					// flush runs its handler but keeps boolResult false, so its lines are never
					// copied into arrDataToSend.
					case "flush":
						arrOutput = cmd_Flush.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = false;
						this.m_boolProcessInMain = true;
						break;
					case "8ball":
						arrOutput = cmd_8ball.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "listranks":
						arrOutput = cmd_ListRanks.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "say":
						arrOutput = cmd_Say.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "setpriv":
						arrOutput = cmd_Setpriv.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "promote":
						arrOutput = cmd_Promote.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "resign":
						arrOutput = cmd_Resign.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "adduser":
						arrOutput = cmd_Adduser.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "purgeguests":
						arrOutput = cmd_Purgeguests.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "rejoin":
						arrOutput = cmd_Rejoin.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "demote":
						arrOutput = cmd_Demote.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "who":
						arrOutput = cmd_Who.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "lastseen":
						arrOutput = cmd_Lastseen.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "last5reports":
						arrOutput = cmd_Last5reports.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "showlinked":
						arrOutput = cmd_Showlinked.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "time":
						arrOutput = cmd_Time.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "report":
						arrOutput = cmd_Report.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "clearstrike":
						arrOutput = cmd_Clearstrike.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "showreport":
						arrOutput = cmd_Showreport.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "whois":
						arrOutput = cmd_Whois.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "sendmail":
						arrOutput = cmd_Sendmail.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "readmail":
						arrOutput = cmd_Readmail.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					case "version":
						arrOutput = cmd_Version.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
						boolResult = true;
						break;
					// For the moderation commands ban, unban, clearstatus, strike and kick, a
					// proxy moderator under ModerateByProxy is skipped silently even with enough
					// privilege, which leaves boolResult false.
					case "ban":
						if (xbotSettings.ModerateByProxy && XbotData.IsProxyMod(strAcct))
						{
							;
						}
						else
						{
							arrOutput = cmd_Ban.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
							boolResult = true;
						}
						break;
					case "unban":
						if (xbotSettings.ModerateByProxy && XbotData.IsProxyMod(strAcct))
						{
							;
						}
						else
						{
							arrOutput = cmd_Unban.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
							boolResult = true;
						}
						break;
					case "clearstatus":
						if (xbotSettings.ModerateByProxy && XbotData.IsProxyMod(strAcct))
						{
							;
						}
						else
						{
							arrOutput = cmd_Clearstatus.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
							boolResult = true;
						}
						break;
					case "strike":
						if (xbotSettings.ModerateByProxy && XbotData.IsProxyMod(strAcct))
						{
							;
						}
						else
						{
							arrOutput = cmd_Strike.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
							boolResult = true;
						}
						break;
					case "kick":
						if (xbotSettings.ModerateByProxy && XbotData.IsProxyMod(strAcct))
						{
							;
						}
						else
						{
							arrOutput = cmd_Kick.Process(m_cmd, strAcct, UserPriv, xbotSettings, hasSubCommand, strSubCommand);
							boolResult = true;
						}
						break;
					default:
						break;
				}
			}

            if (boolResult)
            { 
                try
                {
                    foreach (string Line in arrOutput)
                    {
                        string lineToSend = "";
                        // Dropping empty lines here also keeps Substring(0, 1) below from running
                        // on an empty string.
                        if (Line != "")
                        {
                            // WHISPER output, and TRIGGER output for a whispered message, gets "/w
                            // <account> " added in front unless the line already starts with "/".
                            // For example, account bob and line "Hi" give "/w bob Hi". Any other
                            // output type passes lines through unchanged.
                            if (m_strOutputType == "WHISPER")
                                if (Line.Substring(0, 1) != "/")
                                    lineToSend = Line.Insert(0, "/w " + strAcct + " ");
                                else
                                    lineToSend = Line;
                            else
                                if (m_strOutputType == "TRIGGER")
                                    if (WasWhispered)
                                        if (Line.Substring(0, 1) != "/")
                                            lineToSend = Line.Insert(0, "/w " + strAcct + " ");
                                        else
                                            lineToSend = Line;
                                    else
                                        lineToSend = Line;
                                else
                                    lineToSend = Line;

                            arrDataToSend.Add(lineToSend);
                        }
                    }
                }
                catch (System.Exception err)
                {
                    // If an entry is not a string, or any other exception occurs in the loop, the
                    // stack trace is shown in a message box and the remaining lines are dropped.
                    System.Windows.Forms.MessageBox.Show(err.StackTrace);
                }

            }
            // A handler that returns a single empty line signals that there is nothing to send, so
            // the result becomes false even though boolResult was set.
            if (arrOutput.Count == 1 && arrOutput[0].ToString() == "")
                boolResult = false;
            return boolResult;

		}
	}
}
