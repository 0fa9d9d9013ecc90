using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace xbot
{
	/// <summary>
	/// Adds an account through XbotData.AddUser with the rank picked by its description; the rank
	/// list comes from XbotData.GetAllPrivDesc and starts on the lowest rank. An account already in
	/// the database is left as it is.
	/// </summary>
	public class AddAccount : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// Protected so that ModifyAccount can fill and reuse the controls.
		/// </summary>
		protected System.Windows.Forms.TextBox txtAccount;
		protected System.Windows.Forms.ComboBox cboRank;
		protected System.Windows.Forms.ComboBox cboStatus;
		protected System.Windows.Forms.TextBox txtReason;
		protected System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public AddAccount(IDbCommand DbCommand)
		{
			InitializeComponent();

			m_cmd = DbCommand;
			try
			{
				// On a failure the message is shown and the dialog still opens, with an empty rank
				// list.
				foreach (string desc in XbotData.GetAllPrivDesc(m_cmd))
					cboRank.Items.Add(desc);
				// With no ranks, nothing is selected and cboRank.Text stays empty.
				if (cboRank.Items.Count > 0)
					cboRank.SelectedIndex = 0;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		// Clean up any resources being used.
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support -- do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.txtAccount = new System.Windows.Forms.TextBox();
			this.cboRank = new System.Windows.Forms.ComboBox();
			this.cboStatus = new System.Windows.Forms.ComboBox();
			this.txtReason = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(56, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Account";
			// 
			// txtAccount
			// 
			this.txtAccount.Location = new System.Drawing.Point(72, 8);
			this.txtAccount.MaxLength = 50;
			this.txtAccount.Name = "txtAccount";
			this.txtAccount.Size = new System.Drawing.Size(216, 20);
			this.txtAccount.TabIndex = 1;
			this.txtAccount.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(56, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Rank";
			// 
			// cboRank
			// 
			this.cboRank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboRank.Location = new System.Drawing.Point(72, 36);
			this.cboRank.Name = "cboRank";
			this.cboRank.Size = new System.Drawing.Size(216, 21);
			this.cboRank.TabIndex = 3;
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(56, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Status";
			// 
			// cboStatus
			// 
			this.cboStatus.Items.AddRange(new object[] {
														   "Normal",
														   "Banned"});
			this.cboStatus.Location = new System.Drawing.Point(72, 64);
			this.cboStatus.MaxLength = 20;
			this.cboStatus.Name = "cboStatus";
			this.cboStatus.Size = new System.Drawing.Size(216, 21);
			this.cboStatus.TabIndex = 5;
			this.cboStatus.Text = "Normal";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 96);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(56, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Reason";
			// 
			// txtReason
			// 
			this.txtReason.Location = new System.Drawing.Point(72, 92);
			this.txtReason.MaxLength = 50;
			this.txtReason.Name = "txtReason";
			this.txtReason.Size = new System.Drawing.Size(216, 20);
			this.txtReason.TabIndex = 7;
			this.txtReason.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(136, 124);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 8;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(216, 124);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 9;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// AddAccount
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(296, 156);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtReason);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cboStatus);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.cboRank);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtAccount);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddAccount";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Add user";
			this.ResumeLayout(false);
		}
		#endregion

		#region Private Fields
		private System.ComponentModel.Container components = null;
		protected IDbCommand m_cmd;
		#endregion

		/// <summary>
		/// Saves and closes. Without an account name nothing is saved; on a failure the message is
		/// shown and the dialog stays open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// A name made only of spaces counts as empty.
			if (txtAccount.Text.Trim() == "")
			{
				MessageBox.Show("No account name was entered.");
				return;
			}
			try
			{
				Save();
				// btnOK has no designer DialogResult, so OK is set only after Save succeeds.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Writes the values; ModifyAccount changes the existing account instead.
		/// </summary>
		protected virtual void Save()
		{
			// The rank goes in as its description, not its level. The status combo is editable, so
			// any text up to 20 characters can be saved.
			XbotData.AddUser(m_cmd, txtAccount.Text.Trim(), cboRank.Text, cboStatus.Text, txtReason.Text);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
