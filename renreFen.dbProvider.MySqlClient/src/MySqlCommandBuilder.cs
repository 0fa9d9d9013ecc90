namespace renreFen.dbProvider.MySqlClient
{
	using System;
	using System.Text;
	using System.Data;


	/// <summary>
	/// Builds an INSERT command for a data adapter by reading the adapter's SELECT text and the
	/// table's DESCRIBE output; only the insert command is filled in.
	/// </summary>
	internal sealed class MySqlCommandBuilder : IDisposable

	{
		//  local private members
		MySqlDataAdapter m_DataAdapter = null;
		DataTable m_DataTable = null;
		string m_QuotePrefix = "";
		string m_QuoteSuffix = "";

		#region Constructors and Destructors

		public MySqlCommandBuilder()
		{
		}

		public MySqlCommandBuilder( MySqlDataAdapter da )
		{
			m_DataAdapter = da;
		}

		#endregion

		#region Properties

		public MySqlDataAdapter DataAdapter {
			get { return m_DataAdapter; }
			set { m_DataAdapter = value; }
		}

		public string QuotePrefix {
			get { return m_QuotePrefix; }
			set { m_QuotePrefix = value; }
		}

		public string QuoteSuffix {
			get { return m_QuoteSuffix; }
			set { m_QuoteSuffix = value; }
		}

		#endregion

		#region Methods

		public MySqlCommand GetDeleteCommand()
		{
			MySqlCommand cmd = new MySqlCommand();

			return cmd;
		}
		
		public MySqlCommand GetInsertCommand()
		{
			MySqlCommand cmd = new MySqlCommand();

			//Create command string
			string select = this.m_DataAdapter.SelectCommand.CommandText.Trim();
			// The select text is trimmed; the table name and the column names keep their case.
			string table = GetTableName( select );
			string [] columns = GetColumnNames( table, select );
			StringBuilder sql = new StringBuilder();
			sql.Append("INSERT INTO ").Append(table).Append("(");
			int i;
			for( i = 0; i < columns.Length-1; ++i)
				sql.Append(columns[i]).Append(",");
			// Needs at least one column, because the last column is appended outside the loop.
			sql.Append(columns[columns.Length-1]).Append(")");
			sql.Append(" VALUES(");
			for( i = 0; i < columns.Length-1; ++i)
				sql.Append("@p").Append(i+1).Append(",");
			// Parameters are numbered from 1, so three columns give "VALUES(@p1,@p2,@p3)".
			sql.Append("@p").Append(columns.Length).Append(")");

			//Create command parameters
			MySqlParameter p;
			// m_DataTable is filled by GetColumnNames, so this must run after that call.
			DataColumnCollection dcc = m_DataTable.Columns;
			i=1;
			foreach( string s in columns)
			{
				p = new MySqlParameter();
				p.ParameterName = "@p"+(i++);
				p.SourceColumn = s;
				// The parameter type comes from the .NET type picked for the column in
				// GetColumnNames; the column name must match a DESCRIBE name or the lookup fails.
				p.DbType = DbCommunication.Protocol.TypeToDbType( dcc[s].DataType );
				cmd.Parameters.Add(p);
			}
	
			// The new command shares the select command's connection.
			cmd.Connection = this.m_DataAdapter.SelectCommand.Connection;
			cmd.CommandText = sql.ToString();

			return cmd;
		}

		public MySqlCommand GetUpdateCommand()
		{
			MySqlCommand cmd = new MySqlCommand();

			return cmd;
		}

		public void RefreshSchema() 
		{

		}

		string GetTableName( string select )
		{
			string table = "";
			// Splits on white space, so the table is the token right after the first "FROM". A
			// "FROM" that is the last token, or a missing "FROM", makes the index run past the
			// array.
			string[] args = select.Split( new char[] {' ', '\t', '\r', '\n'}, StringSplitOptions.RemoveEmptyEntries );
			int	i;
			for( i = 0; i < args.Length; ++i)
				if (args[i].ToUpper().Equals("FROM"))
					break;
			table = args[i+1];

			return table;
		}

		/// <summary>
		/// Runs DESCRIBE on the table to build m_DataTable, then takes the column list from the
		/// SELECT text. A "*" expands to every described column.
		/// </summary>
		string[] GetColumnNames( string table, string select )
		{
			int i=0;

			//Retreive table schema
			StringBuilder sql = new StringBuilder();
			sql.Append("DESCRIBE ").Append(table);
			MySqlCommand cmd = new MySqlCommand (sql.ToString(), (MySqlConnection)this.m_DataAdapter.SelectCommand.Connection);
			// The connection must be open, because this executes a reader on it.
			MySqlDataReader reader = (MySqlDataReader)cmd.ExecuteReader();

			//Create data table if we don't already have one
			if( m_DataTable == null )
				m_DataTable = new DataTable(table);
			else
				m_DataTable.Clear();

			//Create columns in our virtual table
			while( reader.Read() )
			{
				MySqlDataColumn column = new MySqlDataColumn();
				column.ColumnName = reader.GetString(0);
				// Uses the sixth DESCRIBE field; IndexOf must be above 0, so "increment" has to
				// appear after the start of the text.
				if( reader.GetString(5).IndexOf("increment")>0 )
					column.AutoIncrement = true;
				else
					column.AutoIncrement = false;
				if( reader.GetString(3).Equals("PRI") )
					column.PrimaryKey = true;
				else
					column.PrimaryKey = false;
				string sType = reader.GetString(1).Trim().ToUpper();
				// Drops a size suffix so the lookup sees the base type, e.g. "VARCHAR(20)" becomes
				// "VARCHAR".
				if (sType.IndexOf("(")>0)
					sType = sType.Substring(0, sType.IndexOf("("));
				column.DataType = DbCommunication.Protocol.MySqlToNetType( sType );
				m_DataTable.Columns.Add( column );
			}
			reader.Close();

			//split fields list
			// Commas and white space both separate the fields.
			string[] args = select.Split( new char[] {' ', '\t', '\r', '\n', ','}, StringSplitOptions.RemoveEmptyEntries );
			int	start=0;
			int end=0;
			// Stops at the first "FROM".
			for( i = 0; i < args.Length; ++i)
				if (args[i].ToUpper().Equals("SELECT"))
					start = i;
				else if (args[i].ToUpper().Equals("FROM"))
				{
					end = i;
					break;
				}

			string [] fieldList = new string[end-(start+1)];
			Array.Copy( args, start+1, fieldList, 0, end-(start+1));
			// Only the first character is checked, so "*" and a token such as "*,X" both take this
			// branch.
			if( fieldList[0][0] == '*')
			{
				//Build fields list from table
				fieldList = new String[m_DataTable.Columns.Count];
				i = 0;
				foreach(MySqlDataColumn c in m_DataTable.Columns)
					fieldList[i++] = c.ColumnName;
			}
			else
			{
				//Remove "table." and "," from field names
				for( i = 0; i < fieldList.Length; ++i )
				{
					// Strips a qualifier such as "T." or "tblUsers.".
					fieldList[i] = fieldList[i].Substring( fieldList[i].LastIndexOf('.') + 1 );
					// A comma joined to the end of a name is removed, e.g. "A," becomes "A".
					if( fieldList[i][fieldList[i].Length-1] == ',' )
						fieldList[i] = fieldList[i].Substring( 0, fieldList[i].Length-1 );
				}
			}

			return fieldList;
		}
		#endregion

		#region IDisposable Members

		void IDisposable.Dispose() 
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose(bool disposing) 
		{
		}

		#endregion

	} // MySqlCommandBuilder
} // renreFen.dbProvider.MySqlClient
