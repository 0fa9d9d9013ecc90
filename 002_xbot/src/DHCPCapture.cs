using System;

namespace xbot
{
	public class DHCPCapture
	{
		public static void UpdateXbotWebAddress() { throw new NotImplementedException(); }
	}
}
