/*
 * Lays out a small window of read-out labels, a check box and a Close button. The labels and the
 * check box are public, so outside code writes and reads them directly. Both the Close button and
 * the window's close box hide the form, so the check box keeps its state between showings.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace xbot
{
	/// <summary>
	/// Debug window. Form1 creates one at start, fills the public labels on its timer while debug
	/// mode is on, and reads chkDbResp before timing the user lookup on a join. Closing only hides
	/// the window, so the same instance can be shown again from the menu.
	/// </summary>
	public class DebugForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label label4;
		/// <summary>
		/// The labels start as "0" or empty and show only what outside code writes into them.
		/// </summary>
		public System.Windows.Forms.Label lblSendBuffer;
		public System.Windows.Forms.Label lblBufferEnabled;
		public System.Windows.Forms.Label lblState;
		public System.Windows.Forms.Label lblUnbanTimerEnabled;
		public System.Windows.Forms.CheckBox chkDbResp;
		private System.Windows.Forms.Button btnClose;

		private System.ComponentModel.Container components = null;

		public DebugForm()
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
			this.lblSendBuffer = new System.Windows.Forms.Label();
			this.lblBufferEnabled = new System.Windows.Forms.Label();
			this.lblState = new System.Windows.Forms.Label();
			this.lblUnbanTimerEnabled = new System.Windows.Forms.Label();
			this.chkDbResp = new System.Windows.Forms.CheckBox();
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(160, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Messages in send buffer:";
			// 
			// lblSendBuffer
			// 
			this.lblSendBuffer.Location = new System.Drawing.Point(176, 8);
			this.lblSendBuffer.Name = "lblSendBuffer";
			this.lblSendBuffer.Size = new System.Drawing.Size(96, 16);
			this.lblSendBuffer.TabIndex = 1;
			this.lblSendBuffer.Text = "0";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 32);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(160, 16);
			this.label2.TabIndex = 2;
			this.label2.Text = "Send timer enabled:";
			// 
			// lblBufferEnabled
			// 
			this.lblBufferEnabled.Location = new System.Drawing.Point(176, 32);
			this.lblBufferEnabled.Name = "lblBufferEnabled";
			this.lblBufferEnabled.Size = new System.Drawing.Size(96, 16);
			this.lblBufferEnabled.TabIndex = 3;
			this.lblBufferEnabled.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(8, 56);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(160, 16);
			this.label3.TabIndex = 4;
			this.label3.Text = "Database connection state:";
			// 
			// lblState
			// 
			this.lblState.Location = new System.Drawing.Point(176, 56);
			this.lblState.Name = "lblState";
			this.lblState.Size = new System.Drawing.Size(96, 16);
			this.lblState.TabIndex = 5;
			this.lblState.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(8, 80);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(160, 16);
			this.label4.TabIndex = 6;
			this.label4.Text = "Unban scan timer enabled:";
			// 
			// lblUnbanTimerEnabled
			// 
			this.lblUnbanTimerEnabled.Location = new System.Drawing.Point(176, 80);
			this.lblUnbanTimerEnabled.Name = "lblUnbanTimerEnabled";
			this.lblUnbanTimerEnabled.Size = new System.Drawing.Size(96, 16);
			this.lblUnbanTimerEnabled.TabIndex = 7;
			this.lblUnbanTimerEnabled.Text = "";
			// 
			// chkDbResp
			// 
			this.chkDbResp.Location = new System.Drawing.Point(8, 104);
			this.chkDbResp.Name = "chkDbResp";
			this.chkDbResp.Size = new System.Drawing.Size(264, 20);
			this.chkDbResp.TabIndex = 8;
			this.chkDbResp.Text = "Time the database lookup on each join";
			// 
			// btnClose
			// 
			this.btnClose.Location = new System.Drawing.Point(200, 136);
			this.btnClose.Name = "btnClose";
			this.btnClose.Size = new System.Drawing.Size(72, 24);
			this.btnClose.TabIndex = 9;
			this.btnClose.Text = "Close";
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			// 
			// DebugForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(280, 168);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.chkDbResp);
			this.Controls.Add(this.lblUnbanTimerEnabled);
			this.Controls.Add(this.label4);
			this.Controls.Add(this.lblState);
			this.Controls.Add(this.label3);
			this.Controls.Add(this.lblBufferEnabled);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.lblSendBuffer);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "DebugForm";
			this.ShowInTaskbar = false;
			this.Text = "Xbot Debug";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.DebugForm_Closing);
			this.ResumeLayout(false);
		}
		#endregion

		private void btnClose_Click(object sender, System.EventArgs e)
		{
			Hide();
		}

		/// <summary>
		/// Form1 keeps this one instance for the whole run, so closing hides it instead of
		/// disposing it.
		/// </summary>
		private void DebugForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Without cancelling, a closed form would be disposed, and showing the kept instance
			// again would fail.
			e.Cancel = true;
			Hide();
		}
	}
}
