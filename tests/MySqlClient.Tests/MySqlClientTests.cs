/*
 * Runs the MySQL client library against a live server. Most tests open their own connection
 * through Open, which builds the connection string from environment variables through Env, and
 * close it in a finally block so that a failed assertion still releases it. Tests that need data
 * first drop and recreate a table of their own, so rows left by an earlier run cannot change the
 * counts. Assertions of the form Assert.Equal(42, value) compare boxed objects, so they also fix
 * the .NET type the library returns: a whole number must come back as Int32, not Int64.
 */
using System;
using System.Data;
using renreFen.dbProvider.MySqlClient;
using Xunit;

namespace MySqlClient.Tests
{
	/// <summary>
	/// Runs the library against a MariaDB server named by XBOT_MYSQL_HOST, XBOT_MYSQL_PORT,
	/// XBOT_MYSQL_DB and XBOT_MYSQL_USER (defaults 127.0.0.1, 3306, xbot_test, xbot; the account
	/// has no password). Each test makes its own table.
	/// </summary>
	public class MySqlClientTests
	{
		/// <summary>
		/// An empty variable counts as unset, so XBOT_MYSQL_HOST set to "" still gives 127.0.0.1.
		/// </summary>
		private static string Env(string name, string fallback)
		{
			string val = Environment.GetEnvironmentVariable(name);
			return (val == null || val.Length == 0) ? fallback : val;
		}

		private static string ConnectionString(string database)
		{
			return "Data Source=" + Env("XBOT_MYSQL_HOST", "127.0.0.1") + ";Port=" + Env("XBOT_MYSQL_PORT", "3306") +
				";Database=" + database + ";User ID=" + Env("XBOT_MYSQL_USER", "xbot");
		}

		private static string Database
		{
			get { return Env("XBOT_MYSQL_DB", "xbot_test"); }
		}

		/// <summary>
		/// The caller owns the open connection and must close it.
		/// </summary>
		private static MySqlConnection Open()
		{
			MySqlConnection conn = new MySqlConnection(ConnectionString(Database));
			conn.Open();
			return conn;
		}

		/// <summary>
		/// For setup statements only; the row count that ExecuteNonQuery returns is discarded.
		/// </summary>
		private static void Run(MySqlConnection conn, string sql)
		{
			new MySqlCommand(sql, conn).ExecuteNonQuery();
		}

		[Fact]
		public void OpenAndClose()
		{
			MySqlConnection conn = Open();
			Assert.Equal(ConnectionState.Open, conn.State);
			Assert.Equal(Database, conn.Database);
			conn.Close();
			Assert.Equal(ConnectionState.Closed, conn.State);

			// Spaces after ";" and a value holding "=".
			conn = new MySqlConnection("Logging File=a=b.log; " + ConnectionString(Database).Replace(";", "; "));
			conn.Open();
			Assert.Equal(Database, conn.Database);
			// Disposing closes the connection, also while a reader is open.
			new MySqlCommand("SELECT 1", conn).ExecuteReader();
			((IDisposable)conn).Dispose();
			Assert.Equal(ConnectionState.Closed, conn.State);
		}

		[Fact]
		public void NonQueryReportsRowsAffectedAndLastInsertId()
		{
			MySqlConnection conn = Open();
			try
			{
				Run(conn, "DROP TABLE IF EXISTS t_nonquery");
				Run(conn, "CREATE TABLE t_nonquery (id INT AUTO_INCREMENT PRIMARY KEY, name VARCHAR(20))");
				MySqlCommand cmd = new MySqlCommand("INSERT INTO t_nonquery (name) VALUES ('a'), ('b'), ('c')", conn);
				// Three value lists give three affected rows, with ids 1, 2 and 3.
				Assert.Equal(3, cmd.ExecuteNonQuery());
				// A multi-row insert reports the first id it made.
				Assert.Equal(1, cmd.LastInsertID);
				cmd.CommandText = "UPDATE t_nonquery SET name = 'z' WHERE id > 1";
				// Only ids 2 and 3 satisfy id > 1, so the count is 2.
				Assert.Equal(2, cmd.ExecuteNonQuery());
				// ServerMessage carries the server's info text for the UPDATE, which begins with
				// the matched count.
				Assert.StartsWith("Rows matched: 2", cmd.ServerMessage);
			}
			finally
			{
				conn.Close();
			}
		}

