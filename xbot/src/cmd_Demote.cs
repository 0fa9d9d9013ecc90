/*
 * Handles %demote by lowering a stored account to the level XbotData.GetPreviousPrivLevel gives
 * for its current one. It then replies with the new rank's description. Every path adds exactly
 * one reply line.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;

namespace xbot
{
	/// <summary>
	/// This class implements the %demote command.
	/// </summary>
	public class cmd_Demote
	{
		public cmd_Demote()
		{
		}

		public static ArrayList Process (IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList command_arraylist = new ArrayList();
			string msg = "";
			string abAccountName = SubCmd;
			string prank = "";

			if (SubCmdExist)
			{

				try
				{
					abAccountName = SubCmd.Substring(0,SubCmd.IndexOf(" ",0));
				}
				catch{}

				Account account = new Account(DbCommand,abAccountName);
					
				if ( account.ExistsInDb )
				{

					int prevpriv = XbotData.GetPreviousPrivLevel(DbCommand,account.Priv);

					// A result of zero or less is taken as no lower level. Two cases are refused
					// before saving: a previous level equal to the maximum, and an account that
					// itself holds the maximum.
					if (prevpriv > 0)
					{
					
						int maxpriv = XbotData.GetMaxPriv(DbCommand);

						if (prevpriv == maxpriv)
						{
							msg  = "You may not remotely promote to the highest rank.";
						}
						else 
						{
							if (account.Priv == maxpriv)
							{
								msg = account.AccountName + " is of the highest rank and may not be demoted remotely.";
							}
							else
							{
								account.Priv = prevpriv;
								account.Update();
									
								prank = XbotData.GetPrivDesc(DbCommand,prevpriv);
								msg = account.AccountName + " set to " + prank + ".";
							}

						}
					}
					else
						msg = "Already at lowest rank.";
				}
				else
					msg = "That user does not exist in the database.";
			}
			else
				msg = "No account name was supplied.";
			
			command_arraylist.Add(msg);

			return command_arraylist;
		}
	}
}
