/*
 * Opens database commands for one of three providers, chosen by static settings shared across the
 * process. Callers set ConnectionString and ConnectionType first, and each GetCommand call then
 * builds a new connection, opens it and returns a command bound to it.
 */
using System;
using System.Data;
using System.Data.OleDb;
using renreFen.dbProvider.MySqlClient;

namespace DbInterfaces
{
	public class DbSelector
	{
		public DbSelector()
		{

		}

		public static string ConnectionString
		{
			get{return m_strConnectionString;}
			set{m_strConnectionString = value;}
		}

		public static ConnectionTypeEnum ConnectionType
		{
			get{return m_ConnectionType;}
			set{m_ConnectionType = value;}
		}

		/// <summary>
		/// Returns a command whose Connection is already open, so closing that connection is left
		/// to the caller. For an enum value outside the three cases nothing is opened and null is
		/// returned. Any open failure is rethrown wrapped.
		/// </summary>
		public static IDbCommand GetCommand()
		{
			IDbCommand mycmd = null;
			IDbConnection myconn = null;

			try
			{
				switch (m_ConnectionType)
				{
					case ConnectionTypeEnum.MySQL:
						myconn = new MySqlConnection(m_strConnectionString);
						myconn.Open();
						mycmd = new MySqlCommand();
						mycmd.Connection = myconn;
						break;
					case ConnectionTypeEnum.OleDB:
						myconn = new OleDbConnection(m_strConnectionString);
						myconn.Open();
						mycmd = new OleDbCommand();
						mycmd.Connection = myconn;
						break;
					case ConnectionTypeEnum.SqlServer:
						myconn = new System.Data.SqlClient.SqlConnection(m_strConnectionString);
						myconn.Open();
						mycmd = new System.Data.SqlClient.SqlCommand();
						mycmd.Connection = myconn;
						break;

				}
			}
			catch (Exception e)
			{
				throw new Exception("Xbot could not open the DB connection.", e);
			}
			return mycmd;
			
		}
		
		public enum ConnectionTypeEnum {MySQL,OleDB,SqlServer}

		private static string m_strConnectionString = string.Empty;
		/// <summary>
		/// Left unset, this holds the enum's first value, so MySQL is used.
		/// </summary>
		private static DbSelector.ConnectionTypeEnum m_ConnectionType;
	}
}
