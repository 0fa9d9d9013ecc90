/*
 * Returns a random whole number between two bounds given as "min max", with both ends included.
 */
using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class cmd_Random
	{
		public cmd_Random()
		{
			
		}

		public static ArrayList Process(IDbCommand DbCommand, string AcctName, int userpriv, XbotConfig xbotSettings, bool SubCmdExist, string SubCmd)
		{
			ArrayList OutMsg = new ArrayList();

			string max;
			string min;
			int rndnum = -1;

			if (SubCmdExist)
			{
				try
				{
					min = SubCmd.Substring(0, SubCmd.IndexOf(" ", 0));
					max = SubCmd.Substring(SubCmd.IndexOf(" ", 0) + 1);
				}                    
				catch
				{
					// A single word has no space, so it becomes min and max is left empty, which
					// triggers the missing-bound reply.
					min = SubCmd;
					max = "";
				}

				if (min == "" || max == "")
				{
					OutMsg.Add("You must supply both a minimum and maximum number.");
					return OutMsg;
				}

				try
				{
					System.Random rndobj = new System.Random((int)DateTime.Now.Ticks);
					// Next excludes its upper bound, hence the +1, so "3 10" yields 3 to 10. Parse
					// errors, or a min more than one above max, make this throw and give the error
					// reply. The seed is the clock's tick count cast to an int.
					rndnum = rndobj.Next(Int32.Parse(min),Int32.Parse(max) + 1);
				}
				catch (Exception)
				{
					OutMsg.Add("Max and min values must be positive integers.");
					return OutMsg;
				}

				OutMsg.Add("The random number is: " + rndnum.ToString());
			}
			else
			{
				OutMsg.Add("You must supply both a minimum and maximum number.");
			}


			return OutMsg;
		}
	}
}
