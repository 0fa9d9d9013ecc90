using System.Windows.Forms;

namespace xbot
{
	public class AddProxyMod : Form
	{
		public AddProxyMod() { }
	}
}
