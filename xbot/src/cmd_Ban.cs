/*
 * Handles %ban <account> [reason]. With ModerateByProxy set, nothing changes locally: the request
 * is forwarded as a whisper to every proxy mod, with a notice line for each. Otherwise the local
 * account record is marked Banned, unless it holds the maximum rank, and an in-game /ban line plus
 * a confirmation is returned. The returned list mixes lines starting with /, which are commands,
 * with plain reply text.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;

namespace xbot
{
	/// <summary>
	/// This class implements the %ban command.
	/// </summary>
	public class cmd_Ban
	{
		public cmd_Ban()
		{
		}

		public static ArrayList Process (IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList command_arraylist = new ArrayList();
			string msg = "";
			string abAccountName = SubCmd;
			string reason = "";

			if (SubCmdExist)
			{

				try
				{
					abAccountName = SubCmd.Substring(0,SubCmd.IndexOf(" ",0));
					// The reason is everything after the first space. With no space, the first
					// Substring throws, so the name stays the whole text and the reason stays
					// empty.
					reason = SubCmd.Substring(SubCmd.IndexOf(" ",0) + 1);
				}
				catch{}

				if (xbotSettings.ModerateByProxy)
				{
				
					// This Bot is configured to moderate by Proxy. Sent the %cmd to each Proxy Mod.
					// Create /w's to each proxy mod with the %cmd

					string proxy_ban = "";
					ArrayList arProxyMods = new ArrayList();

					try
					{
						arProxyMods = XbotData.GetProxyMods();
					}
					catch(Exception MyEx)
					{
						throw new Exception("Failed to get list of proxy mods.",MyEx);
					}

					if (arProxyMods.Count > 0)
					{

						// Each entry is a string array read by position: account, command prefix,
						// kick word, strike word and ban word. Only the account, prefix and ban
						// word are used. Example: prefix "%" and ban word "ban" give "/w mod %ban
						// name reason".
						foreach(string[] proxymod in arProxyMods)
						{

							string proxy_acct = proxymod[0];
							string proxy_prefix = proxymod[1];
							string proxy_kick = proxymod[2];
							string proxy_strike = proxymod[3];
							string proxy_banword = proxymod[4];

							proxy_ban = "/w " + proxy_acct + " " + proxy_prefix + proxy_banword + " " + abAccountName + " " + reason;
								
							//Store the command as a whisper
							command_arraylist.Add(proxy_ban);

							//Tell the user it's going to be banned
							proxy_ban = "The request to ban " + abAccountName + " was forwarded to " + proxy_acct + ".";
							command_arraylist.Add(proxy_ban);

						}
							
					}
					else
						command_arraylist.Add("This bot is configured to moderate by proxy, but there are no proxy mods configured.");
				}
				else
				{
					Account account = null;

					try
					{
						account = new Account(DbCommand,abAccountName);
					}
					catch(Exception MyEx)
					{
						throw new Exception("Failed to get account info (ban).",MyEx);
					}

					// Accounts at the maximum rank may not be banned. For all others the in-game
					// /ban is issued whether or not a local record exists.
					if (account.Priv != XbotData.GetMaxPriv(DbCommand))
					{

						if ( account.ExistsInDb )
						{
							if (account.Status == "Banned")
							{
								msg = "Note: The account " + abAccountName + " is already banned in the local database.";
								command_arraylist.Add(msg);
							}
							else
							{
								account.Status = "Banned";
								account.StatusDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
								if (reason != "")
									account.StatusReason = "By " + AcctName + ": " + reason;
								else
									account.StatusReason = "By " + AcctName + ": No reason given.";

								account.Update();
							}
						}
						else
						{
							if (!xbotSettings.ModerateByProxy)
								msg = "Note: The account " + abAccountName + " not found in local database.";

							command_arraylist.Add(msg);
						}

						string in_game_ban = "";
						in_game_ban = "/ban " + abAccountName + " " + reason;

						//Store the command as a whisper
						command_arraylist.Add(in_game_ban);

						//Tell the user it's going to be banned
						command_arraylist.Add("Account Banned: " + abAccountName);
					}
					else
						command_arraylist.Add("That rank may not be banned.");
					
				}
			}
			else
				command_arraylist.Add("You did not supply an account to ban.");
			
			return command_arraylist;
		}
	}
}
