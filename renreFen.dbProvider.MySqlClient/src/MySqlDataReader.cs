/*
 * Reads one result set forward only: the constructor takes a table of MySqlDataColumn objects and
 * the connection, and each Read asks the connection for the next row as one byte array per column,
 * a null array meaning NULL. Typed getters check the column's type name from GetDataTypeName,
 * throw InvalidCastException for other types, and parse text decoded with the connection's
 * encoding. GetValue picks a getter by that name and backs the indexers, GetValues and the row
 * wrapper. Enumeration hands out one reused MySqlDataReaderRow whose property descriptors expose
 * the current values for data binding.
 */
using System;
using System.Data;
using System.Collections;
using System.ComponentModel;
using System.Globalization;
using System.Text;

using renreFen.dbProvider.MySqlClient.DbCommunication;

namespace renreFen.dbProvider.MySqlClient
{
	/// <summary>
	/// Summary description for MySqlDataReader.
	/// </summary>
	public class MySqlDataReader : IDataReader, IEnumerable
	{
		/// <summary>
		/// Current row, one byte array per column in column order; Read replaces it, and it becomes
		/// null once the connection has no more rows, so every getter needs a successful Read
		/// first.
		/// </summary>
		private byte[][] m_CurrentRow;
		/// <summary>
		/// Schema table returned by GetSchemaTable, built once from the column layout in the
		/// constructor.
		/// </summary>
		private DataTable m_DataTable;
		/// <summary>
		/// Column layout passed to the constructor; FieldCount, names, CLR types and type names are
		/// all read from it.
		/// </summary>
		private DataTable m_MySqlDataTable;
		private bool m_fOpen = true;
		private int m_RowsAffected = 0;
		/// <summary>
		/// Set by GetDateTime when a date cannot be parsed; GetValue turns that result into
		/// DBNull.Value and clears the flag.
		/// </summary>
		private bool m_Null = false;
		/// <summary>
		/// Supplies the rows and the character encoding behind every text decode, and is told when
		/// the reader closes.
		/// </summary>
		private MySqlConnection m_connection = null;

		internal MySqlDataReader(DataTable schema, MySqlConnection connection, int Rows)
		{
			m_MySqlDataTable = schema;
			CreateDataTable (schema);
			m_connection = connection;
			m_RowsAffected = Rows;
		}

		/// <summary>
		/// Builds a schema table with one row per result column. Only name, ordinal, uniqueness,
		/// key, CLR type, nullability and auto-increment come from the column; ColumnSize is always
		/// 4, precision, scale and ProviderType 0, the base names empty and the remaining flags
		/// false.
		/// </summary>
		private void CreateDataTable (DataTable schema)
		{
			m_DataTable = new DataTable (schema.TableName);

			Type stringType = Type.GetType("System.String"),
			     intType = Type.GetType("System.Int32"),
				shortType = Type.GetType("System.Int16"),
				boolType = Type.GetType("System.Boolean");

			DataColumnCollection columns = m_DataTable.Columns;
			columns.Add ("ColumnName", stringType);
			columns.Add ("ColumnOrdinal", intType);
			columns.Add ("ColumnSize", intType);
			columns.Add ("NumericPrecision", shortType);
			columns.Add ("NumericScale", shortType);
			columns.Add ("IsUnique", boolType);
			columns.Add ("IsKey", boolType);
			columns.Add ("BaseServerName", stringType);
			columns.Add ("BaseCatalogName", stringType);
			columns.Add ("BaseColumnName", stringType);
			columns.Add ("BaseSchemaName", stringType);
			columns.Add ("BaseTableName", stringType);
			columns.Add ("DataType", Type.GetType ("System.Object"));
			columns.Add ("AllowDBNull", boolType);
			columns.Add ("ProviderType", intType);
			columns.Add ("IsAutoIncrement", boolType);
			columns.Add ("IsRowVersion", boolType);
			columns.Add ("IsHidden", boolType);
			columns.Add ("IsLong", boolType);
			columns.Add ("IsReadOnly", boolType);

			DataRowCollection rows = m_DataTable.Rows;
			int i = 0;
			// Each schema column is cast to MySqlDataColumn, so any other column type throws
			// InvalidCastException here; ordinals count from 0, so the third column gets 2.
			foreach (MySqlDataColumn c in schema.Columns)
			{
				rows.Add (new object[] {
					c.ColumnName, i++, 4, 0, 0, c.Unique, c.PrimaryKey,
					"", "", "", "", "",  c.DataType, c.AllowDBNull,
					0, c.AutoIncrement, false, false, false, false
				});
			}
		}

