/*
 * Specialises DbDataAdapter so its four commands are typed as MySqlCommand and its update events
 * carry MySql-specific argument types. Each command is kept in one field shared by the typed
 * property and the explicit IDbDataAdapter property. During Update the base class builds event
 * arguments through the Create overrides and raises them through the On overrides, which find
 * handlers in Events under two static keys.
 */
using System.Data;
using System.Data.Common;

namespace renreFen.dbProvider.MySqlClient
{
	public sealed class MySqlDataAdapter : System.Data.Common.DbDataAdapter, IDbDataAdapter
    {
		private MySqlCommand m_selectCommand;
		private MySqlCommand m_insertCommand;
		private MySqlCommand m_updateCommand;
		private MySqlCommand m_deleteCommand;

		public MySqlDataAdapter() : base()
		{
		}

		
		public new MySqlCommand SelectCommand
		{
			get { return m_selectCommand; }
			set { m_selectCommand = value; }
		}

		IDbCommand IDbDataAdapter.SelectCommand
		{
			get { return m_selectCommand; }
			// The cast throws InvalidCastException when a command of another provider is assigned
			// through the interface.
			set { m_selectCommand = (MySqlCommand) value; }
		}

		public new MySqlCommand InsertCommand
		{
			get { return m_insertCommand; }
			set { m_insertCommand = value; }
		}

		IDbCommand IDbDataAdapter.InsertCommand
		{
			get { return m_insertCommand; }
			set { m_insertCommand = (MySqlCommand) value; }
		}

		public new MySqlCommand UpdateCommand
		{
			get { return m_updateCommand; }
			set { m_updateCommand = value; }
		}

		IDbCommand IDbDataAdapter.UpdateCommand
		{
			get { return m_updateCommand; }
			set { m_updateCommand = (MySqlCommand) value; }
		}

		public new MySqlCommand DeleteCommand
		{
			get { return m_deleteCommand; }
			set { m_deleteCommand = value; }
		}

		IDbCommand IDbDataAdapter.DeleteCommand
		{
			get { return m_deleteCommand; }
			set { m_deleteCommand = (MySqlCommand) value; }
		}

		protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new MySqlRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
		{
			return new MySqlRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
		}

		protected override void OnRowUpdating(RowUpdatingEventArgs value)
		{
			MySqlRowUpdatingEventHandler handler = (MySqlRowUpdatingEventHandler)Events[EventRowUpdating];
			// Only MySql argument objects are passed on; arguments of any other type reach no
			// handler.
			if ((null != handler) && (value is MySqlRowUpdatingEventArgs))
				handler(this, (MySqlRowUpdatingEventArgs)value);
		}

		protected override void OnRowUpdated(RowUpdatedEventArgs value)
		{
			MySqlRowUpdatedEventHandler handler = (MySqlRowUpdatedEventHandler)Events[EventRowUpdated];
			if ((null != handler) && (value is MySqlRowUpdatedEventArgs))
				handler(this, (MySqlRowUpdatedEventArgs)value);
		}

		/// <summary>
		/// These hide the base events; handlers are stored under EventRowUpdating and
		/// EventRowUpdated, where the On overrides look them up.
		/// </summary>
		public new event MySqlRowUpdatingEventHandler RowUpdating
		{
			add { Events.AddHandler(EventRowUpdating, value); }
			remove { Events.RemoveHandler(EventRowUpdating, value); }
		}

		public new event MySqlRowUpdatedEventHandler RowUpdated
		{
			add { Events.AddHandler(EventRowUpdated, value); }
			remove { Events.RemoveHandler(EventRowUpdated, value); }
		}

		/// <summary>
		/// Used only as identity keys into Events; being static, they are the same for every
		/// adapter.
		/// </summary>
		static readonly object EventRowUpdated = new object();
		static readonly object EventRowUpdating = new object();
    }	// class MySqlDataAdapter
}
