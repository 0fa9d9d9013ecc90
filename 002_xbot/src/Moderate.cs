using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class Moderate
	{
		public static bool Reban(IDbCommand DbCommand, Account account) { throw new NotImplementedException(); }
		public static ArrayList GetListOfExpiredStrikes(IDbCommand DbCommand) { throw new NotImplementedException(); }
	}
}
