/*
 * Answers %chelp from tblCommand through its own OleDbConnection built from XbotData.myconnstring,
 * not through the passed command. With a command name, it returns that command's help text if the
 * command's level is at most the caller's userpriv. Without one, it lists the enabled command
 * names the caller may use, six to a line. Errors are shown in a MessageBox, and the lines
 * gathered so far are returned.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;

namespace xbot
{
	/// <summary>
	/// This class implements the %help command.
	/// </summary>
	public class cmd_Help
	{
		public cmd_Help()
		{
		}

		public static ArrayList Process (IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{

			ArrayList command_arraylist = new ArrayList();
			string msg = "";

			if (SubCmdExist)
			{
				OleDbConnection myconn = new OleDbConnection(XbotData.myconnstring()); 

				try
				{
					// This means there IS a help command AND userpriv variable was provided.

					string mycmd = "select CommandHelp from tblCommand where CommandName = ? and CommandLevel <= " + userpriv + ";";
					
					OleDbCommand mycommand = new OleDbCommand(mycmd,myconn);
					// The ? placeholder is positional for OleDb, so the parameter's name does not
					// matter. A null name is bound as an empty string.
					mycommand.Parameters.AddWithValue("@CommandName", SubCmd ?? "");
					myconn.Open();
					OleDbDataReader myreader = mycommand.ExecuteReader();

					msg = "";	

					if (myreader.Read())
						msg += myreader["CommandHelp"].ToString();
					else
						msg = "Command does not exist or you do not have sufficient rights.";
					
					command_arraylist.Add(msg);

					myreader.Close();
					myconn.Close();
				}
				catch(Exception error)
				{
					MessageBox.Show(error.Message);
				}
				finally
				{
					myconn.Close();
				}

			}
			else
			{

				OleDbConnection myconn = new OleDbConnection(XbotData.myconnstring()); 

				try
				{
					// This means there NOT a help command AND no userpriv variable was provided. List all help commands.
			
					string mycmd = "select CommandName from tblCommand where CommandLevel <= " + userpriv + " and enabled = true order by CommandName;";
				
					OleDbCommand mycommand = new OleDbCommand(mycmd,myconn);
					myconn.Open();
					OleDbDataReader myreader = mycommand.ExecuteReader();

					msg = "Type %chelp <cmd> where <cmd> is one of the following:  ";

					int ii = 1;
					while (myreader.Read())
					{
						// Names 1 to 5 of each group are appended. The sixth name closes the line,
						// trims its trailing ", " and starts a new one. The first line also
						// carries the header text.
						if (ii < 6)
						{
							msg += myreader["CommandName"].ToString();
							msg += ", ";
							ii++;
						}
						else
						{
							ii = 1;
							msg += myreader["CommandName"].ToString();
							msg += ", ";
							msg = msg.Remove(msg.Length-2,2); //removes trailin ',' and space
							command_arraylist.Add(msg);
							msg = "";
						}
					}
					try
					{
						// Trims the last partial line. When the names fill whole lines, msg is
						// empty, so Remove throws and the error is ignored; an empty line is still
						// added by finally.
						msg = msg.Remove(msg.Length-2,2); //removes trailin ',' and space
					}
					catch
					{
					}
					finally
					{
						command_arraylist.Add(msg);
					}
					myreader.Close();
					myconn.Close();

				}
				catch(Exception error)
				{
					MessageBox.Show(error.Message);
				}
				finally
				{
					myconn.Close();
				}
			}
			return command_arraylist;
		}
	}
}