		public int Depth
		{
			get { return 0;	}
		}
		public bool IsClosed
		{
			get { return !m_fOpen;    }
		}
		public int RecordsAffected
		{
			get	{ return m_RowsAffected; }
		}

		internal void SetRecordsAffected (int Rows)
		{
			m_RowsAffected = Rows;
		}

		/// <summary>
		/// ClearAllReceived runs first, then the reader is marked closed, so by the time
		/// ReaderClosed runs the connection already sees IsClosed as true.
		/// </summary>
		public void Close()
		{
			m_connection.ClearAllReceived();
			m_fOpen = false;
			m_connection.ReaderClosed (this);
		}

		/// <summary>
		/// Only one result set is exposed; this never moves to another.
		/// </summary>
		public bool NextResult()
		{
			return false;
		}

		public bool Read()
		{
			// A statement that returns no columns, such as an INSERT, has no rows to wait for.
			if (m_MySqlDataTable.Columns.Count == 0)
				return false;
			// Asks for exactly as many fields as the layout has; a null result ends reading and
			// leaves m_CurrentRow null.
			m_CurrentRow = m_connection.NextReaderRow (m_MySqlDataTable.Columns.Count);

			if (m_CurrentRow == null)
				return false;

			return true;
		}

		public DataTable GetSchemaTable()
		{
			return m_DataTable;
		}

		public int FieldCount
		{
			get  { return m_MySqlDataTable.Columns.Count; }
		}

		public string GetName (int i)
		{
			return m_MySqlDataTable.Columns[i].ColumnName;
		}

		/// <summary>
		/// This name, not the row data, decides which getter accepts a column; it is compared
		/// exactly and case-sensitively everywhere.
		/// </summary>
		public string GetDataTypeName (int i)
		{
			return ((MySqlDataColumn)m_MySqlDataTable.Columns[i]).MySqlDataTypeName;
		}

		public Type GetFieldType(int i)
		{
			return m_MySqlDataTable.Columns[i].DataType;
		}

		public object GetValue(int i)
		{
			// Cleared first so a flag left by an earlier direct GetDateTime call cannot turn this
			// column into DBNull.
			m_Null = false;
			string sType = GetDataTypeName (i);
			object o;

			// NULL is tested before the type, so a NULL field of any type gives DBNull.Value
			// without calling a getter; a type name in no branch, such as char, falls through to a
			// decoded string.
			if (IsDBNull(i))
				o = DBNull.Value;
			else if (sType.Equals ("varchar")) o = GetString(i);
			else if (sType.Equals ("tinyint")) o = GetByte(i);
			else if (sType.Equals ("int16") ||
				sType.Equals ("smallint") ||
				sType.Equals ("shortint")) o = GetInt16(i);
			else if (sType.Equals ("int32") ||
				sType.Equals ("mediumint") ||
				sType.Equals ("int") ||
				sType.Equals ("integer")) o = GetInt32(i);
			else if (sType.Equals ("int64") || sType.Equals ("bigint"))
				o = GetInt64(i);
			else if (sType.Equals ("float")) o = GetFloat(i);
			else if (sType.Equals ("double")) o = GetDouble(i);
			else if (sType.Equals ("decimal")) o = GetDecimal(i);
			else if (sType.Equals ("datetime") ||
					sType.Equals ("date") ||
					sType.Equals ("timestamp")) o = GetDateTime (i);
			else if (sType.Equals ("year")) o = GetYear (i);
			else if (sType.Equals ("time")) o = GetTime (i);
			else if (sType.Equals ("blob") ||
				sType.Equals ("tinyblob") ||
				sType.Equals ("mediumblob") ||
				sType.Equals ("longblob")) o = GetBlob (i);
			else if (sType.Equals ("text") ||
				sType.Equals ("tinytext") ||
				sType.Equals ("mediumtext") ||
				sType.Equals ("longtext")) o = GetText (i);
			else if (sType.Equals ("enum")) o = GetEnum(i);
			else if (sType.Equals ("set")) o = GetSet(i);
			else o = GetString (i);

