using System.Data;
using System.Windows.Forms;

namespace xbot
{
	public class ModifyAccount : Form
	{
		public ModifyAccount(IDbCommand DbCommand, string account) { }
	}
}
