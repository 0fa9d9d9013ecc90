/*
 * Reads out the caller's new botmail, including mail for linked accounts, then deletes it.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Readmail
	{
		public cmd_Readmail()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			// Get new botmail for the account and its linked accounts
			ArrayList OutMsg = new ArrayList();
 
			try
			{
				ArrayList  MailArrayList = BotMail.GetNewBotMailForLinkedAccounts(DbCommand, AcctName);

				if (MailArrayList.Count > 0)
				{				
					foreach (BotMail mymail in MailArrayList)
					{
						OutMsg.Add("Botmail From: " + mymail.FromAcctName + ", Sent: " + mymail.SendDate);

						// Messages longer than 80 characters go out as two lines: the first 80
						// characters after "Msg: ", then the rest unsplit. A 200-character message
						// gives 80 characters, then 120.
						if (mymail.Message.Length > 80)
						{
							OutMsg.Add("Msg: " + mymail.Message.Substring(0,80));
							OutMsg.Add(mymail.Message.Substring(80));
						}
						else
						{
							OutMsg.Add("Msg: " + mymail.Message);
						}
						
					} 
				
					// Delete the mail items that were just read.
					BotMail.DeleteAllForLinkedAccounts(DbCommand, AcctName);
				
				}
				else
				{
					OutMsg.Add("Sorry, %a, you have no unread botmail.");
				}
				
			}
			catch(Exception e)
			{
				// Deletion runs only after every message is formatted, so an exception before it
				// leaves the mail stored; the exception is rethrown with the same message.
				throw(new Exception(e.Message, e));
			}

			return OutMsg;
		}
	}
}