			// GetDateTime reports an unparseable date through m_Null instead of throwing; a bad
			// date becomes DBNull.Value here.
			if (m_Null)
			{
				o = DBNull.Value;
				m_Null = false;
			}
			return o;
		}

        /// <summary>
        /// Fills as many entries as both the array and the row have, and returns that number.
        /// </summary>
        public int GetValues(object[] values)
		{
			// Example: a 3-element array over a 5-column row fills positions 0 to 2 and returns 3;
			// each value goes through GetValue, so NULLs and bad dates become DBNull.
			int count = Math.Min(values.Length, m_CurrentRow.Length);
			for (int i=0; i < count; i++)
			{
				values[i] = GetValue(i);
			}
			return count;
		}

		/// <summary>
		/// Scans the columns in order and returns the first whose name matches ignoring case, so
		/// with duplicate names the earlier column wins; no match throws IndexOutOfRangeException.
		/// </summary>
		public int GetOrdinal(string name)
		{
			int ordinal = 0;

			foreach (DataColumn c in m_MySqlDataTable.Columns)
			{
				if (String.Compare (name, c.ColumnName, true) == 0)
					return ordinal;
				ordinal++;
			}
			throw new IndexOutOfRangeException();
		}

		public object this[int i]
		{
			get {return this.GetValue (i);}
		}

		public object this[string name]
		{
			get {return this[GetOrdinal (name)];}
		}

		public bool GetBoolean(int i)
		{
			string sType = GetDataTypeName (i);

			// Numeric columns are read as a number from their text form; any nonzero value is true.
			if (sType.Equals ("int") ||
				sType.Equals ("tinyint") ||
				sType.Equals ("smallint"))
				return Convert.ToInt64(DecodeString(m_CurrentRow[i])) != 0;
			// For char and varchar only T or TRUE, in any letter case, gives true; any other text,
			// including 1 or Y, gives false. Other column types throw InvalidCastException.
			if (sType.Equals ("char") || sType.Equals("varchar"))
			{
				string s = DecodeString(m_CurrentRow[i]).ToUpper();
				if (s.Equals ("T") || s.Equals("TRUE"))
					return true;
				return false;
			}
			throw new InvalidCastException();
		}

		public byte GetByte(int i)
		{
			string sType = GetDataTypeName (i);

			if (sType.Equals ("tinyint"))
				return Convert.ToByte(DecodeString(m_CurrentRow[i]));
			throw new InvalidCastException();
		}

		/// <summary>
		/// Clamps length to the bytes left in the field and to the space left in the buffer.
		/// Example: a 10-byte field at offset 8 into a 100-byte buffer copies at most 2 bytes.
		/// A null buffer gives the field's length.
		/// </summary>
		public long GetBytes (int i, long fieldoffset, byte[] buffer, int bufferoffset, int length)
		{
			if (buffer == null)
				return m_CurrentRow[i].Length;
			if (length > m_CurrentRow[i].Length - fieldoffset)
				length = m_CurrentRow[i].Length - (int)fieldoffset;
			if (length > buffer.Length - bufferoffset)
				length = buffer.Length - bufferoffset;
			Array.Copy(m_CurrentRow[i], (int)fieldoffset, buffer, bufferoffset, length);
			return length;
		}

