/*
 * Lifts a ban, with the first word naming the account. Unless the account holds the highest
 * privilege level, a locally banned account is reset and saved. Then, whatever the local state, an
 * unban is either whispered to each proxy moderator or emitted as a /unban line.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Unban
	{
		public cmd_Unban()
		{
			
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();
 
			string outmsgStr = "";
			string TargetAccount = SubCmd;

			if (SubCmdExist)
			{				
				#region parse arguments and setup needed variables
				try
				{
					TargetAccount = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));					
				}
				catch
				{
				}
				#endregion

				// This lookup only serves the rank check; the account is loaded again below for
				// the status change.
				Account sqlAccount = new Account(DbCommand, TargetAccount);

				if (sqlAccount.Priv != XbotData.GetMaxPriv(DbCommand))
				{
					Account myAccount = new Account(DbCommand, TargetAccount);
				
					if (myAccount.ExistsInDb)
					{
						// An account not marked "Banned", strike counts included, is left
						// unchanged; only a note is added.
						if (myAccount.Status != "Banned")
						{
							outmsgStr = "Note: The account " + TargetAccount + " is not listed as banned in the local database.";
							OutMsg.Add(outmsgStr);
						}
						else
						{
							// Unbanning resets the status to "Normal", clearing any strike count
							// and strike state as well.
							myAccount.Status = "Normal";
							myAccount.StrikeState = false;
							myAccount.StatusDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
							myAccount.StatusReason = "Unbanned by " + AcctName;
							myAccount.Update();
						}
					}
					else
					{
						// In proxy mode the note is skipped and an empty line is added in its
						// place.
						if (!xbotSettings.ModerateByProxy)
						{
							outmsgStr = "Note: The account " + TargetAccount + " not found in local database.";
						}

						OutMsg.Add(outmsgStr);
					}
				
					// The proxy or direct unban is sent even when the local record was not banned
					// or not found.
					if (xbotSettings.ModerateByProxy)
					{
						#region Proxy forwarding logic -----------------------------
						ArrayList ModList = XbotData.GetProxyMods();
						string ModProxyCommand = "";

						if (ModList.Count > 0)
						{
							foreach(string[] strArr in ModList)
							{
								string SendTo = strArr[0];
								string Prefix = strArr[1];
								string KickWord = strArr[2];
								string StrikeWord = strArr[3];
								string BanWord = strArr[4];

								// Unlike kick and strike, the word after the prefix is always the
								// literal "unban". No field of the moderator entry supplies it,
								// and no reason is passed.
								string UnbanCmd = "unban";
								ModProxyCommand = "/w " + SendTo + " " + Prefix + UnbanCmd + " " + TargetAccount;
								OutMsg.Add(ModProxyCommand);

								ModProxyCommand = "The request to unban " + TargetAccount + " was forwarded to " + SendTo + ".";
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
						string UnBanAccount = "";
						
						UnBanAccount = "/unban " + TargetAccount;
						OutMsg.Add(UnBanAccount);
						OutMsg.Add("Account Unbanned: " + TargetAccount);
						#endregion -------------------------------------------------
					}
				}
				else
				{
					OutMsg.Add("That rank should not be banned....");
				}													
			}
			else
			{
				OutMsg.Add("You did not supply an account to unban.");
			}

			return OutMsg;
		}


	}
}
