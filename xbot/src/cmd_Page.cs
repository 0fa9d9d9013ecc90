/*
 * Only chooses the reply text for a page request from the pager settings. No paging happens in
 * this method, and PageRepeatingCurrently is read but not changed here.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Page
	{
		public cmd_Page()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			string pageoutmsg = "";

			if (xbotSettings.PagerEnabled)
			{
				if (xbotSettings.PageRepeat)
				{
					if (!xbotSettings.PageRepeatingCurrently)
					{
						// The interval is divided by 1000 for display in seconds, so a setting of
						// 30000 shows as 30.
						pageoutmsg = "Paging. . . Set to repeat every " + Convert.ToString(xbotSettings.PageRepeatInterval / 1000) + " seconds.";
					}
					else
					{
						pageoutmsg = "Pager already activated.";
					}
				}
				else
				{
					pageoutmsg = "Page sent . . .";
				}
			}
			else
			{
				pageoutmsg = "Sorry, paging is currently disabled.";
			}

			OutMsg.Add(pageoutmsg);
			
			return OutMsg;
		}
	}
}