		public Char GetChar(int i)
		{
			string sType = GetDataTypeName (i);

			// Casts the first raw byte straight to a char without the connection's encoding; for
			// stored text A, byte 65 gives 'A'.
			if (sType.Equals ("tinyint") || sType.Equals ("varchar"))
				return (char)m_CurrentRow[i][0];
			throw new InvalidCastException();
		}

		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
		{
			string sType = GetDataTypeName (i);

			// Decodes at most length bytes starting at fieldoffset, no further than the field's
			// end, and returns the number of chars written.
			if (sType.Equals ("varchar"))
			{
				if (length > m_CurrentRow[i].Length - fieldoffset)
					length = m_CurrentRow[i].Length - (int)fieldoffset;
				// The returned count is the number of chars the encoding produced, which for a
				// multi-byte encoding can be fewer than the bytes decoded. Example: a 10-byte
				// field with fieldoffset 4 and length 20 decodes bytes 4 to 9.
				length = m_connection.CharacterEncoding.GetChars(m_CurrentRow[i],
					(int)fieldoffset,
					length,
					buffer,
					bufferoffset);
			}
			else
				throw new InvalidCastException();

			return length;
		}

		public Guid GetGuid(int i)
		{
			// Guid is not supported by the .NET Compact Framework.
			// To keep CF compatibility ms-only api methods are defined as
			// 'not supported'.
			throw new NotSupportedException();
		}

		public Int16 GetInt16(int i)
		{
			string sType = GetDataTypeName (i);

			// Convert.ToInt16 parses in the current culture, so text outside -32768 to 32767
			// throws OverflowException.
			if (sType.Equals ("shortint") ||
				sType.Equals ("tinyint") ||
				sType.Equals ("smallint"))
				return Convert.ToInt16(DecodeString(m_CurrentRow[i]));
			throw new InvalidCastException();
		}

		public int GetInt24(int i)
		{
			string sType = GetDataTypeName (i);

			if (sType.Equals ("mediumint"))
				return Convert.ToInt32(DecodeString(m_CurrentRow[i]));
			throw new InvalidCastException();
		}

		public Int32 GetInt32(int i)
		{
			string sType = GetDataTypeName (i);

			// Accepts longint, int and mediumint; bigint columns need GetInt64 and the smaller
			// integer names GetInt16.
			if (sType.Equals ("longint") ||
				sType.Equals ("int") ||
				sType.Equals ("mediumint"))
				return Convert.ToInt32(DecodeString(m_CurrentRow[i]));
			throw new InvalidCastException();
		}

		public Int64 GetInt64(int i)
		{
			string sType = GetDataTypeName (i);

			if (sType.Equals ("bigint"))
				return Convert.ToInt64(DecodeString(m_CurrentRow[i]));
			throw new InvalidCastException();
		}

		public float GetFloat(int i)
		{
			string sType = GetDataTypeName (i);

			if (sType.Equals ("float"))
				return Convert.ToSingle(DecodeString(m_CurrentRow[i]),
					CultureInfo.InvariantCulture);
			throw new InvalidCastException();
		}

		public double GetDouble(int i)
		{
			string sType = GetDataTypeName (i);

			if (sType.Equals ("double"))
				return Convert.ToDouble(DecodeString(m_CurrentRow[i]),
					CultureInfo.InvariantCulture);
			throw new InvalidCastException();
		}

		public string GetString(int i)
		{
			// Decodes any column type as text, blobs included; for a NULL field DecodeString
			// catches the encoding's ArgumentNullException and returns an empty string.
			return DecodeString (m_CurrentRow[i]);
		}

