/*
 * Shows a fixed dialog of five text boxes for a proxy mod: an account name of up to 50 characters,
 * a one-character prefix, and kick, strike and ban words of up to 50 characters each. OK checks
 * the account, then calls the virtual Save and sets the result only if Save returns.
 * ModifyProxyMod fills the same boxes and overrides Save, so this click logic serves both adding
 * and changing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace xbot
{
	/// <summary>
	/// Adds a proxy mod through XbotData.AddProxyMod: the account the bot whispers, and the prefix
	/// and the kick, strike and ban words that account's own bot answers to. A name already listed
	/// is left as it is.
	/// </summary>
	public class AddProxyMod : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		/// <summary>
		/// These are protected so that ModifyProxyMod can fill them from the stored entry and make
		/// the account box read-only.
		/// </summary>
		protected System.Windows.Forms.TextBox txtAccount;
		protected System.Windows.Forms.TextBox txtPrefix;
		protected System.Windows.Forms.TextBox txtKick;
		protected System.Windows.Forms.TextBox txtStrike;
		protected System.Windows.Forms.TextBox txtBan;
		protected System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public AddProxyMod()
		{
			InitializeComponent();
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
			this.label5 = new System.Windows.Forms.Label();
			this.txtAccount = new System.Windows.Forms.TextBox();
			this.txtPrefix = new System.Windows.Forms.TextBox();
			this.txtKick = new System.Windows.Forms.TextBox();
			this.txtStrike = new System.Windows.Forms.TextBox();
			this.txtBan = new System.Windows.Forms.TextBox();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 12);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(96, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Account";
			// 
			// txtAccount
			// 
			this.txtAccount.Location = new System.Drawing.Point(112, 8);
			this.txtAccount.MaxLength = 50;
			this.txtAccount.Name = "txtAccount";
			this.txtAccount.Size = new System.Drawing.Size(176, 20);
			this.txtAccount.TabIndex = 1;
			this.txtAccount.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Command prefix";
			// 
			// txtPrefix
			// 
			this.txtPrefix.Location = new System.Drawing.Point(112, 36);
			this.txtPrefix.MaxLength = 1;
			this.txtPrefix.Name = "txtPrefix";
			this.txtPrefix.Size = new System.Drawing.Size(24, 20);
			this.txtPrefix.TabIndex = 3;
			this.txtPrefix.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Kick command";
			// 
			// txtKick
			// 
			this.txtKick.Location = new System.Drawing.Point(112, 64);
			this.txtKick.MaxLength = 50;
			this.txtKick.Name = "txtKick";
			this.txtKick.Size = new System.Drawing.Size(176, 20);
			this.txtKick.TabIndex = 5;
			this.txtKick.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 96);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Strike command";
			// 
			// txtStrike
			// 
			this.txtStrike.Location = new System.Drawing.Point(112, 92);
			this.txtStrike.MaxLength = 50;
			this.txtStrike.Name = "txtStrike";
			this.txtStrike.Size = new System.Drawing.Size(176, 20);
			this.txtStrike.TabIndex = 7;
			this.txtStrike.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 124);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Ban command";
			// 
			// txtBan
			// 
			this.txtBan.Location = new System.Drawing.Point(112, 120);
			this.txtBan.MaxLength = 50;
			this.txtBan.Name = "txtBan";
			this.txtBan.Size = new System.Drawing.Size(176, 20);
			this.txtBan.TabIndex = 9;
			this.txtBan.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(136, 152);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 10;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(216, 152);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 11;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// AddProxyMod
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(296, 184);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtBan);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.txtStrike);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.txtKick);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtPrefix);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.txtAccount);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddProxyMod";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Add proxy mod";
			this.ResumeLayout(false);
		}
		#endregion

		#region Private Fields
		private System.ComponentModel.Container components = null;
		#endregion

		/// <summary>
		/// Saves and closes. Without an account name nothing is saved; on a failure the message is
		/// shown and the dialog stays open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// Trim makes an account of only spaces count as empty. The other four boxes are not
			// checked and may be saved blank.
			if (txtAccount.Text.Trim() == "")
			{
				MessageBox.Show("No account name was entered.");
				return;
			}
			try
			{
				Save();
				// This line is reached only when Save did not throw. A caller of ShowDialog gets
				// OK here and Cancel from the cancel button.
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		/// <summary>
		/// Writes the values; ModifyProxyMod changes the listed mod instead.
		/// </summary>
		protected virtual void Save()
		{
			// Only the account is trimmed. The prefix and the command words go through exactly as
			// typed, spaces included.
			XbotData.AddProxyMod(txtAccount.Text.Trim(), txtPrefix.Text, txtKick.Text, txtStrike.Text, txtBan.Text);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
