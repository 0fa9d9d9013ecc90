using System.Data;
using System.Data.Common;

namespace renreFen.dbProvider.MySqlClient
{

    public sealed class MySqlRowUpdatedEventArgs : RowUpdatedEventArgs
    {
        public MySqlRowUpdatedEventArgs (DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping) :
            base(row, command, statementType, tableMapping)
        {
        }

        public new MySqlCommand Command
        {
            // Read-only cast of the base command; it throws InvalidCastException if the command is
            // not a MySqlCommand.
            get { return (MySqlCommand)base.Command;}
        }
    }
}
