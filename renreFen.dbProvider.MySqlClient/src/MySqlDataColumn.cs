/*
 * Extends DataColumn with an integer type code, a flag word and key, blob, unsigned, zero-fill and
 * binary markers for one result column. MySqlDataReader keeps a table of these as its column
 * layout and compares MySqlDataTypeName against fixed names to choose how each field's bytes are
 * decoded.
 */
using System.Data;
using renreFen.dbProvider.MySqlClient.DbCommunication;


namespace renreFen.dbProvider.MySqlClient
{

    /// <summary>
    /// Every constructor only passes through to DataColumn, so the type code and flag start at 0
    /// and each marker starts false until a caller sets it.
    /// </summary>
    internal sealed class MySqlDataColumn : DataColumn
    {
        private  int m_MySqlDataType;
        private int m_MySqlFlag;
        private bool m_PrimaryKey = false;
        private bool m_MultiKey = false;
        private bool m_Blob = false;
        private bool m_Unsigned = false;
        private bool m_ZeroFill = false;
        private bool m_Binary = false;

        internal MySqlDataColumn(): base()
        {
        }
        internal MySqlDataColumn(string columnName) : base(columnName)
        {
        }
        internal MySqlDataColumn (string columnName, System.Type dataType) : base (columnName, dataType)
        {
        }
        internal MySqlDataColumn (string columnName, System.Type dataType, string expr) : base (columnName, dataType, expr)
        {
        }
        internal MySqlDataColumn (string columnName, System.Type dataType, string expr, MappingType type) :
            base (columnName, dataType, expr, type)
        {
        }
        internal int MySqlDataType
        {
            get { return m_MySqlDataType;}
            set { m_MySqlDataType = value;}
        }
        internal int MySqlFlag
        {
            get { return m_MySqlFlag;}
            set { m_MySqlFlag = value;}
        }
        internal bool PrimaryKey
        {
            get { return m_PrimaryKey;}
            set { m_PrimaryKey = value;}
        }
        internal bool MultiKey
        {
            get { return m_MultiKey;}
            set { m_MultiKey = value;}
        }
        internal bool Blob
        {
            get { return m_Blob;}
            set { m_Blob = value;}
        }
        internal bool Unsigned
        {
            get { return m_Unsigned;}
            set { m_Unsigned = value;}
        }
        internal bool ZeroFill
        {
            get { return m_ZeroFill; }
            set { m_ZeroFill = value;}
        }
        internal bool Binary
        {
            get { return m_Binary;}
            set { m_Binary = value;}
        }
        internal string MySqlDataTypeName
        {
            get
            {
                // The name is derived from the type code and the Binary marker together, so
                // changing Binary alone can move a column to a different branch of the reader's
                // GetValue.
                return Protocol.GetMySqlType (m_MySqlDataType, m_Binary);
            }
        }
    }
}