		[Fact]
		public void ReaderGivesTypedValuesAndSchema()
		{
			MySqlConnection conn = Open();
			try
			{
				Run(conn, "DROP TABLE IF EXISTS t_reader");
				// The columns cover a NOT NULL INT key, text, DATETIME, TIME and a nullable
				// column, so the schema checks below can tell them apart.
				Run(conn, "CREATE TABLE t_reader (id INT NOT NULL PRIMARY KEY, name VARCHAR(30), seen DATETIME, at TIME, note VARCHAR(10))");
				Run(conn, "INSERT INTO t_reader VALUES (7, 'seven', '2024-03-05 14:15:16', '01:02:03', NULL)");
				MySqlDataReader rdr = (MySqlDataReader)new MySqlCommand("SELECT id, name, seen, at, note FROM t_reader", conn).ExecuteReader();
				Assert.True(rdr.Read());
				Assert.Equal(7, rdr.GetInt32(0));
				Assert.Equal("seven", rdr["name"]);
				Assert.Equal(new DateTime(2024, 3, 5, 14, 15, 16), rdr.GetDateTime(2));
				// A TIME value comes back as its text, not as a TimeSpan or a DateTime.
				Assert.Equal("01:02:03", rdr.GetValue(3));
				// A number read as a flag; a null buffer asks for the length; chars stop at the
				// field's end.
				Assert.True(rdr.GetBoolean(0));
				// 'seven' is five characters long, so the length reported is 5.
				Assert.Equal(5, rdr.GetBytes(1, 0, null, 0, 0));
				char[] chars = new char[10];
				// Ten characters are asked for from offset 2 of "seven", but only "ven" is left,
				// so 3 are copied.
				Assert.Equal(3, rdr.GetChars(1, 2, chars, 0, 10));
				Assert.Equal("ven", new string(chars, 0, 3));
				Assert.True(rdr.IsDBNull(4));
				// As IDataRecord has it, so rdr["note"].ToString() gives "".
				Assert.Equal(DBNull.Value, rdr["note"]);
				// Only one row was inserted, so the second Read returns false.
				Assert.False(rdr.Read());

				// The schema is requested after the rows have run out and before Close, so it must
				// still be available at that point.
				DataTable schema = rdr.GetSchemaTable();
				Assert.Equal(5, schema.Rows.Count);
				Assert.Equal("id", schema.Rows[0]["ColumnName"]);
				Assert.Equal(typeof(int), schema.Rows[0]["DataType"]);
				Assert.Equal(false, schema.Rows[0]["AllowDBNull"]);
				Assert.Equal(true, schema.Rows[0]["IsKey"]);
				Assert.Equal(typeof(DateTime), schema.Rows[2]["DataType"]);
				rdr.Close();
			}
			finally
			{
				conn.Close();
			}
		}

		[Fact]
		public void ScalarReturnsFirstValue()
		{
			MySqlConnection conn = Open();
			try
			{
				// The server computes 40 + 2, and the boxed result must be an Int32 to equal 42.
				Assert.Equal(42, new MySqlCommand("SELECT 40 + 2", conn).ExecuteScalar());
				// A statement without a result set gives no value rather than waiting for rows.
				Assert.Null(new MySqlCommand("DO 1", conn).ExecuteScalar());
			}
			finally
			{
				conn.Close();
			}
		}

		// As the program binds a named value (AutoResponse.AddParameter), through IDbCommand.
		private static void Bind(IDbCommand cmd, string name, object value)
		{
			IDbDataParameter p = cmd.CreateParameter();
			p.ParameterName = name;
			p.Value = value;
			cmd.Parameters.Add(p);
		}

