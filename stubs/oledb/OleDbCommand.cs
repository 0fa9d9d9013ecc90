// Stand-in for System.Data.OleDb.OleDbCommand on Jet, run by SQLite (see OleDbConnection.cs).
// Jet behaviour kept: parameters bind by position whether the text says ? or @name; in CREATE
// and ALTER TABLE, COUNTER numbers its rows itself, TEXT and MEMO columns compare without regard
// to letter case, and BIT/YESNO columns hold False unless given a value.
using System;
using System.Data;
using System.Text;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbCommand : IDbCommand
	{
		private string m_strCommandText;
		private OleDbConnection m_connection;
		private OleDbParameterCollection m_parameters = new OleDbParameterCollection();

		public OleDbCommand() : this("", null)
		{
		}

		public OleDbCommand(string cmdText, OleDbConnection connection)
		{
			m_strCommandText = cmdText;
			m_connection = connection;
		}

		public string CommandText
		{
			get{return m_strCommandText;}
			set{m_strCommandText = value;}
		}

		public OleDbConnection Connection
		{
			get{return m_connection;}
			set{m_connection = value;}
		}

		IDbConnection IDbCommand.Connection
		{
			get{return m_connection;}
			set{m_connection = (OleDbConnection)value;}
		}

		public OleDbParameterCollection Parameters
		{
			get{return m_parameters;}
		}

		IDataParameterCollection IDbCommand.Parameters
		{
			get{return m_parameters;}
		}

		public int CommandTimeout
		{
			get{return 30;}
			set{}
		}

		public CommandType CommandType
		{
			get{return CommandType.Text;}
			set{}
		}

		public IDbTransaction Transaction
		{
			get{return null;}
			set{}
		}

		public UpdateRowSource UpdatedRowSource
		{
			get{return UpdateRowSource.None;}
			set{}
		}

		public OleDbParameter CreateParameter()
		{
			return new OleDbParameter();
		}

		IDbDataParameter IDbCommand.CreateParameter()
		{
			return CreateParameter();
		}

		public int ExecuteNonQuery()
		{
			SqliteCommand cmd = BuildCommand();
			try
			{
				return cmd.ExecuteNonQuery();
			}
			finally
			{
				cmd.Dispose();
			}
		}

		public OleDbDataReader ExecuteReader()
		{
			return new OleDbDataReader(BuildCommand());
		}

		IDataReader IDbCommand.ExecuteReader()
		{
			return ExecuteReader();
		}

		IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior)
		{
			return ExecuteReader();
		}

		/// <summary>
		/// The first column of the first row, converted as the reader converts it; null without rows.
		/// </summary>
		public object ExecuteScalar()
		{
			OleDbDataReader reader = ExecuteReader();
			try
			{
				return reader.Read() ? reader.GetValue(0) : null;
			}
			finally
			{
				reader.Close();
			}
		}

		public void Prepare()
		{
		}

		public void Cancel()
		{
		}

		public void Dispose()
		{
		}

		/// <summary>
		/// Rewrites Jet's column types for SQLite and numbers the placeholders outside quotes
		/// @p0, @p1 ... so the parameters bind in the order they were added.
		/// </summary>
		private SqliteCommand BuildCommand()
		{
			string text = m_strCommandText;
			if (Regex.IsMatch(text, @"^\s*(create|alter)\s+table\b", RegexOptions.IgnoreCase))
			{
				text = Regex.Replace(text, @"\bcounter\b", "INTEGER PRIMARY KEY AUTOINCREMENT", RegexOptions.IgnoreCase);
				text = Regex.Replace(text, @"\b(text|memo)\b(\s*\(\d+\))?", "$0 COLLATE NOCASE", RegexOptions.IgnoreCase);
				text = Regex.Replace(text, @"\b(bit|yesno)\b", "$0 DEFAULT 0", RegexOptions.IgnoreCase);
			}

			SqliteCommand cmd = m_connection.SqliteConnection.CreateCommand();
			StringBuilder sql = new StringBuilder();
			char quote = '\0';
			for (int i = 0; i < text.Length; i++)
			{
				char c = text[i];
				if (quote == '\0' && (c == '?' || (c == '@' && i + 1 < text.Length && (char.IsLetter(text[i + 1]) || text[i + 1] == '_'))))
				{
					while (c == '@' && i + 1 < text.Length && (char.IsLetterOrDigit(text[i + 1]) || text[i + 1] == '_'))
						i++;
					if (cmd.Parameters.Count >= m_parameters.Count)
						throw new InvalidOperationException("No value given for one or more required parameters.");
					string name = "@p" + cmd.Parameters.Count;
					cmd.Parameters.Add(new SqliteParameter(name, ((OleDbParameter)m_parameters[cmd.Parameters.Count]).Value));
					sql.Append(name);
					continue;
				}
				if (quote == '\0' && (c == '\'' || c == '"'))
					quote = c;
				else if (c == quote)
					quote = '\0';
				sql.Append(c);
			}
			cmd.CommandText = sql.ToString();
			return cmd;
		}
	}
}
