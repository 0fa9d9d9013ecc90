using System;
using System.Collections;
using System.Data;

namespace xbot
{
	/// <summary>
	/// One row of tblUsers. An account not found in the database keeps ExistsInDb false and Priv -1.
	/// </summary>
	public class Account
	{
		private IDbCommand m_cmd;
		private bool m_boolExistsInDb;
		private string m_strAccountName;
		private int m_intPriv;
		private string m_strPrivName;
		private string m_strStatus;
		private string m_strStatusDate;
		private string m_strStatusReason;
		private bool m_boolStrikeState;
		private string m_strLastSeenDate;

		public bool ExistsInDb
		{
			get{return m_boolExistsInDb;}
		}

		public string AccountName
		{
			get{return m_strAccountName;}
			set{m_strAccountName = value;}
		}

		public int Priv
		{
			get{return m_intPriv;}
			set{m_intPriv = value;}
		}

		public string PrivName
		{
			get{return m_strPrivName;}
		}

		public string Status
		{
			get{return m_strStatus;}
			set{m_strStatus = value;}
		}

		public string StatusDate
		{
			get{return m_strStatusDate;}
			set{m_strStatusDate = value;}
		}

		public string StatusReason
		{
			get{return m_strStatusReason;}
			set{m_strStatusReason = value;}
		}

		public bool StrikeState
		{
			get{return m_boolStrikeState;}
			set{m_boolStrikeState = value;}
		}

		public string LastSeenDate
		{
			get{return m_strLastSeenDate;}
		}

		/// <summary>
		/// A new account, written by Add.
		/// </summary>
		public Account(IDbCommand DbCommand)
		{
			m_cmd = DbCommand;
			// Until Add runs, the name is empty, Priv is -1 and ExistsInDb is false.
			Initialize("");
		}

		/// <summary>
		/// Loads the account's row, with its rank's description, by name.
		/// </summary>
		public Account(IDbCommand DbCommand, string AccountName)
		{
			m_cmd = DbCommand;
			// Defaults are set first, so a name with no row keeps them along with the name given.
			Initialize(AccountName);
			IDataReader reader = null;
			try
			{
				// The command is shared, so parameters are cleared before and after; leftovers
				// would bind to this statement.
				m_cmd.Parameters.Clear();
				m_cmd.CommandText = "select tblUsers.accountname, tblUsers.priv, tblPriv.PrivDescription, tblUsers.status, tblUsers.statusdate, tblUsers.statusreason, tblUsers.strikestate, tblUsers.lastseen from tblUsers left join tblPriv on tblUsers.priv = tblPriv.PrivLevel where tblUsers.accountname = " + AutoResponse.AddParameter(m_cmd, "accountname", AccountName) + ";";
				reader = m_cmd.ExecuteReader();
				// Only the first matching row is read. With none, ExistsInDb stays false.
				if (reader.Read())
				{
					m_boolExistsInDb = true;
					m_strAccountName = reader["accountname"].ToString();
					m_intPriv = Convert.ToInt32(reader["priv"]);
					// With the left join, a priv that has no tblPriv row gives DBNull here, which
					// ToString turns into "".
					m_strPrivName = reader["PrivDescription"].ToString();
					m_strStatus = reader["status"].ToString();
					m_strStatusDate = reader["statusdate"].ToString();
					m_strStatusReason = reader["statusreason"].ToString();
					// A NULL strike state reads as false.
					m_boolStrikeState = !reader.IsDBNull(reader.GetOrdinal("strikestate")) && Convert.ToBoolean(reader["strikestate"]);
					m_strLastSeenDate = reader["lastseen"].ToString();
				}
			}
			catch (Exception ex)
			{
				// The cause stays as the inner exception; the account name is added for context.
				throw new Exception("Failed to load account " + AccountName + ".", ex);
			}
			finally
			{
				if (reader != null)
					reader.Close();
				m_cmd.Parameters.Clear();
			}
		}

		private void Initialize(string AccountName)
		{
			m_boolExistsInDb = false;
			m_strAccountName = AccountName;
			m_intPriv = -1;
			m_strPrivName = "";
			m_strStatus = "";
			m_strStatusDate = "";
			m_strStatusReason = "";
			m_boolStrikeState = false;
			m_strLastSeenDate = "";
		}

		/// <summary>
		/// Inserts the account through XbotData.AddUser, which skips a name already there.
		/// </summary>
		public void Add()
		{
			XbotData.AddUser(m_cmd, m_strAccountName, m_intPriv, m_strStatus, m_strStatusReason);
			// Set even when AddUser skipped an existing name, so the values here may not match the
			// stored row.
			m_boolExistsInDb = true;
		}

		/// <summary>
		/// Writes priv, status, status date, status reason and strike state back to the account's row.
		/// </summary>
		public void Update()
		{
			try
			{
				m_cmd.Parameters.Clear();
				// An empty StatusDate is stored as NULL; otherwise it must parse with
				// Convert.ToDateTime or the update throws. Strike state is stored as 1 or 0.
				m_cmd.CommandText = "update tblUsers set priv = " + AutoResponse.AddParameter(m_cmd, "priv", m_intPriv)
					+ ", status = " + AutoResponse.AddParameter(m_cmd, "status", m_strStatus)
					+ ", statusdate = " + AutoResponse.AddParameter(m_cmd, "statusdate", m_strStatusDate == "" ? (object)DBNull.Value : Convert.ToDateTime(m_strStatusDate))
					+ ", statusreason = " + AutoResponse.AddParameter(m_cmd, "statusreason", m_strStatusReason)
					+ ", strikestate = " + AutoResponse.AddParameter(m_cmd, "strikestate", m_boolStrikeState ? 1 : 0)
					+ " where accountname = " + AutoResponse.AddParameter(m_cmd, "accountname", m_strAccountName) + ";";
				// The row is matched by name; if there is no such row, nothing changes and no
				// error is raised.
				m_cmd.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to update account " + m_strAccountName + ".", ex);
			}
			finally
			{
				m_cmd.Parameters.Clear();
			}
		}

		/// <summary>
		/// The other accounts with the same userid (XbotData.GetUserId); none when it has no userid.
		/// </summary>
		public static ArrayList GetLinkedAccountNames(IDbCommand DbCommand, string AccountName)
		{
			ArrayList names = new ArrayList();
			int userid = XbotData.GetUserId(DbCommand, AccountName);
			// A userid of 0 or less means the account is linked to nothing.
			if (userid <= 0)
				return names;

			IDataReader reader = null;
			try
			{
				DbCommand.Parameters.Clear();
				// The account itself is left out, and the rest come back sorted by name.
				DbCommand.CommandText = "select accountname from tblUsers where userid = " + AutoResponse.AddParameter(DbCommand, "userid", userid) + " and accountname <> " + AutoResponse.AddParameter(DbCommand, "accountname", AccountName) + " order by accountname;";
				reader = DbCommand.ExecuteReader();
				while (reader.Read())
					names.Add(reader["accountname"].ToString());
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to get accounts linked to " + AccountName + ".", ex);
			}
			finally
			{
				if (reader != null)
					reader.Close();
				DbCommand.Parameters.Clear();
			}
			return names;
		}
	}
}
