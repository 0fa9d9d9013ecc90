/*
 * Echoes the whole argument back as one reply line, spaces included; with no argument the line is
 * an empty string.
 */
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Say
	{
		public cmd_Say()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			string SayingWhat = "";

			if (SubCmdExist)
			{
				SayingWhat = SubCmd;
			}
			
			OutMsg.Add(SayingWhat);
		
			return OutMsg;
		}
	}
}
