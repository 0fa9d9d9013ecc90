/*
 * Replies with the machine's local date and time in the current culture's format. It adds the
 * daylight or standard time zone name, depending on whether daylight saving applies now.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Time
	{
		public cmd_Time()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			TimeZone MyTimeZone = TimeZone.CurrentTimeZone;

			if (MyTimeZone.IsDaylightSavingTime(DateTime.Now))
			{
				OutMsg.Add("The local time is: " + DateTime.Now.ToString() + " (" + TimeZone.CurrentTimeZone.DaylightName+ ")");
			}
			else
			{
				OutMsg.Add("The local time is: " + DateTime.Now.ToString() + " (" + TimeZone.CurrentTimeZone.StandardName + ")");
			}

			return OutMsg;
		}
	}
}
