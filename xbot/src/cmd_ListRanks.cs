/*
 * Builds one reply line listing every privilege description from XbotData.GetAllPrivDesc,
 * separated by commas.
 */
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_ListRanks
	{
		public cmd_ListRanks()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();
			string strOutMsg = "";

			// Get list of priv level descriptions
			ArrayList PrivList = XbotData.GetAllPrivDesc(DbCommand);

			if (PrivList.Count > 0)
			{
				strOutMsg = "Currents privilege levels are: ";
				foreach (string PrivDescription in PrivList)
				{
					strOutMsg = strOutMsg + PrivDescription + ", ";
				}

				// Drops the trailing ", " left by the loop, so "User" and "Mod" end the line as
				// "User, Mod". This runs only when at least one description was added.
				strOutMsg = strOutMsg.Remove(strOutMsg.Length - 2, 2);
			}
			else
			{
				strOutMsg = "There are currently no user rankings configured.";
			}

			OutMsg.Add(strOutMsg);
			
			return OutMsg;
		}
	}
}
