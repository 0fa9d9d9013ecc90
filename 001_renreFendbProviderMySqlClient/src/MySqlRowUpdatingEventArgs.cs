using System.Data;
using System.Data.Common;

namespace renreFen.dbProvider.MySqlClient
{
    public sealed class MySqlRowUpdatingEventArgs : RowUpdatingEventArgs
    {
        public MySqlRowUpdatingEventArgs (DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping) :
            base(row, command, statementType, tableMapping)
        {
        }

        public new MySqlCommand Command
        {
            // Casts the base command back to MySqlCommand, so a handler that assigns any other
            // IDbCommand type makes this getter throw InvalidCastException.
            get { return (MySqlCommand)base.Command;}
            set { base.Command = value;}
        }

    }
}
