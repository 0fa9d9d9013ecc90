/*
 * Holds one column definition as five strings: table name, field name, field type, nullability
 * text and index text. The constructor sets all five and each property reads or replaces one.
 */
using System.Windows.Forms;

namespace xbot
{
	/// <summary>
	/// Summary description for Tabledef.
	/// </summary>
	public class Tabledef
	{
		private string m_strTableName;
		private string m_strFieldName;
		private string m_strFieldType;
		private string m_strNullType;
		private string m_strIndexType;
		
		//public memebers
		public string TableName
		{
			set{m_strTableName = value;}
			get{return m_strTableName;}
		}
		public string FieldName
		{
			set{m_strFieldName = value;}
			get{return m_strFieldName;}
		}
		public string FieldType
		{
			set{m_strFieldType = value;}
			get{return m_strFieldType;}
		}
		public string NullType
		{
			set{m_strNullType = value;}
			get{return m_strNullType;}
		}
		public string IndexType
		{
			set{m_strIndexType = value;}
			get{return m_strIndexType;}
		}
		/// <summary>
		/// Values are stored exactly as given, with no checks, so null or empty strings are kept as
		/// well.
		/// </summary>
		public Tabledef(string strTableName, string strFieldName, string strFieldType, string strNullType, string strIndexType)
		{
			m_strTableName = strTableName;
			m_strFieldName = strFieldName;
			m_strFieldType = strFieldType;
			m_strNullType = strNullType;
			m_strIndexType = strIndexType;
		}
	}
}
