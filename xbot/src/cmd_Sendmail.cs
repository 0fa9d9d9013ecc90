/*
 * Stores a botmail from the caller. The first word of the argument is the recipient and the rest
 * is the message.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Sendmail
	{
		public cmd_Sendmail()
		{
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			string senduser = SubCmd;
			string sendmsg = "";

			try
			{
				if (SubCmdExist)
				{
					try
					{
						senduser = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));
						sendmsg = SubCmd.Substring(SubCmd.IndexOf(" ", 0) + 1);
					}                    
					catch
					{
					}
					
					// With no space, the recipient is the whole argument and the message stays
					// empty, so the send is cancelled.
					if (sendmsg != string.Empty)
					{		
						BotMail m = new BotMail();

						m.FromAcctName = AcctName;
						m.ToAcctName = senduser;
						// The recipient id comes from XbotData.GetUserId by name; Send then writes
						// the mail through the same database command.
						m.ToUserId = XbotData.GetUserId(DbCommand, senduser);
						m.Message = sendmsg;
						m.Send(DbCommand);

						OutMsg.Add("The botmail to " + senduser + " was sent successfully.");
					}
					else
					{
						OutMsg.Add("The botmail message may not be blank. Canceled.");
					}
				}
				else
				{
					OutMsg.Add("The botmail was not in the proper format. Canceled.");
				}		
			}
			catch(Exception e)
			{
				throw(new Exception(e.Message, e));
			}

			return OutMsg;
		}
	}
}
