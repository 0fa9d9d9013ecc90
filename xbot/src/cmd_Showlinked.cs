/*
 * Lists the accounts linked to a named account, ten names per reply line, or explains why none can
 * be shown.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Showlinked
	{
		public cmd_Showlinked()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			string outmsg = "";
			string targetaccount = SubCmd;

			if (SubCmdExist)
			{				
				#region parse arguments and setup needed variables
				try
				{
					targetaccount = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));					
				}
				catch
				{
				}
				#endregion
				
				Account myAccount = new Account(DbCommand, targetaccount);

				if (myAccount.ExistsInDb)
				{			
					ArrayList LinkedAccts = Account.GetLinkedAccountNames(DbCommand, targetaccount);
					
					if (LinkedAccts.Count > 0)
					{
						outmsg = "";
						
						int rowcount = 1;

						foreach (string linkedacctname in LinkedAccts)
						{
							// Names one to nine raise rowcount to 10. The tenth takes the else
							// branch, which closes the line without its trailing comma and resets
							// the count, so 23 names give lines of 10, 10 and 3.
							if (rowcount < 10)
							{
								outmsg += linkedacctname;
								outmsg += ", ";
							
								rowcount++;
							}
							else
							{
								rowcount = 1;
							
								outmsg += linkedacctname;
								outmsg += ", ";

								outmsg = outmsg.Remove(outmsg.Length - 2, 2);
								OutMsg.Add(outmsg);

								outmsg = "";
							}
						}

						try
						{
							// Strips the last trailing comma. When the loop ended on a full line
							// the text is empty, and an empty line is still added below.
							outmsg = outmsg.Remove(outmsg.Length - 2, 2);
						}
						catch
						{
							//this catch is here if the text ends on the 10th row.
						}
						
					
						OutMsg.Add(outmsg);
						
					}
					else
					{
						OutMsg.Add("That account is not linked.");
					}
					
				}
				else
				{
					OutMsg.Add("That user does not exist in the database.");
				}
			}
			else
			{
				OutMsg.Add("No account name was supplied.");
			}
			
			return OutMsg;
		}
	}
}
