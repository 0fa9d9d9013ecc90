using System;
using System.Data;
using System.Windows.Forms;

namespace xbot
{
	/// <summary>
	/// Changes a proxy mod's prefix and kick, strike and ban words through
	/// XbotData.ModifyProxyMod; the current values come from XbotData.GetProxyMods. The account
	/// name itself cannot be changed. The controls are AddProxyMod's.
	/// </summary>
	public class ModifyProxyMod : AddProxyMod
	{
		public ModifyProxyMod(IDbCommand DbCommand, string account)
		{
			this.Text = "Modify proxy mod";
			txtAccount.Text = account;
			txtAccount.ReadOnly = true;
			txtAccount.TabStop = false;
			try
			{
				// Each entry holds the columns of tblProxyMods in order: accountname, prefix,
				// kick, strike, ban.
				foreach (string[] proxymod in XbotData.GetProxyMods())
				{
					if (proxymod[0] == account)
					{
						txtPrefix.Text = proxymod[1];
						txtKick.Text = proxymod[2];
						txtStrike.Text = proxymod[3];
						txtBan.Text = proxymod[4];
					}
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		protected override void Save()
		{
			XbotData.ModifyProxyMod(txtAccount.Text, txtPrefix.Text, txtKick.Text, txtStrike.Text, txtBan.Text);
		}
	}
}
