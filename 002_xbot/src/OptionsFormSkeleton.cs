namespace xbot
{
	// Placeholder until OptionsForm's designer code lands; removed then.
	public partial class OptionsForm
	{
		private void InitializeComponent() { }
	}
}
