using System;
using System.Data;
using System.Collections;

namespace xbot
{
	/// <summary>
	/// This class implements the %purgeguests command: it deletes the accounts at the lowest
	/// rank, the rank new accounts are recorded with.
	/// </summary>
	public class cmd_Purgeguests
	{
		public cmd_Purgeguests()
		{
		}

		public static ArrayList Process (IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList command_arraylist = new ArrayList();
			int guestpriv = XbotData.GetLowestRankNumber(DbCommand);

			try
			{
				DbCommand.Parameters.Clear();
				DbCommand.CommandText = "delete from tblUsers where priv = " + AutoResponse.AddParameter(DbCommand, "priv", guestpriv) + ";";
				int count = DbCommand.ExecuteNonQuery();
				command_arraylist.Add("Deleted " + count + " guest account(s) from the database.");
			}
			catch(Exception error)
			{
				throw new Exception("Failed to purge guests.", error);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}

			return command_arraylist;
		}
	}
}