		public string GetString (int i, string MySqlEncoding)
		{
			string sEncoded;

			// While the edition is Personal, its only value in MySqlEdition, this throws
			// InvalidOperationException before decoding. Otherwise the server encoding name is
			// mapped through the connection's GetCharacterEncoding for Encoding.GetEncoding; an
			// ArgumentNullException, as from a NULL field, gives an empty string and any other
			// exception is rethrown.
			try
			{
				// check that we are not a local engine
				if (MySqlEdition.CurrentEdition == MySqlEdition.Edition.Personal)
					throw new InvalidOperationException("This edition of the provider does not " +
						"support different character sets.");

				Encoding e = System.Text.Encoding.GetEncoding (
						m_connection.GetCharacterEncoding (MySqlEncoding));
				sEncoded = e.GetString (m_CurrentRow[i]);
			}
			catch (ArgumentNullException)
			{
				sEncoded = "";
			}
			catch
			{
				throw;
			}
			return sEncoded;
		}

		// This version takes a windows code page.  Handy if the client wants
		// to know what CP1251 is without translating it first
		public string GetString (int i, int WindowsCodePage)
		{
			string sEncoded;

			try
			{
				// Same edition check and error handling as the overload above; the code page goes
				// straight to Encoding.GetEncoding, which throws for a page it does not support.
				if (MySqlEdition.CurrentEdition == MySqlEdition.Edition.Personal)
					throw new InvalidOperationException("This edition of the provider does not " +
						"support different character sets.");

				Encoding e = System.Text.Encoding.GetEncoding ( WindowsCodePage );
				sEncoded = e.GetString (m_CurrentRow[i]);
			}
			catch (ArgumentNullException)
			{
				sEncoded = "";
			}
			catch
			{
				throw;
			}
			return sEncoded;
		}

		public Decimal GetDecimal(int i)
		{
			string sType = GetDataTypeName (i);

			// The server writes numbers with a dot, whatever the client's culture; the same holds
			// for GetFloat and GetDouble.
			if (sType.Equals ("decimal"))
				return Convert.ToDecimal(DecodeString(m_CurrentRow[i]),
					CultureInfo.InvariantCulture);
			throw new InvalidCastException();
		}

		public DateTime GetDateTime(int i)
		{
			DateTime dtReturn;
			string sType = GetDataTypeName (i);

			try
			{
				// datetime and date text is parsed by Convert.ToDateTime under the current
				// culture.
				if (sType.Equals ("datetime") || sType.Equals ("date"))
					dtReturn = Convert.ToDateTime(DecodeString(m_CurrentRow[i]));
				else if (sType.Equals ("timestamp"))
				{
					// The timestamp text is read as fixed digit fields: characters 0-3 year, 4-5
					// month, 6-7 day, 8-9 hour, 10-11 minute, 12-13 second; text shorter than 14
					// characters makes Substring throw, which the general catch below handles.
					string stamp = DecodeString(m_CurrentRow[i]);
					int yr = Convert.ToInt32(stamp.Substring(0, 4));
					int mo = Convert.ToInt32(stamp.Substring(4, 2));
					int da = Convert.ToInt32(stamp.Substring(6, 2));
					int hr = Convert.ToInt32(stamp.Substring(8, 2));
					int mi = Convert.ToInt32(stamp.Substring(10, 2));
					int se = Convert.ToInt32(stamp.Substring(12, 2));
					dtReturn = new DateTime(yr, mo, da, hr, mi, se);
				}
				else
					throw new InvalidCastException();
			}
			catch (InvalidCastException)
			{
				// Rethrown before the general catch so a column of the wrong type still fails
				// instead of becoming a null date.
				throw;
			}
			catch
			{
				// Any parse or range failure, such as all-zero timestamp digits giving year 0,
				// sets m_Null and returns DateTime.MinValue; GetValue turns that into DBNull,
				// while a direct caller just gets MinValue.
				m_Null = true;
				dtReturn = DateTime.MinValue;
			}

			return dtReturn;
		}

		public Int16 GetYear (int i)
		{
			string sType = GetDataTypeName (i);

			if (sType.Equals ("year"))
				return Convert.ToInt16(DecodeString(m_CurrentRow[i]));
			throw new InvalidCastException();
		}

		public string GetTime (int i)
		{
			string sType = GetDataTypeName (i);

			// time is handed back as its decoded text rather than a TimeSpan.
			if (sType.Equals ("time"))
				return DecodeString(m_CurrentRow[i]);
			throw new InvalidCastException();
		}

