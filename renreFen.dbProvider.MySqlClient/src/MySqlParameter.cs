using System;
using System.Data;

namespace renreFen.dbProvider.MySqlClient
{
	/// <summary>
	/// A value that MySqlCommand writes into its text in place of the parameter name. DbType
	/// follows the value's type; a parameter without a name stands for a ? in the text.
	/// </summary>
	public sealed class MySqlParameter : IDbDataParameter, IDataParameter
	{
		/// <summary>
		/// Counts parameters as they are made, so that unnamed ones keep their order when sorted.
		/// </summary>
		private static int m_Created = 0;

		private string m_ParameterName = "";
		private object m_Value = DBNull.Value;
		private DbType m_DbType = DbType.String;
		private ParameterDirection m_Direction = ParameterDirection.Input;
		private bool m_IsNullable = true;
		private string m_SourceColumn = "";
		private DataRowVersion m_SourceVersion = DataRowVersion.Current;
		private byte m_Precision = 0;
		private byte m_Scale = 0;
		private int m_Size = 0;
		private int m_Ordinal;

		public MySqlParameter()
		{
			m_Ordinal = System.Threading.Interlocked.Increment(ref m_Created);
		}

		/// <summary>
		/// An unnamed parameter reads as "?".
		/// </summary>
		public string ParameterName
		{
			get { return (m_ParameterName == null || m_ParameterName.Length == 0) ? "?" : m_ParameterName; }
			set { m_ParameterName = value; }
		}

		/// <summary>
		/// Setting a value sets DbType from its type; null is kept as DBNull.
		/// </summary>
		public object Value
		{
			get { return m_Value; }
			set
			{
				m_Value = (value == null) ? DBNull.Value : value;
				m_DbType = DbCommunication.Protocol.TypeToDbType(m_Value.GetType());
			}
		}

		public DbType DbType
		{
			get { return m_DbType; }
			set { m_DbType = value; }
		}

		public ParameterDirection Direction
		{
			get { return m_Direction; }
			set { m_Direction = value; }
		}

		public bool IsNullable
		{
			get { return m_IsNullable; }
			set { m_IsNullable = value; }
		}

		public string SourceColumn
		{
			get { return m_SourceColumn; }
			set { m_SourceColumn = value; }
		}

		public DataRowVersion SourceVersion
		{
			get { return m_SourceVersion; }
			set { m_SourceVersion = value; }
		}

		public byte Precision
		{
			get { return m_Precision; }
			set { m_Precision = value; }
		}

		public byte Scale
		{
			get { return m_Scale; }
			set { m_Scale = value; }
		}

		public int Size
		{
			get { return m_Size; }
			set { m_Size = value; }
		}

		internal int Ordinal
		{
			get { return m_Ordinal; }
		}
	}
}
