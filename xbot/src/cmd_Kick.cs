/*
 * Turns a kick request into reply lines for the caller. The first word of the argument names the
 * account and the rest is the reason. Accounts at the highest privilege level, as reported by
 * XbotData.GetMaxPriv, are refused. Otherwise, depending on ModerateByProxy, it either emits a
 * whispered kick request to each configured proxy moderator or emits a direct /kick line.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Kick
	{
		public cmd_Kick()
		{

		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			string TargetAccount = SubCmd;
			string ReasonForKick = "";

			if (SubCmdExist)
			{				
				#region parse arguments and setup needed variables
				try
				{
					// With no space, IndexOf returns -1 and Substring throws, so the catch leaves
					// the whole argument as the target and the reason empty. For example, "bob
					// spamming" gives "bob" and "spamming".
					TargetAccount = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));
					ReasonForKick = SubCmd.Substring(SubCmd.IndexOf(" ", 0) + 1);
				}                    
				catch
				{
				}
				#endregion

				Account myAccount = new Account(DbCommand, TargetAccount);

				if (myAccount.Priv != XbotData.GetMaxPriv(DbCommand))
				{
					if (xbotSettings.ModerateByProxy)
					{
						#region Proxy forwarding logic -----------------------------
						ArrayList ModList = XbotData.GetProxyMods();
						string ModProxyCommand = "";

						if (ModList.Count > 0)
						{
							// Each entry is read as a string array with at least five fields. Each
							// moderator adds two lines, the whisper and a confirmation, so two
							// moderators give four lines.
							foreach(string[] strArr in ModList)
							{
								string SendTo = strArr[0];
								string Prefix = strArr[1];
								string KickWord = strArr[2];
								string StrikeWord = strArr[3];
								string BanWord = strArr[4];

								ModProxyCommand = "/w " + SendTo + " " + Prefix + KickWord + " " + TargetAccount + " " + ReasonForKick;
								OutMsg.Add(ModProxyCommand);

								ModProxyCommand = "The request to kick " + TargetAccount + " was forwarded to " + SendTo + ".";
								OutMsg.Add(ModProxyCommand);             
							}
						}
						else
						{
							OutMsg.Add("This bot is configured to moderate by proxy, but there are no proxy mods configured.");
						}
						#endregion -------------------------------------------------
					}
					else
					{
						#region Normal action logic --------------------------------
						string KickAccount = "";
						
						KickAccount = "/kick " + TargetAccount + " " + ReasonForKick;
						OutMsg.Add(KickAccount);
						OutMsg.Add("Account Kicked: " + TargetAccount);
						#endregion -------------------------------------------------
					}
				}
				else
				{
					OutMsg.Add("That rank may not be kicked.");
				}				
			}
			else
			{
				OutMsg.Add("You did not supply an account to kick.");
			}

			return OutMsg;
		}

	}
}
