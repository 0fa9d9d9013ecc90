using System.Data;
using System.Windows.Forms;

namespace xbot
{
	public class AddModifyCommand : Form
	{
		public AddModifyCommand(IDbCommand DbCommand, string name, bool add) { }
	}
}
