// Stand-in for the JRO (Jet Replication Objects) COM library's database compaction: the source
// database of the stubs/oledb stand-in is written, compacted, to the destination file with
// SQLite's VACUUM INTO. Both arguments are Jet connection strings; only Data Source is used.
using System;
using System.Data.OleDb;

namespace JRO
{
	public class JetEngineClass
	{
		public void CompactDatabase(string SourceConnection, string DestConnection)
		{
			OleDbConnection conn = new OleDbConnection(SourceConnection);
			try
			{
				conn.Open();
				OleDbCommand cmd = new OleDbCommand("vacuum into ?;", conn);
				cmd.Parameters.AddWithValue("@destination", new OleDbConnection(DestConnection).DataSource);
				cmd.ExecuteNonQuery();
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to compact the database.", ex);
			}
			finally
			{
				conn.Close();
			}
		}
	}
}
