/*
 * Answers %8ball. Any text after the command gets one line from Magic8Ball.GetSaying, and a bare
 * command gets a fixed reply saying no question was asked. The database, account and settings
 * arguments are not read.
 */
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;

namespace xbot
{
	/// <summary>
	/// This class implements the %8ball command.
	/// </summary>
	public class cmd_8ball
	{
		public cmd_8ball()
		{
		}

		public static ArrayList Process (IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
            ArrayList command_arraylist = new ArrayList();
			string abSaying = "";

			if (SubCmdExist)
			{
				abSaying = Magic8Ball.GetSaying();
				command_arraylist.Add(abSaying);
			}
			else
				command_arraylist.Add("The Magic 8 Ball says: You didn't ask a question, silly.");

		    return command_arraylist;
		}
	}
}