		[Fact]
		public void ParametersAreSubstitutedAsValues()
		{
			MySqlConnection conn = Open();
			try
			{
				Run(conn, "DROP TABLE IF EXISTS t_param");
				// The column p10 shares the prefix of @p1, so names must be matched whole: putting
				// @p1's value into @p10 would leave a stray "0" behind.
				Run(conn, "CREATE TABLE t_param (p1 VARCHAR(40), p2 INT, p10 VARCHAR(10), seen DATETIME)");
				MySqlCommand cmd = new MySqlCommand("INSERT INTO t_param VALUES (@p1, @p2, @p10, @seen)", conn);
				// The value holds a quote, a backslash and a '?', so escaping and the positional ?
				// scan must both leave it as it is.
				Bind(cmd, "@p1", "it's a \\ path?");
				Bind(cmd, "@p2", 12);
				// DBNull.Value must reach the table as SQL NULL, which IsDBNull(1) checks below.
				Bind(cmd, "@p10", DBNull.Value);
				Bind(cmd, "@seen", new DateTime(2024, 1, 2, 3, 4, 5));
				Assert.Equal(1, cmd.ExecuteNonQuery());

				// As the program binds a ?: through IDbCommand with an unnamed parameter, in text
				// that holds a ? of its own inside a literal.
				IDbCommand icmd = ((IDbConnection)conn).CreateCommand();
				// Only the ? after "p2 =" is a placeholder and takes the value 12; the one inside
				// quotes must stay literal, as the check on column 3 shows.
				icmd.CommandText = "SELECT p1, p10, seen, '?' FROM t_param WHERE p2 = ?";
				IDbDataParameter unnamed = icmd.CreateParameter();
				unnamed.Value = 12;
				icmd.Parameters.Add(unnamed);
				IDataReader rdr = icmd.ExecuteReader();
				Assert.True(rdr.Read());
				Assert.Equal("it's a \\ path?", rdr.GetString(0));
				Assert.True(rdr.IsDBNull(1));
				Assert.Equal(new DateTime(2024, 1, 2, 3, 4, 5), rdr.GetDateTime(2));
				Assert.Equal("?", rdr.GetString(3));
				rdr.Close();

				// A value that holds another parameter's name stays as it was bound.
				icmd.CommandText = "SELECT @b, @a";
				// Clear drops the unnamed parameter, leaving only @b and @a bound.
				icmd.Parameters.Clear();
				// @b is bound first and its value is the text "@a", so any later pass for @a over
				// text already substituted would wrongly turn it into 'x'.
				Bind(icmd, "@b", "@a");
				Bind(icmd, "@a", "x");
				rdr = icmd.ExecuteReader();
				Assert.True(rdr.Read());
				Assert.Equal("@a", rdr.GetString(0));
				Assert.Equal("x", rdr.GetString(1));
				rdr.Close();
			}
			finally
			{
				conn.Close();
			}
		}