		public string GetText (int i)
		{
			string sType = GetDataTypeName (i);

			if (sType.Equals ("tinytext") || sType.Equals ("text") ||
				sType.Equals ("mediumtext") || sType.Equals ("longtext"))
				return DecodeString(m_CurrentRow[i]);
			throw new InvalidCastException();
		}

		public byte[] GetBlob (int i)
		{
			string sType = GetDataTypeName (i);

			// Returns the row's own array, not a copy, so changes made by the caller show in later
			// reads of this field until the next Read.
			if (sType.Equals ("tinyblob") || sType.Equals ("blob") ||
				sType.Equals ("mediumblob") || sType.Equals ("longblob"))
				return m_CurrentRow[i];
			throw new InvalidCastException();
		}

		public string GetEnum (int i)
		{
			string sType = GetDataTypeName (i);

			if (sType.Equals ("enum"))
				return DecodeString(m_CurrentRow[i]);
			throw new InvalidCastException();
		}

		public string GetSet (int i)
		{
			string sType = GetDataTypeName (i);

			if (sType.Equals ("set"))
				return DecodeString(m_CurrentRow[i]);
			throw new InvalidCastException();
		}

		public IDataReader GetData (int i)
		{
			// this method is specific to oledb
			throw new NotSupportedException();
		}

		public bool IsDBNull(int i)
		{
			// A NULL field arrives from the connection as a null array; this reads the current
			// row, so it needs a successful Read first.
			return (m_CurrentRow[i] == null);
		}

		/// <summary>
		/// Compares under the current culture ignoring case, kana type and width, returning
		/// negative, zero or positive as CompareInfo.Compare does.
		/// </summary>
		private int _cultureAwareCompare(string strA, string strB)
		{
			return CultureInfo.CurrentCulture.CompareInfo.Compare(strA, strB,
				CompareOptions.IgnoreKanaType | CompareOptions.IgnoreWidth | CompareOptions.IgnoreCase);
		}

		void System.IDisposable.Dispose()
		{
			// Disposing goes through Close, so the connection hears that the reader is done.
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		private void Dispose (bool disposing)
		{
			if(disposing)
			{
				try
				{
					this.Close();
				}
				catch (Exception ex)
				{
					throw ex;
				}
			}
		}

		private string DecodeString (byte[] b)
		{
			try
			{
				// Any exception from the encoding, including the ArgumentNullException for a NULL
				// field, yields an empty string, so a numeric getter on a NULL field throws
				// FormatException from Convert rather than a null error.
				return m_connection.CharacterEncoding.GetString(b);
			}
			catch
			{
				return "";
			}
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			// Each call makes a new enumerator over the same reader, so rows one enumerator
			// consumed are gone for the next.
			return new MySqlDataReaderEnumerator(this);
		}
	}

	/// <summary>
	/// MoveNext drives the reader's Read, and Current builds the row wrapper on first access and
	/// refreshes it afterwards, so every Current returns the same object with the values of the
	/// latest row.
	/// </summary>
	public sealed class MySqlDataReaderEnumerator : IEnumerator
	{
		private MySqlDataReader m_DataReader;
		private MySqlDataReaderRow m_DataReaderRow = null;
		private bool m_Started = false;

		internal MySqlDataReaderEnumerator (MySqlDataReader r)
		{
			m_DataReader = r;
		}

		public object Current
		{
			get
			{
				// Each access reads every field through GetValue again, so fetching Current twice
				// for one row decodes the row twice.
				if (m_DataReaderRow == null)
					m_DataReaderRow = new MySqlDataReaderRow(m_DataReader);
				else
					m_DataReaderRow.UpdateRow();
				return m_DataReaderRow;
			}
		}

        public bool MoveNext()
		{
			m_Started = true;
			return m_DataReader.Read();
		}

