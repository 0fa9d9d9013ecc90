using System;
using System.Collections;
using System.Data;

namespace xbot
{
	/// <summary>
	/// Ban and strike checks run on join (Reban) and by the strike expiry timer.
	/// </summary>
	public class Moderate
	{
		public Moderate()
		{
		}

		/// <summary>
		/// True for an account in the database that is banned or still serving a strike.
		/// </summary>
		public static bool Reban(IDbCommand DbCommand, Account account)
		{
			return account.ExistsInDb && (account.Status == "Banned" || account.StrikeState);
		}

		/// <summary>
		/// Names of struck accounts whose strike has run out: StatusDate plus the tblStrike length,
		/// in minutes, of the strike number held in Status. Their strike state is cleared. A struck
		/// account whose status is no strike number (one banned at its last strike) is left alone.
		/// </summary>
		public static ArrayList GetListOfExpiredStrikes(IDbCommand DbCommand)
		{
			ArrayList expired = new ArrayList();
			try
			{
				foreach (string name in XbotData.GetStrikeStateAccounts(DbCommand))
				{
					Account account = new Account(DbCommand, name);
					int strike;
					if (!int.TryParse(account.Status, out strike))
						continue;

					int minutes = XbotData.GetStrikeDuration(DbCommand, strike);
					if (Convert.ToDateTime(account.StatusDate).AddMinutes(minutes) <= DateTime.Now)
					{
						account.StrikeState = false;
						account.Update();
						expired.Add(account.AccountName);
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to get list of expired strikes.", ex);
			}
			return expired;
		}
	}
}