		[Fact]
		public void NumbersKeepTheirPointInACommaCulture()
		{
			// The thread's culture is saved here and restored in finally, so later tests on this
			// thread are not affected.
			System.Globalization.CultureInfo culture = System.Threading.Thread.CurrentThread.CurrentCulture;
			// In de-DE, 1.5 prints as "1,5", which inside VALUES would read as two values; the
			// insert succeeds only if numbers are written with a point whatever the culture.
			System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
			MySqlConnection conn = Open();
			try
			{
				Run(conn, "DROP TABLE IF EXISTS t_number");
				Run(conn, "CREATE TABLE t_number (d DOUBLE, f FLOAT)");
				MySqlCommand cmd = new MySqlCommand("INSERT INTO t_number VALUES (@d, 2.25)", conn);
				Bind(cmd, "@d", 1.5);
				cmd.ExecuteNonQuery();
				MySqlDataReader rdr = (MySqlDataReader)new MySqlCommand("SELECT d, f FROM t_number", conn).ExecuteReader();
				Assert.True(rdr.Read());
				Assert.Equal(1.5, rdr.GetDouble(0));
				// 2.25 is exact in a float, so an exact comparison is sound; reading it back
				// parses the server's "2.25" under the comma culture.
				Assert.Equal(2.25f, rdr.GetFloat(1));
				rdr.Close();
			}
			finally
			{
				conn.Close();
				System.Threading.Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void TextBeyondAsciiIsStoredAndReadBack()
		{
			MySqlConnection conn = Open();
			try
			{
				Run(conn, "DROP TABLE IF EXISTS t_text");
				// The utf8mb4 table stores the accented characters of the literal below as they
				// are.
				Run(conn, "CREATE TABLE t_text (name VARCHAR(20)) CHARACTER SET utf8mb4");
				Run(conn, "INSERT INTO t_text VALUES ('Zo\u00eb caf\u00e9')");
				Assert.Equal("Zo\u00eb caf\u00e9", new MySqlCommand("SELECT name FROM t_text", conn).ExecuteScalar());
				// The upper-case search still counts the row because of the table's default
				// collation; Convert.ToInt32 is used because this test does not check COUNT's
				// boxed type.
				Assert.Equal(1, Convert.ToInt32(new MySqlCommand("SELECT COUNT(*) FROM t_text WHERE name = 'ZO\u00cb CAF\u00c9'", conn).ExecuteScalar()));
			}
			finally
			{
				conn.Close();
			}
		}

		[Fact]
		public void DataAdapterFillsDataSet()
		{
			MySqlConnection conn = Open();
			try
			{
				Run(conn, "DROP TABLE IF EXISTS t_adapter");
				Run(conn, "CREATE TABLE t_adapter (id INT, name VARCHAR(20))");
				Run(conn, "INSERT INTO t_adapter VALUES (1, 'one'), (2, NULL)");
				MySqlDataAdapter da = new MySqlDataAdapter();
				da.SelectCommand = new MySqlCommand("SELECT id, name FROM t_adapter ORDER BY id", conn);
				DataSet ds = new DataSet();
				// Fill returns the number of rows added, 2 here.
				Assert.Equal(2, da.Fill(ds));
				DataTable t = ds.Tables[0];
				Assert.Equal(1, t.Rows[0]["id"]);
				Assert.Equal("one", t.Rows[0]["name"]);
				// The NULL name arrives in the DataTable as DBNull.Value.
				Assert.Equal(DBNull.Value, t.Rows[1]["name"]);
			}
			finally
			{
				conn.Close();
			}
		}

		[Fact]
		public void WrongDatabaseOrBadSqlGivesError()
		{
			MySqlConnection bad = new MySqlConnection(ConnectionString("no_such_db_xyz"));
			MySqlException ex = Assert.Throws<MySqlException>(() => bad.Open());
			Assert.Contains("no_such_db_xyz", ex.Message);
			// A failed Open must leave the connection Closed rather than half open.
			Assert.Equal(ConnectionState.Closed, bad.State);
			// A refused login gives the server's own error.
			ex = Assert.Throws<MySqlException>(() => new MySqlConnection(ConnectionString(Database) + ";Password=wrong").Open());
			Assert.Contains("authentication", ex.Message);

			MySqlConnection conn = Open();
			try
			{
				// 1064 is MySQL's error number for an SQL syntax error, here caused by the
				// misspelled SELEC.
				ex = Assert.Throws<MySqlException>(() => new MySqlCommand("SELEC 1", conn).ExecuteNonQuery());
				Assert.Equal(1064, ex.Number);
				// The connection stays usable after the error.
				Assert.Equal(1, new MySqlCommand("SELECT 1", conn).ExecuteScalar());
			}
			finally
			{
				conn.Close();
			}
		}

		[Fact]
		public void PersonalEditionRefusesPoolingLoggingAndTransactions()
		{
			// Pooling and Command Logging are refused in the constructor, before any Open.
			Assert.Throws<NotSupportedException>(() => new MySqlConnection(ConnectionString(Database) + ";Pooling=true"));
			Assert.Throws<NotSupportedException>(() => new MySqlConnection(ConnectionString(Database) + ";Command Logging=true"));
			MySqlConnection conn = Open();
			try
			{
				Assert.Throws<NotSupportedException>(() => conn.BeginTransaction());
			}
			finally
			{
				conn.Close();
			}
		}
	}
}
