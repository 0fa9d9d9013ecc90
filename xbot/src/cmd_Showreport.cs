/*
 * Shows an account's status followed by every report on file for it, one report string per line.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Showreport
	{
		public cmd_Showreport()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{			
			ArrayList OutMsg = new ArrayList();

			string ReportAgainst = SubCmd;

			if (SubCmdExist)
			{				
				#region parse arguments and setup needed variables
				try
				{
					ReportAgainst = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));					
				}
				catch
				{
				}
				#endregion

				Account myAccount = new Account(DbCommand, ReportAgainst);

				int strikelevel = -1;
				string strikestatus = string.Empty;

				try
				{
					// A numeric status such as "2" is shown as "Strike 2"; text such as "Banned"
					// fails the conversion and is shown as is.
					strikelevel = Convert.ToInt32(myAccount.Status);
					strikestatus = "Strike " + strikelevel.ToString();
				}
				catch
				{
					
					strikestatus = myAccount.Status; 
					
				}


				// The header uses the name as typed and does not check that the account exists.
				OutMsg.Add("Account Name: " + ReportAgainst + " Status: " + strikestatus + " The following reports are on file:");

				ArrayList ReportList = XbotData.GetAllReports(DbCommand, ReportAgainst);

				if (ReportList.Count == 0)
				{
					OutMsg.Add("(There are none.)");
				}
				else
				{
					// Reports arrive as ready-made strings and are passed through unchanged.
					foreach (string myReport in ReportList)
					{
						OutMsg.Add(myReport);
					}
				}
			
			}
			else
			{
				OutMsg.Add("You did not supply an account. Canceled.");
			}

			return OutMsg;
		}

	}
}
