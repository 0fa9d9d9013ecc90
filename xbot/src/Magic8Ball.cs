using System;

namespace xbot
{
	/// <summary>
	/// The sayings of the 8ball command, kept in tbl8Ball of the local database.
	/// </summary>
	public class Magic8Ball
	{
		private static Random m_rnd = new Random();

		public Magic8Ball()
		{
		}

		/// <summary>
		/// A saying picked at random, as the command's reply; empty when tbl8Ball has none.
		/// </summary>
		public static string GetSaying()
		{
			int count = XbotData.Get8BallCount();
			if (count == 0)
				return "";
			return "The Magic 8 Ball says: " + XbotData.Get8BallSaying(m_rnd.Next(1, count + 1));
		}
	}
}
