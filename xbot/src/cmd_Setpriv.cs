/*
 * Sets an account to a named rank given as "account rank" and saves it with Update. The rank name
 * is turned into a level with XbotData.GetPrivLevel. Neither granting the highest level nor
 * changing an account that holds it is allowed.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Setpriv
	{
		public cmd_Setpriv()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			
			ArrayList OutMsg = new ArrayList();

			string outmsgStr = "";
			string TargetAccount = SubCmd;
			string PrivDesc = "";

			if (SubCmdExist)
			{				
				#region parse arguments and setup needed variables
				try
				{
					TargetAccount = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));
					PrivDesc = SubCmd.Substring(SubCmd.IndexOf(" ", 0) + 1);
				}                    
				catch
				{
				}
				#endregion

				// With no rank name, or no argument at all, nothing is added and the returned list
				// is empty.
				if (PrivDesc != "")
				{
					Account myAccount = new Account(DbCommand, TargetAccount);

					if (myAccount.ExistsInDb)
					{
						int NewPrivLevel = XbotData.GetPrivLevel(DbCommand, PrivDesc);

						// A level of zero or less is treated as an unknown rank name.
						if (NewPrivLevel > 0)
						{
							int HighestPrivLevel = XbotData.GetMaxPriv(DbCommand);

							if (NewPrivLevel != HighestPrivLevel)
							{							
								if (myAccount.Priv != HighestPrivLevel)
								{
									myAccount.Priv = NewPrivLevel;
									myAccount.Update();

									// The reply echoes the rank name as typed, not as stored.
									outmsgStr = myAccount.AccountName + " set to " + PrivDesc + ".";
								}
								else
								{
									outmsgStr = myAccount.AccountName + " is of the highest rank and may not be demoted remotely.";
								}
							}
							else
							{
								outmsgStr = "Remotely setting rank of " + PrivDesc + " is not allowed.";
							}

						}
						else
						{

							outmsgStr = "That privilege level does not exist. Use %clistranks for a list of current rank names.";
						}
			
					}
					else
					{
						outmsgStr = "That account does not exist in the database.";
					}

					OutMsg.Add(outmsgStr);

				}			
			}
			
			return OutMsg;
		}

	}
}