		public void Reset()
		{
			// Before the first MoveNext Reset does nothing; after it the reader cannot rewind, so
			// Reset throws.
			if (m_Started)
				throw new InvalidOperationException("The DataReader cannot be reset once it has been used.");
			return;
		}
	}

	/// <summary>
	/// Exposes the reader's current row as an IDataRecord and as one read-only property per column
	/// for data binding. The IDataRecord methods read the reader live, while property values are
	/// snapshots taken at construction and at each UpdateRow.
	/// </summary>
	public sealed class MySqlDataReaderRow : IDataRecord, ICustomTypeDescriptor
	{
		private MySqlDataReader m_DataReader;
		private PropertyDescriptorCollection m_PDCollection;

		internal MySqlDataReaderRow (MySqlDataReader dr)
		{
			m_DataReader = dr;
			MySqlDataReaderPD [] pda =
				new MySqlDataReaderPD[m_DataReader.FieldCount];

			for (int i=0; i < m_DataReader.FieldCount; i++)
			{
				pda[i] = new MySqlDataReaderPD (m_DataReader.GetName(i), null);
				// MySqlDataReaderPD ignores the component argument, so null is passed; the value
				// is a snapshot of this field.
				pda[i].SetValue(null, m_DataReader.GetValue(i));
			}
			m_PDCollection = new PropertyDescriptorCollection (pda);
		}

		internal void UpdateRow()
		{
			for (int i=0; i < m_DataReader.FieldCount; i++)
			{
				// Relies on the descriptors being in column order, as the constructor built them.
				m_PDCollection[i].SetValue (null, m_DataReader.GetValue(i));
			}
		}

		public int FieldCount
		{
			get {return m_DataReader.FieldCount;}
		}

		public string GetName (int i)
		{
			return m_DataReader.GetName (i);
		}

		public string GetDataTypeName (int i)
		{
			return m_DataReader.GetDataTypeName (i);
		}

		public Type GetFieldType(int i)
		{
			return m_DataReader.GetFieldType (i);
		}

		public object this[int i]
		{
			get {return m_DataReader[i];}
		}

		public object this[string name]
		{
			get {return m_DataReader[name];}
		}

		public object GetValue(int i)
		{
			return m_DataReader.GetValue (i);
		}

        public int GetValues(object[] values)
		{
			return m_DataReader.GetValues (values);
		}

		public int GetOrdinal(string name)
		{
			return m_DataReader.GetOrdinal (name);
		}

		public bool GetBoolean(int i)
		{
			return m_DataReader.GetBoolean(i);
		}

		public byte GetByte(int i)
		{
			return m_DataReader.GetByte(i);
		}

		public long GetBytes (int i, long fieldoffset, byte[] buffer, int bufferoffset, int length)
		{
			return m_DataReader.GetBytes(i, fieldoffset, buffer, bufferoffset, length);
		}

		public char GetChar(int i)
		{
			return m_DataReader.GetChar(i);
		}

		public long GetChars(int i, long fieldoffset, char[] buffer, int bufferoffset, int length)
		{
            return m_DataReader.GetChars(i, fieldoffset, buffer, bufferoffset, length);
		}


		// Guid is not supported on the .Net CF
		public Guid GetGuid(int i)
		{
			return m_DataReader.GetGuid(i);
		}

		public Int16 GetInt16(int i)
		{
			return m_DataReader.GetInt16(i);
		}

		public int GetInt24(int i)
		{
			return m_DataReader.GetInt24(i);
		}

		public Int32 GetInt32(int i)
		{
			return m_DataReader.GetInt32(i);
		}

		public Int64 GetInt64(int i)
		{
			return m_DataReader.GetInt64(i);
		}

		public float GetFloat(int i)
		{
			return m_DataReader.GetFloat(i);
		}

		public double GetDouble(int i)
		{
			return m_DataReader.GetDouble(i);
		}

		public string GetString(int i)
		{
			return m_DataReader.GetString(i);
		}

		public string GetString (int i, string MySqlEncoding)
		{
			return m_DataReader.GetString (i, MySqlEncoding);
		}

