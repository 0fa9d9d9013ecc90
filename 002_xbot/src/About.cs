using System.Windows.Forms;

namespace xbot
{
	public class About : Form
	{
		public About(string version) { }
	}
}
