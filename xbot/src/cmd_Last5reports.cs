/*
 * Lists up to five recent reports, one line per report showing who was reported, the reason, the
 * reporter and the date, or a single placeholder line when there are none.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Last5reports
	{
		public cmd_Last5reports()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			try
			{
				ArrayList ReportList = Report.GetRecentReports(DbCommand, 5);

				if (ReportList.Count == 0)
				{
					OutMsg.Add("(There are none.)");
				}
				else
				{
					foreach (Report myReport in ReportList)
					{
						string ReportLine = "";

						ReportLine = "Who: " + myReport.ReportedAccount + ", Re: " + myReport.Reason + ", By: " + myReport.ReportingAccount + " on " + myReport.ReportDate; 
						OutMsg.Add(ReportLine);
					}				
				}				
			}
			catch(Exception e)
			{
				// Any failure, including one in the report lookup, is rethrown with a fixed
				// message and the original as the inner exception.
				throw(new Exception("Failed to get last 5 reports.", e));
			}
			
			return OutMsg;
		}
	}
}
