using System;
using System.Collections;
using System.Data;

namespace xbot
{
	public class Account
	{
		public Account(IDbCommand DbCommand) { }
		public Account(IDbCommand DbCommand, string AccountName) { throw new NotImplementedException(); }
		public bool ExistsInDb { get { return false; } }
		public string AccountName { get { return ""; } set { } }
		public int Priv { get { return -1; } set { } }
		public string PrivName { get { return ""; } }
		public string Status { get { return ""; } set { } }
		public string StatusDate { get { return ""; } set { } }
		public string StatusReason { get { return ""; } set { } }
		public bool StrikeState { get { return false; } set { } }
		public string LastSeenDate { get { return ""; } }
		public void Add() { throw new NotImplementedException(); }
		public void Update() { throw new NotImplementedException(); }
		public static ArrayList GetLinkedAccountNames(IDbCommand DbCommand, string AccountName) { throw new NotImplementedException(); }
	}
}
