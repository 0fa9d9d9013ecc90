/*
 * Replies with one line giving the bot version from XbotConfig.XbotVersion; the argument and
 * caller are ignored.
 */
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Version
	{
		public cmd_Version()
		{
			
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			string strOutMsg = "";

			strOutMsg = "Xbot version " + xbotSettings.XbotVersion;
			OutMsg.Add(strOutMsg);
			
			return OutMsg;
		}

	}
}
