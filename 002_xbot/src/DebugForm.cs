using System.Windows.Forms;

namespace xbot
{
	public class DebugForm : Form
	{
		public Label lblSendBuffer = new Label();
		public Label lblBufferEnabled = new Label();
		public Label lblState = new Label();
		public Label lblUnbanTimerEnabled = new Label();
		public CheckBox chkDbResp = new CheckBox();
	}
}
