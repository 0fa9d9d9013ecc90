/*
 * Issues a strike. The first word is the account and the rest is the reason. In proxy mode it only
 * whispers a strike request to each proxy moderator, with no local check. Otherwise it raises the
 * stored strike count, turns it into "Banned" at the maximum, saves it, and emits a /ban line plus
 * a confirmation.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Strike
	{
		public cmd_Strike()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			string outmsgStr = "";
			string TargetAccount = SubCmd;
			string ReasonForStrike = "";
			bool strikeok = true;

			if (SubCmdExist)
			{				
				#region parse arguments and setup needed variables
				try
				{
					TargetAccount = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));
					ReasonForStrike = SubCmd.Substring(SubCmd.IndexOf(" ", 0) + 1);
				}                    
				catch
				{
				}
				#endregion
				
				// The proxy branch runs before any rank check, unlike kick, which refuses the
				// highest rank first.
				if (xbotSettings.ModerateByProxy)
				{
					#region Proxy forwarding logic -----------------------------
					ArrayList ModList = XbotData.GetProxyMods();
					string ModProxyCommand = "";

					if (ModList.Count > 0)
					{
						foreach(string[] strArr in ModList)
						{
							string SendTo = strArr[0];
							string Prefix = strArr[1];
							string KickWord = strArr[2];
							string StrikeWord = strArr[3];
							string BanWord = strArr[4];

							// Strike forwards use StrikeWord after the prefix, where kick uses
							// KickWord.
							ModProxyCommand = "/w " + SendTo + " " + Prefix + StrikeWord + " " + TargetAccount + " " + ReasonForStrike;
							OutMsg.Add(ModProxyCommand);

							ModProxyCommand = "The request to strike " + TargetAccount + " was forwarded to " + SendTo + ".";
							OutMsg.Add(ModProxyCommand);             
						}
					}
					else
					{
						OutMsg.Add("This bot is configured to moderate by proxy, but there are no proxy mods configured.");
					}
					#endregion -------------------------------------------------
				}
				else
				{
					#region Normal action logic --------------------------------

					Account myAccount = new Account(DbCommand, TargetAccount);

					// Holders of the highest privilege level cannot be struck.
					if (myAccount.Priv != XbotData.GetMaxPriv(DbCommand))
					{					
						if (myAccount.ExistsInDb)
						{
							if (myAccount.Status == "Banned")
							{
								outmsgStr = "Note: The account " + TargetAccount + " is already banned in the local database. Action canceled.";
								OutMsg.Add(outmsgStr);
								strikeok = false;
							}
							else
							{
								//increment strike level
								try
								{
									// A numeric status above zero is a strike count. With a
									// maximum of 3 and a last strike 5 minutes ago, "2" becomes
									// "3" and "3" becomes "Banned". A status such as "Normal"
									// throws FormatException and starts at "1".
									if (Convert.ToInt32(myAccount.Status) > 0)
									{
										System.TimeSpan span = System.DateTime.Now - Convert.ToDateTime(myAccount.StatusDate);

										// StatusDate is parsed back from the yyyy-MM-dd HH:mm:ss
										// text written below. Strikes less than 2 minutes apart
										// are refused, and nothing is saved or sent.
										if (span.TotalMinutes >= 2)
										{
											if (Convert.ToInt32(myAccount.Status) < XbotData.GetMaxStrike(DbCommand))
											{
												myAccount.Status = Convert.ToString(Convert.ToInt32(myAccount.Status) + 1);
												myAccount.StrikeState = true;
											}
											else
											{
												myAccount.Status = "Banned";
											}
										}
										else
										{
											outmsgStr = "A strike was issued to " + myAccount.AccountName + " less than 2 minutes ago. Canceled.";
											OutMsg.Add(outmsgStr);
											strikeok = false;
										}
					
									}
								}
								catch(FormatException)
								{
									myAccount.Status = "1";
									myAccount.StrikeState = true;
								}

								// Date and reason are written only for an accepted strike; the
								// reason names the caller, for example "By mod: spam".
								if (strikeok)
								{
									myAccount.StatusDate = System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");

									if (ReasonForStrike != "")
									{
										myAccount.StatusReason = "By " + AcctName + ": " + ReasonForStrike;
									}
									else
									{
										myAccount.StatusReason = "By " + AcctName + ": No reason given.";
									}
									
									myAccount.Update();
								}

							}
						}
						else
						{
							if (!xbotSettings.ModerateByProxy)
							{
								outmsgStr = "Note: The account " + TargetAccount + " not found in local database.";
							}

							OutMsg.Add(outmsgStr);
						}

						// The /ban line goes out whenever strikeok is still true, including for
						// accounts missing from the local database; the refusals above clear it.
						if (strikeok)
						{
							string BanAccount = "";
					
							BanAccount = "/ban " + TargetAccount + " " + ReasonForStrike;
							OutMsg.Add(BanAccount);

							OutMsg.Add("Account Struck: " + TargetAccount);

						}
					}
					else
					{
						OutMsg.Add("You may not give a strike to a person of that rank.");
					}
					#endregion -------------------------------------------------

				}

			}
			else
			{
				OutMsg.Add("You did not supply an account to strike.");
			}

			return OutMsg;
		}
	}
}
