/*
 * Records a report against an account. The first word is the reported account and the rest is the
 * reason, stored with the caller as the reporter.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Report
	{
		public cmd_Report()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			
			ArrayList OutMsg = new ArrayList();
			
			string TargetAccount = SubCmd;
			string ReasonForReport = "";

			if (SubCmdExist)
			{				
				#region parse arguments and setup needed variables
				try
				{
					TargetAccount = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));
					ReasonForReport = SubCmd.Substring(SubCmd.IndexOf(" ", 0) + 1);
				}                    
				catch
				{
				}
				#endregion

				// A single word leaves the reason empty, so the report is cancelled rather than
				// stored.
				if (ReasonForReport == string.Empty)
				{
					OutMsg.Add("You did not give a reason for your report. Canceled.");
				}
				else
				{
					// The report is written before the existence check, so reports on unknown
					// names are kept and only the reply changes.
					XbotData.AddReport(DbCommand, AcctName, TargetAccount, ReasonForReport);
					if (XbotData.IsAccountInDb(DbCommand, TargetAccount))
					{
						OutMsg.Add("Your report has been added to the database.");
					}
					else
					{
						OutMsg.Add("The account, " + TargetAccount + ", does not exist in the database (wrong spelling?).. report added anyway.");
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
