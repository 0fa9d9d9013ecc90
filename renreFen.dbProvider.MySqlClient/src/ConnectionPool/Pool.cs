using System;
using System.Collections;
using renreFen.dbProvider.MySqlClient.DbCommunication;

namespace renreFen.dbProvider.MySqlClient.ConnectionPool
{
	/// <summary>
	/// Keeps server connections released by closed MySqlConnections, one list per connection
	/// string, and hands them to the next connection opened with the same string.
	/// </summary>
	internal sealed class Pool
	{
		private static Hashtable m_Idle = new Hashtable();
		private static Hashtable m_InUse = new Hashtable();

		private Pool()
		{
		}

		internal static DbComm GetConnection(MySqlConnection conn)
		{
			DbComm comm = null;
			lock (m_Idle)
			{
				ArrayList idle = (ArrayList)m_Idle[conn.ConnectionString];
				if (idle != null && idle.Count > 0)
				{
					comm = (DbComm)idle[idle.Count - 1];
					idle.RemoveAt(idle.Count - 1);
				}
			}
			if (comm == null)
				comm = conn.CreateConnection();
			lock (m_Idle)
			{
				m_InUse[conn] = comm;
			}
			return comm;
		}

		internal static void ReleaseConnection(MySqlConnection conn)
		{
			lock (m_Idle)
			{
				DbComm comm = (DbComm)m_InUse[conn];
				if (comm == null)
					return;
				m_InUse.Remove(conn);
				ArrayList idle = (ArrayList)m_Idle[conn.ConnectionString];
				if (idle == null)
				{
					idle = new ArrayList();
					m_Idle[conn.ConnectionString] = idle;
				}
				idle.Add(comm);
			}
		}
	}
}
