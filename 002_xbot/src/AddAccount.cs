using System.Data;
using System.Windows.Forms;

namespace xbot
{
	public class AddAccount : Form
	{
		public AddAccount(IDbCommand DbCommand) { }
	}
}
