/*
 * Replies to %endpage with "Pager silenced." when PageRepeatingCurrently is true and "Pager not
 * active." otherwise. The result is a single line.
 */
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;

namespace xbot
{
	/// <summary>
	/// This class implements the %endpage command.
	/// </summary>
	public class cmd_EndPage
	{
		public cmd_EndPage()
		{
		}

		public static ArrayList Process (IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{

			ArrayList command_arraylist = new ArrayList();
			string msg = "";

			if (xbotSettings.PageRepeatingCurrently)
				msg = "Pager silenced.";
			else
				msg = "Pager not active.";
			
			command_arraylist.Add(msg);

			return command_arraylist;
		}
	}
}
