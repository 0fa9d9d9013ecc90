/*
 * Handles %clearstatus for an account below the maximum rank. It resets the local record to Normal
 * with an empty reason and no pending strike ban, and emits an in-game /unban line. The /unban is
 * issued even when the account is not in the local database; in that case a note replaces the
 * confirmation.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;

namespace xbot
{
	/// <summary>
	/// This class implements the %clearstatus command.
	/// </summary>
	public class cmd_Clearstatus
	{
		public cmd_Clearstatus()
		{
		}

		public static ArrayList Process (IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{

			ArrayList command_arraylist = new ArrayList();
			string msg = "";
			string abAccountName = SubCmd;
			
			if (SubCmdExist)
			{

				try
				{
					abAccountName = SubCmd.Substring(0,SubCmd.IndexOf(" ",0));
				}
				catch{}


				Account account = new Account(DbCommand,abAccountName);

				if (account.Priv != XbotData.GetMaxPriv(DbCommand))
				{

					// A second Account is loaded for the same name, and only this one is changed
					// and saved.
					Account account2 = new Account(DbCommand,abAccountName);
						
					if ( account2.ExistsInDb )
					{
						account2.Status = "Normal";
						account2.StatusDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
						account2.StatusReason = "";
						account2.StrikeState = false; //false  == no next-time-ban-date
						account2.Update();
							
						command_arraylist.Add("Status set to Normal...");
					}
					else
					{
						if (!xbotSettings.ModerateByProxy)
							msg = "Note: The account " + abAccountName + " not found in local database.";
						command_arraylist.Add(msg);
					}

					string in_game_unban = "";
					// The unban line carries only the account name; any words after it are
					// dropped.
					in_game_unban = "/unban " + abAccountName;

					//Store the command as a whisper
					command_arraylist.Add(in_game_unban);
						
				}
				else
					command_arraylist.Add("That rank should already be Normal...");
			}
			else
				command_arraylist.Add("You did not supply an account to unban.");
			
			return command_arraylist;
		}
	}
}
