// Stand-in for System.Data.OleDb.OleDbConnection with the Microsoft Jet 4.0 provider, which Mono
// does not have: the file named by "Data Source" in the Jet connection string is opened as an
// SQLite database through Mono.Data.Sqlite (a missing file is created).
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbConnection : IDbConnection
	{
		private string m_strConnectionString;
		private SqliteConnection m_conn;

		public OleDbConnection(string connectionString)
		{
			m_strConnectionString = connectionString;
		}

		public string ConnectionString
		{
			get{return m_strConnectionString;}
			set{m_strConnectionString = value;}
		}

		/// <summary>
		/// The file named by the Data Source key of the connection string; other keys are ignored.
		/// </summary>
		public string DataSource
		{
			get
			{
				foreach (string part in m_strConnectionString.Split(';'))
				{
					int equals = part.IndexOf('=');
					if (equals > 0 && part.Substring(0, equals).Trim().ToLower() == "data source")
						return part.Substring(equals + 1).Trim();
				}
				return "";
			}
		}

		public int ConnectionTimeout
		{
			get{return 15;}
		}

		public string Database
		{
			get{return "";}
		}

		public ConnectionState State
		{
			get{return m_conn == null ? ConnectionState.Closed : m_conn.State;}
		}

		internal SqliteConnection SqliteConnection
		{
			get{return m_conn;}
		}

		public void Open()
		{
			if (m_conn != null)
				throw new InvalidOperationException("The connection is already open.");
			m_conn = new SqliteConnection("Data Source=" + DataSource);
			m_conn.Open();
		}

		public void Close()
		{
			if (m_conn != null)
				m_conn.Dispose();
			m_conn = null;
		}

		public void Dispose()
		{
			Close();
		}

		public OleDbCommand CreateCommand()
		{
			return new OleDbCommand("", this);
		}

		IDbCommand IDbConnection.CreateCommand()
		{
			return CreateCommand();
		}

		public IDbTransaction BeginTransaction()
		{
			throw new NotSupportedException();
		}

		public IDbTransaction BeginTransaction(IsolationLevel il)
		{
			throw new NotSupportedException();
		}

		public void ChangeDatabase(string databaseName)
		{
			throw new NotSupportedException();
		}
	}
}
