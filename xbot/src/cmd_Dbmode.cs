/*
 * Switches the stored database type between Local and MySQL, or reports the current type when
 * given no argument. A change requires the override password and is saved through XbotConfig.Save.
 * The connection already in use is not touched here.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;

namespace xbot
{
	/// <summary>
	/// This class implements the database mode command.
	/// </summary>
	public class cmd_Dbmode
	{
		public cmd_Dbmode()
		{
		}

		public static ArrayList Process (IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList command_arraylist = new ArrayList();
			string abMode = SubCmd;
			string abPassword = "";

			if (SubCmdExist)
			{

				try
				{
					// The text is "<mode> <password>". Without a space, the whole text is the mode
					// and the password stays empty.
					abMode = SubCmd.Substring(0,SubCmd.IndexOf(" ",0));
					abPassword = SubCmd.Substring(SubCmd.IndexOf(" ",0) + 1);
				}
				catch{}

				if (abPassword != xbotSettings.PasswordOverride)
				{
					command_arraylist.Add("Incorrect password. Canceled.");
					return command_arraylist;
				}

				try
				{
					// Mode names match case-insensitively; any other name is rejected without
					// saving.
					switch(abMode.ToLower())
					{
						case "local":
							xbotSettings.DatabaseType = "Local";
							xbotSettings.Save();
							command_arraylist.Add("Db is now pointing to Local.");
							break;
						case "mysql":
							xbotSettings.DatabaseType = "MySQL";
							xbotSettings.Save();
							command_arraylist.Add("Db is now pointing to MySQL.");
							break;
						default:
							command_arraylist.Add("Valid db modes are Local and MySQL. Canceled.");
							break;
					}

				}
				catch(Exception error)
				{
					throw new Exception(error.Message,error);
				}

			}
			else
				command_arraylist.Add("The database is currently in " + xbotSettings.DatabaseType + " mode.");

			
			return command_arraylist;
		}
	}
}
