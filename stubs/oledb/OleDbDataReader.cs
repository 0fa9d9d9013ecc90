// Stand-in for System.Data.OleDb.OleDbDataReader on Jet, reading from SQLite (see
// OleDbConnection.cs). Values come back as Jet gives them: whole numbers as Int32, BIT as bool,
// DATETIME as DateTime (from text in any form DateTime can read, as Jet takes it), NULL as DBNull.
using System;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.OleDb
{
	public class OleDbDataReader : IDataReader
	{
		private SqliteCommand m_cmd;
		private SqliteDataReader m_reader;

		internal OleDbDataReader(SqliteCommand cmd)
		{
			m_cmd = cmd;
			try
			{
				m_reader = cmd.ExecuteReader();
			}
			catch
			{
				cmd.Dispose();
				throw;
			}
		}

		public object GetValue(int i)
		{
			if (m_reader.IsDBNull(i))
				return DBNull.Value;
			if (m_reader.GetFieldType(i) == typeof(DateTime))
				return Convert.ToDateTime(m_reader.GetString(i));
			object value = m_reader.GetValue(i);
			if (value is long)
				return Convert.ToInt32(value);
			return value;
		}

		public object this[int i]
		{
			get{return GetValue(i);}
		}

		public object this[string name]
		{
			get{return GetValue(GetOrdinal(name));}
		}

		public int FieldCount
		{
			get{return m_reader.FieldCount;}
		}

		public int Depth
		{
			get{return 0;}
		}

		public bool IsClosed
		{
			get{return m_reader.IsClosed;}
		}

		public int RecordsAffected
		{
			get{return m_reader.RecordsAffected;}
		}

		public bool Read()
		{
			return m_reader.Read();
		}

		public bool NextResult()
		{
			return m_reader.NextResult();
		}

		public void Close()
		{
			m_reader.Close();
			m_cmd.Dispose();
		}

		public void Dispose()
		{
			Close();
		}

		public DataTable GetSchemaTable()
		{
			return m_reader.GetSchemaTable();
		}

		public int GetOrdinal(string name)
		{
			return m_reader.GetOrdinal(name);
		}

		public string GetName(int i)
		{
			return m_reader.GetName(i);
		}

		public string GetDataTypeName(int i)
		{
			return m_reader.GetDataTypeName(i);
		}

		public Type GetFieldType(int i)
		{
			Type type = m_reader.GetFieldType(i);
			return type == typeof(long) ? typeof(int) : type;
		}

		public int GetValues(object[] values)
		{
			int count = Math.Min(values.Length, FieldCount);
			for (int i = 0; i < count; i++)
				values[i] = GetValue(i);
			return count;
		}

		public bool IsDBNull(int i)
		{
			return m_reader.IsDBNull(i);
		}

		public bool GetBoolean(int i)
		{
			return (bool)GetValue(i);
		}

		public byte GetByte(int i)
		{
			return Convert.ToByte(GetValue(i));
		}

		public long GetBytes(int i, long fieldOffset, byte[] buffer, int bufferoffset, int length)
		{
			return m_reader.GetBytes(i, fieldOffset, buffer, bufferoffset, length);
		}

		public char GetChar(int i)
		{
			return m_reader.GetChar(i);
		}

		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
		{
			return m_reader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
		}

		public IDataReader GetData(int i)
		{
			throw new NotSupportedException();
		}

		public DateTime GetDateTime(int i)
		{
			return (DateTime)GetValue(i);
		}

		/// <summary>
		/// Convert accepts any numeric column here; the real reader throws InvalidCastException
		/// unless the column already has that type.
		/// </summary>
		public decimal GetDecimal(int i)
		{
			return Convert.ToDecimal(GetValue(i));
		}

		public double GetDouble(int i)
		{
			return Convert.ToDouble(GetValue(i));
		}

		public float GetFloat(int i)
		{
			return Convert.ToSingle(GetValue(i));
		}

		public Guid GetGuid(int i)
		{
			return m_reader.GetGuid(i);
		}

		public short GetInt16(int i)
		{
			return Convert.ToInt16(GetValue(i));
		}

		public int GetInt32(int i)
		{
			return (int)GetValue(i);
		}

		public long GetInt64(int i)
		{
			return Convert.ToInt64(GetValue(i));
		}

		public string GetString(int i)
		{
			return (string)GetValue(i);
		}
	}
}