		// This version takes a windows code page.  Handy if the client wants
		// to know what CP1251 is without translating it first
		public string GetString (int i, int WindowsCodePage)
		{
			return m_DataReader.GetString (i, WindowsCodePage);
		}

		public Decimal GetDecimal(int i)
		{
			return m_DataReader.GetDecimal(i);
		}

		public DateTime GetDateTime(int i)
		{
			return m_DataReader.GetDateTime(i);
		}

		public Int16 GetYear (int i)
		{
			return m_DataReader.GetYear(i);
		}

		public string GetTime (int i)
		{
			return m_DataReader.GetTime(i);
		}

		public string GetText (int i)
		{
			return m_DataReader.GetText(i);
		}

		public byte[] GetBlob (int i)
		{
			return m_DataReader.GetBlob(i);
		}

		public string GetEnum (int i)
		{
			return m_DataReader.GetEnum(i);
		}

		public string GetSet (int i)
		{
			return m_DataReader.GetSet(i);
		}

		public IDataReader GetData (int i)
		{
			return m_DataReader.GetData(i);
		}

		public bool IsDBNull(int i)
		{
			return m_DataReader.IsDBNull(i);
		}

		AttributeCollection ICustomTypeDescriptor.GetAttributes()
		{
			return AttributeCollection.Empty;
		}

		string ICustomTypeDescriptor.GetClassName()
		{
			return null;
		}

		string ICustomTypeDescriptor.GetComponentName()
		{
			return null;
		}

		TypeConverter ICustomTypeDescriptor.GetConverter()
		{
			return null;
		}

		EventDescriptor ICustomTypeDescriptor.GetDefaultEvent()
		{
			return null;
		}

		PropertyDescriptor ICustomTypeDescriptor.GetDefaultProperty()
		{
			// The first column.
			return m_PDCollection[0];
		}

		object ICustomTypeDescriptor.GetEditor(Type t)
		{
			return null;
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents()
		{
			return EventDescriptorCollection.Empty;
		}

		EventDescriptorCollection ICustomTypeDescriptor.GetEvents(Attribute[] a)
		{
			return EventDescriptorCollection.Empty;
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties()
		{
			return m_PDCollection;
		}

		PropertyDescriptorCollection ICustomTypeDescriptor.GetProperties(Attribute[] a)
		{
			// The attribute filter is ignored; every column property is returned.
			return m_PDCollection;
		}

		object ICustomTypeDescriptor.GetPropertyOwner(PropertyDescriptor pd)
		{
			// Values live in the descriptors themselves, so the owner handed back is just this
			// row.
			return this;
		}



	}

	// Summary description for MySqlDataReaderPD.
	internal sealed class MySqlDataReaderPD : PropertyDescriptor
	{
		/// <summary>
		/// The field value set by the row; PropertyType comes from its runtime type, so a NULL
		/// field reports DBNull.
		/// </summary>
		private object m_Value;

		internal MySqlDataReaderPD (MemberDescriptor md) : base (md)
		{
		}

		internal MySqlDataReaderPD (MemberDescriptor md, Attribute [] a) : base(md, a)
		{
		}

		internal MySqlDataReaderPD (string Name, Attribute[] a) : base(Name, a)
		{
		}

		public override Type ComponentType
		{
			get {return this.GetType();}
		}

		public override bool IsReadOnly
		{
			// Read-only for bound controls, though SetValue still replaces the value; the row
			// relies on that to refresh it.
			get {return true;}
		}

		public override Type PropertyType
		{
			get {return m_Value.GetType();}
		}

		public override bool CanResetValue(object component)
		{
			return false;
		}

		public override object GetValue (object component)
		{
			return m_Value;
		}

		public override void ResetValue (object component)
		{
			// nada
		}

		public override void SetValue (object component, object Value)
		{
			m_Value = Value;
		}

		public override bool ShouldSerializeValue (object component)
		{
			return false;
		}
	}
}
