/*
 * Shows or changes the lockout setting. With no argument it reports whether lockout is enabled.
 * With "on" or "off" as the first word it updates LockoutEnabled and persists it with Save before
 * replying.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Lockout
	{
		public cmd_Lockout()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			string lockoutcmd = SubCmd;

			if (SubCmdExist)
			{
				try
				{
					lockoutcmd = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));
				}                    
				catch
				{
				}

				try
				{
					// The mode is lowercased first, so "ON" and "Off" match; any other word
					// changes nothing.
					switch(lockoutcmd.ToLower())
					{
						case "on":
						{
							xbotSettings.LockoutEnabled = true;
							xbotSettings.Save();
							OutMsg.Add("Lockout Enabled.");
							break;
						}

						case "off":
						{
							xbotSettings.LockoutEnabled = false;
							xbotSettings.Save();
							OutMsg.Add("Lockout Disabled.");
							break;
						}

						default:
						{
							OutMsg.Add("Unrecognized mode.");
							break;
						}
					}
				}
				catch(Exception e)
				{
					// Failures such as an error from Save are rethrown with the same message, with
					// the original kept as the inner exception.
					throw(new Exception(e.Message, e));
				}
				

			}
			else
			{
				if (xbotSettings.LockoutEnabled)
				{
					OutMsg.Add("Lockout is currently enabled.");
				}
				else
				{
					OutMsg.Add("Lockout is currently disabled."); 
				}

			}
			
			return OutMsg;
		}
	}
}
