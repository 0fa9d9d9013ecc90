/*
 * Handles %clearstrike <account> [reason], removing one strike from a local account below the
 * maximum rank. Status holds "Banned", "Normal" or a strike count written as a number. Banned and
 * Normal accounts are refused with a message, and nothing is sent in game.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;

namespace xbot
{
	/// <summary>
	/// This class implements the %clearstrike command.
	/// </summary>
	public class cmd_Clearstrike
	{
		public cmd_Clearstrike()
		{
		}

		public static ArrayList Process (IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList command_arraylist = new ArrayList();
			string msg = "";
			string abAccountName = SubCmd;
			string reason = "";

			if (SubCmdExist)
			{

				try
				{
					abAccountName = SubCmd.Substring(0,SubCmd.IndexOf(" ",0));
					reason = SubCmd.Substring(SubCmd.IndexOf(" ",0) + 1);
				}
				catch{}


				Account account = new Account(DbCommand,abAccountName);

				if (account.Priv != XbotData.GetMaxPriv(DbCommand))
				{

					if ( account.ExistsInDb )
					{

						if (account.Status == "Banned")
						{
							msg = "Note: The account " + abAccountName + " is banned in the database. Cannot remove a strike.";
							command_arraylist.Add(msg);
						}
						else if (account.Status == "Normal")
						{
							msg = "That account does not have any strikes. Canceled.";
							command_arraylist.Add(msg);
						}
						else
						{
							try
							{
								// Strike counts step down by one, and removing the last strike
								// returns the account to Normal. Example: "3" becomes "2", and "1"
								// becomes "Normal". Any other non-numeric status makes
								// Convert.ToInt32 throw, which is rewrapped.
								if (Convert.ToInt32(account.Status) > 1)
									account.Status = Convert.ToString(Convert.ToInt32(account.Status) - 1);
								else
									account.Status = "Normal";
								
								// As in %clearstatus, StrikeState is cleared after any removal,
								// even when strikes remain.
								account.StrikeState = false;

							}
							catch (Exception error)
							{
								throw new Exception("Could not remove a strike.",error);
							}

							// The same sortable 24-hour form as the other commands.
							account.StatusDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

							// The reason is prefixed with the issuer and "(unstruck)", so the
							// stored reason records who removed the strike.
							if (reason != "")
								account.StatusReason = "By " + AcctName + ": (unstruck) " + reason;
							else
								account.StatusReason = "By " + AcctName + ": (unstruck) No reason given.";
								
							account.Update();
							command_arraylist.Add("Strike successfully removed.");

						}
					}
					else
					{
						if (!xbotSettings.ModerateByProxy)
							msg = "Note: The account " + abAccountName + " not found in database.";
						command_arraylist.Add(msg);
					}
						
				}
				else
					command_arraylist.Add("The clearstrike command does not apply to accounts with the maximum rank.");

			}
			else
				command_arraylist.Add("You did not supply an account to strike.");
			
			return command_arraylist;
		}
	}
}
