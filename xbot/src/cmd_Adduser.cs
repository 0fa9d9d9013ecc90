/*
 * Adds an account named by the first word of the %adduser text, refusing if that account already
 * exists. The new account gets the lowest rank from XbotData.GetLowestRankNumber and status
 * Normal. The reply is a single line.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;

namespace xbot
{
	/// <summary>
	/// This class implements the %adduser command.
	/// </summary>
	public class cmd_Adduser
	{
		public cmd_Adduser()
		{
		}

		public static ArrayList Process (IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList command_arraylist = new ArrayList();
			string abAccountName = SubCmd;

			if (SubCmdExist)
			{

				try
				{
					// Keeps the text before the first space. With no space, IndexOf returns -1,
					// Substring throws, and the whole text stays as the name. Example: "bob spam"
					// gives "bob", and "bob" stays "bob".
					abAccountName = SubCmd.Substring(0,SubCmd.IndexOf(" ",0));
				}
				catch {}

				try
				{
					Account tmp_acct = new Account(DbCommand,abAccountName);

					if (tmp_acct.ExistsInDb)
					{
						command_arraylist.Add("That account already exists in the database. Canceled.");
						return command_arraylist;
					}
					else
						tmp_acct = null;

					Account account = new Account(DbCommand);
					account.AccountName = abAccountName;
					account.Priv = XbotData.GetLowestRankNumber(DbCommand);
					account.Status = "Normal";
					account.StatusReason = "Manually added to database.";
					account.Add();
					command_arraylist.Add("Successfully added.");
				}
				catch(Exception error)
				{
					throw new Exception(error.Message,error);
				}

			}
			else
				command_arraylist.Add("No account name was supplied.");
			
			return command_arraylist;
		}
	}
}
