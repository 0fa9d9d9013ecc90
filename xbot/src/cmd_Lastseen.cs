/*
 * Looks up the account named by the first word of the argument and replies with its last-seen
 * date, or with a message when no name is given or the account is unknown.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Lastseen
	{
		public cmd_Lastseen()
		{
		}
		
		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();
			string strOutMsg = "";

			string TargetAccount = SubCmd;

			if (SubCmdExist)
			{				
				#region parse arguments and setup needed variables
				try
				{
					// Without a space, Substring(0, -1) throws and the catch keeps the whole
					// argument as the account name; any extra words are ignored.
					TargetAccount = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));					
				}
				catch
				{
				}
				#endregion
				
				Account myAccount = new Account(DbCommand, TargetAccount);

				if (myAccount.ExistsInDb)
				{
					OutMsg.Add("The account " + myAccount.AccountName + " was last seen " + myAccount.LastSeenDate + ".");
				}
				else
				{
					strOutMsg = "That user does not exist in the database.";
				}
			}
			else
			{
				strOutMsg = "No account name was supplied.";
			}

			OutMsg.Add(strOutMsg);
			
			return OutMsg;
		}
	}
}
