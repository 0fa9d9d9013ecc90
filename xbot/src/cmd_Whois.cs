using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Whois
	{
		public cmd_Whois()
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
					TargetAccount = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));					
				}
				catch
				{
				}
				#endregion
				
				Account myAccount = new Account(DbCommand, TargetAccount);

				if (myAccount.ExistsInDb)
				{
					string strikestate = "";

					//check and see if we're using a number (possible strike level) and then append it to the word "Strike" for a neater look

					if (myAccount.Status.Length < 3)
					{
						try
						{
							strikestate = "Strike " + myAccount.Status.ToString();
						}
						catch
						{
						}
					}
					else
					{
						strikestate = myAccount.Status;
					}
			
					strOutMsg = "Account Name: " + myAccount.AccountName + ", Rank: " + myAccount.PrivName + ", Status: " + strikestate + ", Status Date: " + myAccount.StatusDate;

					// When a reason is stored the summary goes out here and the reason becomes the
					// second line; otherwise the summary is the only line, added below.
					if (myAccount.StatusReason != "")
					{
						OutMsg.Add(strOutMsg);
						strOutMsg = "Reason for current status: " + myAccount.StatusReason;
					}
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
