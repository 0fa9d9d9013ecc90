using System;
using System.Data;
using System.Windows.Forms;

namespace xbot
{
	/// <summary>
	/// Shows one account and saves its rank, status and reason through XbotData.ModifyUser. The
	/// rank list comes from XbotData.GetAllPrivDesc, lowest rank first. Status is free text, since
	/// a struck account holds its strike number there. The controls are AddAccount's.
	/// </summary>
	public class ModifyAccount : AddAccount
	{
		public ModifyAccount(IDbCommand DbCommand, string account) : base(DbCommand)
		{
			this.Text = "Modify user";
			txtAccount.Text = account;
			txtAccount.ReadOnly = true;
			txtAccount.TabStop = false;
			try
			{
				Account acct = new Account(m_cmd, account);
				cboRank.SelectedItem = acct.PrivName;
				cboStatus.Text = acct.Status;
				txtReason.Text = acct.StatusReason;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		protected override void Save()
		{
			XbotData.ModifyUser(m_cmd, txtAccount.Text, cboRank.Text, cboStatus.Text, txtReason.Text);
		}
	}
}
