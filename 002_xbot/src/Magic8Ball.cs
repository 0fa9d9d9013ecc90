using System;

namespace xbot
{
	public class Magic8Ball
	{
		public static string GetSaying() { throw new NotImplementedException(); }
	}
}
