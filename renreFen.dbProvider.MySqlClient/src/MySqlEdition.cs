/*
 * Holds process-wide edition and debug settings; both statics are set only by their initializers,
 * so the edition stays Personal and Debug stays false.
 */
namespace renreFen.dbProvider.MySqlClient
{
	/// <summary>
	/// Summary description for MySqlEdition.
	/// </summary>
	internal class MySqlEdition
	{
		internal enum Edition
		{
			Personal,
			Enterprise,
			Site,
		}
		private static MySqlEdition.Edition m_CurrentEdition = MySqlEdition.Edition.Personal;
		private static bool m_Debug = false;

		internal MySqlEdition()
		{

		}

		internal static MySqlEdition.Edition CurrentEdition
		{
			get {return m_CurrentEdition;}
		}

		internal static bool Debug
		{
			get {return m_Debug;}
		}
	}
}
