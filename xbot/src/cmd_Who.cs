/*
 * Lists the channel members held in XbotConfig.UtilityObject, which must be an ArrayList of names,
 * after a header line naming the channel and the bot account.
 */
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Who
	{
		public cmd_Who()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList myMembers = (ArrayList) xbotSettings.UtilityObject;

			ArrayList WhoOutMsg = new ArrayList();

			string FormattedOutMsg = "";

			FormattedOutMsg = "The following people are in channel " + xbotSettings.CurrentChannel + " with " + xbotSettings.AccountName + ": ";
			WhoOutMsg.Add(FormattedOutMsg);

			FormattedOutMsg = string.Empty;

			int rowcount = 1;

			foreach (string MemberName in myMembers)
			{
				// Nine names go on each line. Names one to eight raise rowcount to 9, and the
				// ninth closes the line and resets it, so 20 names give lines of 9, 9 and 2.
				if (rowcount < 9)
				{
					FormattedOutMsg += MemberName;
					FormattedOutMsg += ", ";
							
					rowcount++;
				}
				else
				{
					rowcount = 1;
							
					FormattedOutMsg += MemberName;
					FormattedOutMsg += ", ";

					FormattedOutMsg = FormattedOutMsg.Remove(FormattedOutMsg.Length - 2, 2);
					WhoOutMsg.Add(FormattedOutMsg);

					FormattedOutMsg = "";
				}
			}

			try
			{
				FormattedOutMsg = FormattedOutMsg.Remove(FormattedOutMsg.Length - 2, 2);
			}
			catch
			{
				//this catch is here if the text ends on the 9th row.
			}
						
					
			WhoOutMsg.Add(FormattedOutMsg);


			return WhoOutMsg;
		}

	}
}
