/*
 * Handler signatures for row updating and updated events, taking MySQL-specific arguments.
 */
using System.Data.Common;

namespace renreFen.dbProvider.MySqlClient 
{
	public delegate void MySqlRowUpdatedEventHandler(object sender, MySqlRowUpdatedEventArgs e);
	public delegate void MySqlRowUpdatingEventHandler(object sender, MySqlRowUpdatingEventArgs e);
}
