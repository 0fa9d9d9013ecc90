using System;
using System.Data;

namespace renreFen.dbProvider.MySqlClient
{
	/// <summary>
	/// A transaction begun by MySqlConnection.BeginTransaction. Commit and Rollback send COMMIT
	/// or ROLLBACK through a command that carries the transaction, then end it on the connection.
	/// </summary>
	public sealed class MySqlTransaction : IDbTransaction, IDisposable
	{
		private MySqlConnection m_Connection;
		private IsolationLevel m_IsolationLevel;
		private bool m_IsGuardedTransaction;
		private bool m_IsInitializing = false;
		private bool m_Open = true;

		internal MySqlTransaction(MySqlConnection connection, IsolationLevel level, bool IsGuarded)
		{
			m_Connection = connection;
			m_IsolationLevel = level;
			m_IsGuardedTransaction = IsGuarded;
		}

		public IDbConnection Connection
		{
			get { return m_Connection; }
		}

		public IsolationLevel IsolationLevel
		{
			get { return m_IsolationLevel; }
		}

		/// <summary>
		/// Set while the connection sends the commands that start the transaction.
		/// </summary>
		internal bool IsInitializing
		{
			get { return m_IsInitializing; }
			set { m_IsInitializing = value; }
		}

		/// <summary>
		/// A guarded transaction refuses statements on tables that do not support transactions.
		/// </summary>
		internal bool IsGuardedTransaction
		{
			get { return m_IsGuardedTransaction; }
		}

		public void Commit()
		{
			End("COMMIT");
		}

		public void Rollback()
		{
			End("ROLLBACK");
		}

		private void End(string sql)
		{
			if (!m_Open)
				throw new InvalidOperationException("The transaction has already been committed or rolled back.");
			try
			{
				MySqlCommand cmd = new MySqlCommand(sql, m_Connection, this);
				cmd.ExecuteNonQuery();
			}
			finally
			{
				m_Open = false;
				m_Connection.EndTransaction();
			}
		}

		void IDisposable.Dispose()
		{
			if (m_Open)
				Rollback();
		}
	}
}
