// Stand-in for the JRO (Jet Replication Objects) COM library's database compaction.
using System;

namespace JRO
{
	public class JetEngineClass
	{
		public void CompactDatabase(string SourceConnection, string DestConnection) { throw new NotImplementedException(); }
	}
}
