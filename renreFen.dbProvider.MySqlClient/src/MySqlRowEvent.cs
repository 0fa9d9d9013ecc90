/*
 * Row update event arguments whose Command property returns the command typed as MySqlCommand
 * rather than IDbCommand.
 */
using System.Data;
using System.Data.Common;

namespace renreFen.dbProvider.MySqlClient 
{
	public sealed class MySqlRowUpdatingEventArgs : RowUpdatingEventArgs 
	{

		public MySqlRowUpdatingEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			:base(dataRow,command,statementType,tableMapping)
		{
		}

		new public MySqlCommand Command  
		{
			// The cast throws InvalidCastException if another IDbCommand type is stored; null
			// passes through.
			get { return (MySqlCommand) base.Command; }
			set { base.Command = value; }
		}
	}
	public sealed class MySqlRowUpdatedEventArgs :  RowUpdatedEventArgs 
	{
		public MySqlRowUpdatedEventArgs(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
			:base(dataRow,command,statementType,tableMapping)
		{
		}

		new public MySqlCommand Command  
		{
			// Getter only, so this type exposes no setter.
			get { return (MySqlCommand) base.Command; }
		}
	}
}
