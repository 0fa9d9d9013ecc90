/*
 * Handles %flush by returning an empty list, so no reply or command line is produced; none of its
 * arguments are read.
 */
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;

namespace xbot
{
	/// <summary>
	/// This class implements the %flush command.
	/// </summary>
	public class cmd_Flush
	{
		public cmd_Flush()
		{
		}

		public static ArrayList Process (IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{

			ArrayList command_arraylist = new ArrayList();
			
			return command_arraylist;
		}

	}
}
