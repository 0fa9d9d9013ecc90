// Stand-in for System.Data.OleDb.OleDbParameter, OleDbParameterCollection and OleDbType on Jet
// (see OleDbConnection.cs): a parameter carries its value only, and OleDbCommand binds the
// collection by position.
using System;
using System.Collections;
using System.Data;

namespace System.Data.OleDb
{
	public enum OleDbType
	{
		VarWChar = 202
	}

	public class OleDbParameter : IDbDataParameter
	{
		private string m_strParameterName = "";
		private object m_objValue;
		private OleDbType m_OleDbType = OleDbType.VarWChar;

		public OleDbParameter()
		{
		}

		public OleDbParameter(string name, OleDbType dataType)
		{
			m_strParameterName = name;
			m_OleDbType = dataType;
		}

		public string ParameterName
		{
			get{return m_strParameterName;}
			set{m_strParameterName = value;}
		}

		public object Value
		{
			get{return m_objValue;}
			set{m_objValue = value;}
		}

		public OleDbType OleDbType
		{
			get{return m_OleDbType;}
			set{m_OleDbType = value;}
		}

		/// <summary>
		/// DbType always reads Object and, like Direction, SourceColumn, SourceVersion, Precision,
		/// Scale and Size below, ignores what is set; the .NET OleDbParameter keeps each of these
		/// values.
		/// </summary>
		public DbType DbType
		{
			get{return DbType.Object;}
			set{}
		}

		public ParameterDirection Direction
		{
			get{return ParameterDirection.Input;}
			set{}
		}

		public bool IsNullable
		{
			get{return true;}
		}

		public string SourceColumn
		{
			get{return "";}
			set{}
		}

		public DataRowVersion SourceVersion
		{
			get{return DataRowVersion.Current;}
			set{}
		}

		public byte Precision
		{
			get{return 0;}
			set{}
		}

		public byte Scale
		{
			get{return 0;}
			set{}
		}

		public int Size
		{
			get{return 0;}
			set{}
		}
	}

	/// <summary>
	/// Add, inherited from ArrayList, takes any object, unlike the .NET OleDbParameterCollection,
	/// which throws for anything but an OleDbParameter.
	/// </summary>
	public class OleDbParameterCollection : ArrayList, IDataParameterCollection
	{
		public OleDbParameter Add(string parameterName, OleDbType oleDbType)
		{
			OleDbParameter parameter = new OleDbParameter(parameterName, oleDbType);
			Add(parameter);
			return parameter;
		}

		public OleDbParameter AddWithValue(string parameterName, object value)
		{
			OleDbParameter parameter = new OleDbParameter();
			parameter.ParameterName = parameterName;
			parameter.Value = value;
			Add(parameter);
			return parameter;
		}

		public bool Contains(string parameterName)
		{
			return IndexOf(parameterName) >= 0;
		}

		public int IndexOf(string parameterName)
		{
			for (int i = 0; i < Count; i++)
				if (((OleDbParameter)this[i]).ParameterName == parameterName)
					return i;
			return -1;
		}

		public void RemoveAt(string parameterName)
		{
			RemoveAt(IndexOf(parameterName));
		}

		object IDataParameterCollection.this[string parameterName]
		{
			get{return this[IndexOf(parameterName)];}
			set{this[IndexOf(parameterName)] = value;}
		}
	}
}
