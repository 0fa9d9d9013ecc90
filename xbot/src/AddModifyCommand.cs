using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace xbot
{
	/// <summary>
	/// Adds a bot command (XbotData.AddCommand) or changes one (XbotData.ModifyCommand). In modify
	/// mode the current values are loaded through XbotCommand and the name is fixed, since
	/// commands are matched by name. A command added here can later be deleted; a modified one
	/// keeps its stored Configurable flag.
	/// </summary>
	public class AddModifyCommand : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtName;
		private System.Windows.Forms.TextBox txtLevel;
		private System.Windows.Forms.CheckBox chkEnabled;
		private System.Windows.Forms.ComboBox cboTrigger;
		private System.Windows.Forms.ComboBox cboOutput;
		private System.Windows.Forms.TextBox txtHelp;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;

		public AddModifyCommand(IDbCommand DbCommand, string name, bool add)
		{
			InitializeComponent();

			m_strName = name;
			m_boolAdd = add;
			if (m_boolAdd)
			{
				this.Text = "Add command";
				// A new command is always Configurable.
				m_boolConfigurable = true;
			}
			else
			{
				this.Text = "Modify command";
				txtName.Text = name;
				// Commands are matched by name, so a changed name would miss the stored command.
				txtName.ReadOnly = true;
				try
				{
					XbotCommand cmd = new XbotCommand(DbCommand, name);
					txtLevel.Text = cmd.CommandLevel.ToString();
					chkEnabled.Checked = cmd.Enabled;
					cboTrigger.SelectedItem = cmd.TriggerType;
					cboOutput.SelectedItem = cmd.OutputType;
					txtHelp.Text = cmd.HelpText;
					m_boolConfigurable = cmd.Configurable;
				}
				catch (Exception ex)
				{
					// The dialog still opens, with the designer defaults in place of the stored
					// values.
					MessageBox.Show(ex.Message);
				}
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
			this.label5 = new System.Windows.Forms.Label();
			this.txtName = new System.Windows.Forms.TextBox();
			this.txtLevel = new System.Windows.Forms.TextBox();
			this.chkEnabled = new System.Windows.Forms.CheckBox();
			this.cboTrigger = new System.Windows.Forms.ComboBox();
			this.cboOutput = new System.Windows.Forms.ComboBox();
			this.txtHelp = new System.Windows.Forms.TextBox();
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
			this.label1.Text = "Command";
			// 
			// txtName
			// 
			this.txtName.Location = new System.Drawing.Point(112, 8);
			this.txtName.MaxLength = 15;
			this.txtName.Name = "txtName";
			this.txtName.Size = new System.Drawing.Size(128, 20);
			this.txtName.TabIndex = 1;
			this.txtName.Text = "";
			// 
			// chkEnabled
			// 
			this.chkEnabled.Checked = true;
			this.chkEnabled.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkEnabled.Location = new System.Drawing.Point(256, 8);
			this.chkEnabled.Name = "chkEnabled";
			this.chkEnabled.Size = new System.Drawing.Size(80, 20);
			this.chkEnabled.TabIndex = 2;
			this.chkEnabled.Text = "Enabled";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 40);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(96, 16);
			this.label2.TabIndex = 3;
			this.label2.Text = "Rank level";
			// 
			// txtLevel
			// 
			this.txtLevel.Location = new System.Drawing.Point(112, 36);
			this.txtLevel.Name = "txtLevel";
			this.txtLevel.Size = new System.Drawing.Size(64, 20);
			this.txtLevel.TabIndex = 4;
			this.txtLevel.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 68);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(96, 16);
			this.label3.TabIndex = 5;
			this.label3.Text = "Answers to";
			// 
			// cboTrigger
			// 
			this.cboTrigger.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboTrigger.Items.AddRange(new object[] {
															"WHISPER",
															"TALK",
															"BOTH"});
			this.cboTrigger.Location = new System.Drawing.Point(112, 64);
			this.cboTrigger.Name = "cboTrigger";
			this.cboTrigger.Size = new System.Drawing.Size(128, 21);
			this.cboTrigger.TabIndex = 6;
			this.cboTrigger.SelectedIndex = 0;
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 96);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(96, 16);
			this.label4.TabIndex = 7;
			this.label4.Text = "Replies by";
			// 
			// cboOutput
			// 
			this.cboOutput.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboOutput.Items.AddRange(new object[] {
														   "WHISPER",
														   "TRIGGER",
														   "TALK"});
			this.cboOutput.Location = new System.Drawing.Point(112, 92);
			this.cboOutput.Name = "cboOutput";
			this.cboOutput.Size = new System.Drawing.Size(128, 21);
			this.cboOutput.TabIndex = 8;
			this.cboOutput.SelectedIndex = 0;
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 124);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 16);
			this.label5.TabIndex = 9;
			this.label5.Text = "Help text";
			// 
			// txtHelp
			// 
			this.txtHelp.Location = new System.Drawing.Point(112, 120);
			this.txtHelp.MaxLength = 250;
			this.txtHelp.Multiline = true;
			this.txtHelp.Name = "txtHelp";
			this.txtHelp.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.txtHelp.Size = new System.Drawing.Size(224, 64);
			this.txtHelp.TabIndex = 10;
			this.txtHelp.Text = "";
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(184, 196);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(72, 24);
			this.btnOK.TabIndex = 11;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Location = new System.Drawing.Point(264, 196);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(72, 24);
			this.btnCancel.TabIndex = 12;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// AddModifyCommand
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(344, 228);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.txtHelp);
			this.Controls.Add(this.label5);
			this.Controls.Add(this.cboOutput);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.cboTrigger);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.txtLevel);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.chkEnabled);
			this.Controls.Add(this.txtName);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "AddModifyCommand";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Command";
			this.ResumeLayout(false);
		}
		#endregion

		#region Private Fields
		private System.ComponentModel.Container components = null;
		private string m_strName;
		private bool m_boolAdd;
		private bool m_boolConfigurable;
		#endregion

		/// <summary>
		/// Saves and closes. A missing name or a rank level that is not a whole number is
		/// reported and nothing is saved; on a failure the message is shown and the dialog stays
		/// open.
		/// </summary>
		private void btnOK_Click(object sender, System.EventArgs e)
		{
			int level;
			string name = txtName.Text.Trim();
			if (name == "")
			{
				MessageBox.Show("No command name was entered.");
				return;
			}
			try
			{
				// Empty text, a fraction such as "10.5" or a value outside the int range all throw
				// and are reported below.
				level = Convert.ToInt32(txtLevel.Text.Trim());
			}
			catch
			{
				MessageBox.Show("The rank level must be a whole number.");
				return;
			}
			try
			{
				// Modify uses the name loaded in the constructor, not the text box.
				if (m_boolAdd)
					XbotData.AddCommand(name, level, cboTrigger.Text, cboOutput.Text, txtHelp.Text, chkEnabled.Checked, m_boolConfigurable);
				else
					XbotData.ModifyCommand(m_strName, level, cboTrigger.Text, cboOutput.Text, txtHelp.Text, chkEnabled.Checked, m_boolConfigurable);
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
