/*
 * Stores and delivers offline messages held in tblBotMail. Messages are addressed by account name
 * and by a numeric user id. The "linked" methods look the id up through XbotData.GetUserId and
 * match rows on either the id or the name; DeleteAllForThisAccount matches the name only.
 * DeliverBotMailOnJoin is the delivery path: it reads the unread messages (which also marks them
 * read), turns each one into whisper command strings, then deletes all of the account's mail. The
 * Unread flag is read and written as true/false under OleDB and as 1/0 otherwise.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Collections;
using DbInterfaces;

namespace xbot
{

	public class BotMail
	{

		private string m_strToAcctName;
		private int m_intToUserId;
		private string m_strFromAcctName;
		private string m_strSendDate;
		private string m_strSubject;
		private string m_strMessage;
		private bool m_boolUnread;

		public string ToAcctName
		{
			get 
			{
				return m_strToAcctName;
			}
			set
			{
				m_strToAcctName = value;
			}
		}
		public int ToUserId
		{
			get 
			{
				return m_intToUserId;
			}
			set
			{
				m_intToUserId = value;
			}
		}
		public string FromAcctName
		{
			get 
			{
				return m_strFromAcctName;
			}
			set
			{
				m_strFromAcctName = value;
			}
		}

		public string SendDate
		{
			get 
			{
				return m_strSendDate;
			}
			set
			{
				m_strSendDate = value;
			}
		}

		public string Subject
		{
			get 
			{
				return m_strSubject;
			}
			set
			{
				m_strSubject = value;
			}
		}

		public string Message
		{
			get 
			{
				return m_strMessage;
			}
			set
			{
				m_strMessage = value;
			}
		}

		public bool Unread
		{
			get 
			{
				return m_boolUnread;
			}
			set
			{
				m_boolUnread = value;
			}
		}

		public BotMail()
		{
			Initialize();
		}

		/// <summary>
		/// Builds a message from the reader's current row, so the caller must have called Read()
		/// first. Unread is read with GetBoolean under OleDB. For other connections it is read as
		/// an Int16 and converted, where 0 is false and any other value is true.
		/// </summary>
		public BotMail(IDataReader myreader)
		{
			m_strToAcctName = myreader["ToAcctName"].ToString();
			m_intToUserId = myreader.GetInt32(myreader.GetOrdinal("ToUserId"));
			m_strFromAcctName = myreader["FromAcctName"].ToString();
			m_strSendDate = myreader["SendDate"].ToString();
			m_strSubject = myreader["Subject"].ToString();
			m_strMessage = myreader["Message"].ToString();
			if (DbSelector.ConnectionType == DbSelector.ConnectionTypeEnum.OleDB)
				m_boolUnread = myreader.GetBoolean(myreader.GetOrdinal("Unread"));
			else
				m_boolUnread = Convert.ToBoolean(myreader.GetInt16(myreader.GetOrdinal("Unread")));
		}

		private void Initialize() 
		{
			m_strToAcctName = "";
			m_intToUserId = 0;
			m_strFromAcctName = "";
			// New messages default to the current local time as sortable 24-hour text, and Send
			// stores this string as-is.
			m_strSendDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			m_strSubject = "";
			m_strMessage = "";
			m_boolUnread = true;
		}

		private static string AddParameter(IDbCommand DbCommand, string name, object value)
		{
			IDbDataParameter param = DbCommand.CreateParameter();
			param.ParameterName = "@" + name;
			param.Value = value ?? DBNull.Value;
			DbCommand.Parameters.Add(param);
			return DbSelector.ConnectionType == DbSelector.ConnectionTypeEnum.OleDB ? "?" : "@" + name;
		}

		static public void DeleteAllForThisAccount(IDbCommand DbCommand, string AccountName)
		{
			try
			{
				DbCommand.Parameters.Clear();
                DbCommand.CommandText = "delete from tblBotMail where ToAcctName = " + AddParameter(DbCommand, "ToAcctName", AccountName) + ";";
				DbCommand.ExecuteNonQuery();
			}
			catch(Exception MyEx)
			{
				throw new Exception("Failed to delete all botmail for account " + AccountName + ".",MyEx);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}
		}

		static public void DeleteAllForLinkedAccounts(IDbCommand DbCommand, string AccountName)
		{
			try
			{
				// The account name is passed with each single quote doubled. A result above zero
				// is taken as a known user id; anything else falls back to matching by name only.
				int iUserId = XbotData.GetUserId(DbCommand, AccountName.Replace("'","''"));

				// The parameters are cleared here because the same command object was just handed
				// to GetUserId.
				DbCommand.Parameters.Clear();
				if (iUserId > 0)
				{
					// The user id is an int and is spliced into the text; only the name is bound.
					DbCommand.CommandText = "delete from tblBotMail where ToUserId = " + iUserId + " or ToAcctName = " + AddParameter(DbCommand, "ToAcctName", AccountName) + ";";
					DbCommand.ExecuteNonQuery();
				}
				else
				{
                    DbCommand.CommandText = "delete from tblBotMail where ToAcctName = " + AddParameter(DbCommand, "ToAcctName", AccountName) + ";";
					DbCommand.ExecuteNonQuery();
				}
			}
			catch(Exception MyEx)
			{
				throw new Exception("Failed to delete all linked botmail for account " + AccountName + ".",MyEx);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}
		}

		public void Send(IDbCommand DbCommand)
		{
			string abtoacct = m_strToAcctName;
			string abfromacct = m_strFromAcctName;
			string absubject = m_strSubject;
			string abmessage = m_strMessage;

			// An empty subject is stored as "(none)". A null subject is not replaced and is bound
			// as DBNull.
			if (absubject == "") absubject = "(none)";

			try
			{
				DbCommand.Parameters.Clear();
                // Unread is always inserted as the literal 1, whatever the Unread property holds.
                // ToUserId is spliced in as a number.
                DbCommand.CommandText = "insert into tblBotMail (ToAcctName, ToUserId, FromAcctName, SendDate, Subject, Message, Unread) values (" + AddParameter(DbCommand, "ToAcctName", abtoacct) + ", " + m_intToUserId + ", " + AddParameter(DbCommand, "FromAcctName", abfromacct) + ", " + AddParameter(DbCommand, "SendDate", m_strSendDate) + ", " + AddParameter(DbCommand, "Subject", absubject) + ", " + AddParameter(DbCommand, "Message", abmessage) + ", 1);";
				DbCommand.ExecuteNonQuery();
			}
			catch(Exception MyEx)
			{
				throw new Exception("Failed to send botmail from " + abfromacct + " to " + abtoacct + ".",MyEx);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}
		}

		public static ArrayList GetAllBotMailForThisAccount(IDbCommand DbCommand, string AccountName)
		{
			ArrayList command_arraylist = new ArrayList();

			return command_arraylist;
		}

		public static ArrayList GetAllBotMailForLinkedAccounts(IDbCommand DbCommand, string AccountName)
		{
			ArrayList command_arraylist = new ArrayList();

			return command_arraylist;
		}

		public static ArrayList GetNewBotMailForThisAccount(IDbCommand DbCommand, string AccountName)
		{
			ArrayList command_arraylist = new ArrayList();

			return command_arraylist;
		}

		public static ArrayList GetNewBotMailForLinkedAccounts(IDbCommand DbCommand, string AccountName)
		{

			ArrayList botmail_arraylist = new ArrayList();

			try
			{
				// Same id lookup as DeleteAllForLinkedAccounts: an id above zero matches on id or
				// name, otherwise on name only.
				int iUserId = XbotData.GetUserId(DbCommand, AccountName.Replace("'","''"));
				
				DbCommand.Parameters.Clear();
				if (iUserId > 0)
				{

					if (DbSelector.ConnectionType == DbSelector.ConnectionTypeEnum.OleDB)
                        DbCommand.CommandText = "select * from tblBotMail where (ToUserId = " + iUserId + " or ToAcctName = " + AddParameter(DbCommand, "ToAcctName", AccountName) + ") and Unread = true;";
					else
                        DbCommand.CommandText = "select * from tblBotMail where (ToUserId = " + iUserId + " or ToAcctName = " + AddParameter(DbCommand, "ToAcctName", AccountName) + ") and Unread = 1;";

				}
				else
				{
					if (DbSelector.ConnectionType == DbSelector.ConnectionTypeEnum.OleDB)
                        DbCommand.CommandText = "select * from tblBotMail where ToAcctName = " + AddParameter(DbCommand, "ToAcctName", AccountName) + " and Unread = true;";
					else
                        DbCommand.CommandText = "select * from tblBotMail where ToAcctName = " + AddParameter(DbCommand, "ToAcctName", AccountName) + " and Unread = 1;";

				}

				BotMail bm;

				IDataReader myreader = null;
				try
				{
					// Each row becomes a BotMail. The reader is closed in finally, before the
					// update below reuses the same command.
					myreader = DbCommand.ExecuteReader();

					while (myreader.Read())
					{
						bm = new BotMail(myreader);
						botmail_arraylist.Add(bm);
					}
				}
				catch(Exception MyEx)
				{
					throw new Exception("Failed to get botmail for " + AccountName + ".",MyEx);
				}
				finally
				{
					if (myreader != null) myreader.Close();
				}

				
				// The update marks as read exactly the rows the select's filter covered. A later
				// call therefore returns only mail inserted after this point.
				DbCommand.Parameters.Clear();
				if (iUserId > 0)
				{

					if (DbSelector.ConnectionType == DbSelector.ConnectionTypeEnum.OleDB)
                        DbCommand.CommandText = "update tblBotMail set Unread = false where (ToUserId = " + iUserId + " or ToAcctName = " + AddParameter(DbCommand, "ToAcctName", AccountName) + ") and Unread = true;";
					else
                        DbCommand.CommandText = "update tblBotMail set Unread = 0 where (ToUserId = " + iUserId + " or ToAcctName = " + AddParameter(DbCommand, "ToAcctName", AccountName) + ") and Unread = 1;";

				}
				else
				{

					
					if (DbSelector.ConnectionType == DbSelector.ConnectionTypeEnum.OleDB)
					
                        DbCommand.CommandText = "update tblBotMail set Unread = false where ToAcctName = " + AddParameter(DbCommand, "ToAcctName", AccountName) + " and Unread = true;";
					else
                        DbCommand.CommandText = "update tblBotMail set Unread = 0 where ToAcctName = " + AddParameter(DbCommand, "ToAcctName", AccountName) + " and Unread = 1;";

				}

				DbCommand.ExecuteNonQuery();

			}
			catch(Exception MyEx)
			{
				// Failures from the lookup, the read or the update are all wrapped again here, so
				// a read failure arrives nested twice.
				throw new Exception("Failed to get new botmail for " + AccountName + ".",MyEx);
			}
			finally
			{
				DbCommand.Parameters.Clear();
			}

			return botmail_arraylist;
		}

		/// <summary>
		/// Returns whisper command lines for the account's unread linked mail, then deletes that
		/// mail. With no unread mail it returns an empty list and deletes nothing.
		/// </summary>
		public static ArrayList DeliverBotMailOnJoin(IDbCommand DbCommand, string AccountName)
		{

			ArrayList command_arraylist = new ArrayList();

			try
			{
				//get all new botmail
				ArrayList arMessages = GetNewBotMailForLinkedAccounts(DbCommand,AccountName);

				if (arMessages.Count > 0)
				{

					
					//send it
					foreach (BotMail bm in arMessages)
					{
						// Each message produces a header line with the sender and send date,
						// followed by its text.
						command_arraylist.Add("/w " + AccountName + " Botmail From: " + bm.FromAcctName + ", Sent: " + bm.SendDate);
						
						// Text over 80 characters is split once: the first 80 characters go after
						// "Msg: ", and all the rest goes in a second whisper, however long.
						// Example: a 200-character message gives an 80-character line and a
						// 120-character line.
						if (bm.Message.Length > 80)
						{
							command_arraylist.Add("/w " + AccountName + " Msg: " + bm.Message.Substring(0,80));
							command_arraylist.Add("/w " + AccountName + " " + bm.Message.Substring(80));
						}
						else
							command_arraylist.Add("/w " + AccountName + " Msg: " + bm.Message);
					}

					// This removes every row for the account name or its linked id, including mail
					// that was already read before this call.
					DeleteAllForLinkedAccounts(DbCommand,AccountName);

				}
			}
			catch(Exception error)
			{
				// Rethrown with the inner message copied to the outer exception.
				throw new Exception(error.Message,error);
			}
			
			return command_arraylist;
		}
	}
}
