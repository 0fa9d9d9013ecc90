/*
 * Replies with the single line "/resign", for whatever sends these reply lines; none of the
 * parameters are used.
 */
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Resign
	{
		public cmd_Resign()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			OutMsg.Add("/resign");
			
			return OutMsg;
		}
	}
}
