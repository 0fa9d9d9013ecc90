/*
 * Exercises the client library against the connection string given as the one argument. It
 * recreates a small table, inserts rows by literal text and through a bound IDbCommand parameter,
 * reads them back by data reader, scalar count and a MySqlDataAdapter filling a DataSet, then
 * tries to begin a transaction. All commands share the one connection, which the finally block
 * closes even when a step throws; a failed Open escapes before that block.
 */
using System;
using System.Data;

namespace renreFen.dbProvider.MySqlClient.Example
{
	/// <summary>
	/// The library as a calling program uses it. Usage: MySqlClientExample.exe "connection string"
	/// </summary>
	public class Example
	{
		public static int Main(string[] args)
		{
			if( args.Length != 1 )
			{
				Console.WriteLine("Usage: MySqlClientExample.exe \"Data Source=127.0.0.1;Database=xbot_test;User ID=xbot\"");
				return 1;
			}

			MySqlConnection conn = new MySqlConnection(args[0]);
			conn.Open();
			Console.WriteLine("Connected to database " + conn.Database + ".");

			try
			{
				new MySqlCommand("DROP TABLE IF EXISTS example_items", conn).ExecuteNonQuery();
				new MySqlCommand("CREATE TABLE example_items (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(20), price DOUBLE)", conn).ExecuteNonQuery();
				// ExecuteNonQuery returns the affected-row count, 2 here for the two value groups.
				Console.WriteLine("Inserted " + new MySqlCommand("INSERT INTO example_items (name, price) VALUES ('apple', 0.5), ('bread', 2.25)", conn).ExecuteNonQuery() + " rows.");

				// A value bound as a parameter, through IDbCommand.
				IDbCommand cmd = ((IDbConnection)conn).CreateCommand();
				cmd.CommandText = "INSERT INTO example_items (name, price) VALUES (@name, 1.75)";
				IDbDataParameter param = cmd.CreateParameter();
				param.ParameterName = "@name";
				param.Value = "cheese 'n' crackers";
				cmd.Parameters.Add(param);
				Console.WriteLine("Inserted " + cmd.ExecuteNonQuery() + " row with a parameter.");

				IDataReader rdr = new MySqlCommand("SELECT id, name, price FROM example_items ORDER BY id", conn).ExecuteReader();
				while( rdr.Read() )
					Console.WriteLine("Row: " + rdr.GetInt32(0) + ", " + rdr.GetString(1) + ", " + rdr.GetDouble(2));
				// The reader is closed before the next command on this connection runs.
				rdr.Close();

				Console.WriteLine("Count: " + new MySqlCommand("SELECT COUNT(*) FROM example_items", conn).ExecuteScalar());

				MySqlDataAdapter da = new MySqlDataAdapter();
				da.SelectCommand = new MySqlCommand("SELECT * FROM example_items", conn);
				DataSet ds = new DataSet();
				da.Fill(ds);
				Console.WriteLine("The adapter filled " + ds.Tables[0].Rows.Count + " rows.");

				try
				{
					conn.BeginTransaction();
					Console.WriteLine("Transaction begun.");
				}
				catch( NotSupportedException ex )
				{
					// A refusal is reported rather than thrown, so the run still returns 0.
					Console.WriteLine("BeginTransaction refused: " + ex.Message);
				}
			}
			finally
			{
				conn.Close();
				Console.WriteLine("Connection " + conn.State + ".");
			}
			return 0;
		}
	}
}
