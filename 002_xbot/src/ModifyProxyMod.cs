using System.Data;
using System.Windows.Forms;

namespace xbot
{
	public class ModifyProxyMod : Form
	{
		public ModifyProxyMod(IDbCommand DbCommand, string account) { }
	}
}
