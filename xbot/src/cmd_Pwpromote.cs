/*
 * Performs the same one-step promotion as the plain promote command, but first requires the text
 * after the account name to equal XbotConfig.PasswordOverride. A wrong password returns at once
 * with a single cancel line, before any account lookup or change.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Pwpromote
	{
		public cmd_Pwpromote()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			string outmsgStr = "";
			string TargetAccount = SubCmd;
			string NewPrivDesc = "";
			int MaxPrivLevel = -1;
			string userpassword = "";

			Account myAccount = new Account(DbCommand);

			if (SubCmdExist)
			{				
				#region parse arguments and setup needed variables
				try
				{
					TargetAccount = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));
					// Everything after the first space is the password, spaces included, so "bob
					// open sesame" gives the account "bob" and the password "open sesame".
					userpassword = SubCmd.Substring(SubCmd.IndexOf(" ", 0) + 1);
				}
				catch
				{
				}
				#endregion

				// The comparison is an exact, case-sensitive string match; when there is no space
				// the password stays empty.
				if(userpassword != xbotSettings.PasswordOverride)
				{
					OutMsg.Add("Incorrect password. Canceled.");
					return OutMsg;
				}

				myAccount = new Account(DbCommand, TargetAccount);

				if (myAccount.ExistsInDb)
				{
					// Get the priv level above the account's current one
					int PromoteToPrivLevel = XbotData.GetNextPrivLevel(DbCommand, myAccount.Priv);

					// Get max priv level
					MaxPrivLevel = XbotData.GetMaxPriv(DbCommand);
					
					// Validate priv level exists					
					if (PromoteToPrivLevel > 0)
					{
						// As in the plain promote path, the highest level can neither be granted
						// nor taken from an account here, and a zero or negative next level means
						// there is none above.
						if (PromoteToPrivLevel != MaxPrivLevel)
						{							
							if (myAccount.Priv != MaxPrivLevel)
							{
								myAccount.Priv = PromoteToPrivLevel;
								myAccount.Update();

								NewPrivDesc = XbotData.GetPrivDesc(DbCommand, PromoteToPrivLevel);
								outmsgStr = myAccount.AccountName + " set to " + NewPrivDesc + ".";
							}
							else
							{
								outmsgStr = myAccount.AccountName + " is of the highest rank and may not be altered remotely.";
							}
						}
						else
						{
							outmsgStr = "You may not remotely promote to the highest rank.";
						}
					}
					else
					{
						if (MaxPrivLevel == myAccount.Priv)
						{
							outmsgStr = "Already at the highest rank.";
						}
						else
						{
							outmsgStr = "The rank you are attempting to set does not exist.";
						}
					}
			
				}
				else
				{
					outmsgStr = "That account does not exist in the database.";
				}
			}
			else
			{
				outmsgStr = "No account name was supplied.";
			}

			OutMsg.Add(outmsgStr);
			
			return OutMsg;
		}
	}
}
