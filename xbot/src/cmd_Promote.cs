/*
 * Raises an account one step to the next privilege level from XbotData.GetNextPrivLevel and saves
 * it with Update. Promotion into the highest level, or of an account already at it, is refused, so
 * only levels below the maximum can be reached this way.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Promote
	{
		public cmd_Promote()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			string outmsgStr = "";
			string TargetAccount = SubCmd;
			string NewPrivDesc = "";
			int MaxPrivLevel = -1;

			Account myAccount = new Account(DbCommand);

			if (SubCmdExist)
			{				
				#region parse arguments and setup needed variables
				try
				{
					// Only the first word names the account; with no space the catch keeps the
					// whole argument.
					TargetAccount = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));					
				}
				catch
				{
				}
				#endregion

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
						// With levels 1, 2 and 3 and a maximum of 3, an account at 1 moves to 2,
						// while one at 2 would reach 3 and is refused here.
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
						// A next level of zero or less is treated as none above; the reply then
						// depends on whether the account already holds the maximum.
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
