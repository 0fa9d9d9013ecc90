/*
 * Dialog that collects three filter strings, for account, privilege and status, and exposes them
 * through AcctFilter, PrivFilter and StatusFilter. The text boxes start at %, and clicking Ok
 * copies their text into the properties and closes the form. The form has no control box, leaving
 * Ok as its only close button. The properties stay null until Ok is clicked or a caller sets them,
 * and setting them does not change the text boxes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace xbot
{
	/// <summary>
	/// Summary description for frmUserFilter.
	/// </summary>
	public class UserFilter : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Label label19;
		private System.Windows.Forms.Label label18;
		private System.Windows.Forms.Label label17;
		private System.Windows.Forms.TextBox txtAcct;
		private System.Windows.Forms.TextBox txtPriv;
		private System.Windows.Forms.TextBox txtStatus;

		public UserFilter()
		{	
			InitializeComponent();
		
			//set default values
			txtAcct.Text = "%";
			txtPriv.Text = "%";
			txtStatus.Text = "%";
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(UserFilter));		
			this.label1 = new System.Windows.Forms.Label();
			this.button1 = new System.Windows.Forms.Button();
			this.label19 = new System.Windows.Forms.Label();
			this.label18 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.txtAcct = new System.Windows.Forms.TextBox();
			this.txtPriv = new System.Windows.Forms.TextBox();
			this.txtStatus = new System.Windows.Forms.TextBox();

			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(352, 32);
			this.label1.TabIndex = 0;
			this.label1.Text = "Use this form to specify user db filters. Use % as a wildcard. Example: %an% will search for all records containing \"an\".";
			// 
			// button1
			// 
			this.button1.Location = new System.Drawing.Point(272, 56);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(64, 48);
			this.button1.TabIndex = 1;
			this.button1.Text = "Ok";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			// 
			// label19
			// 
			this.label19.Location = new System.Drawing.Point(16, 72);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(48, 16);
			this.label19.TabIndex = 5;
			this.label19.Text = "Priv";
			this.label19.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label18
			// 
			this.label18.Location = new System.Drawing.Point(16, 96);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(48, 16);
			this.label18.TabIndex = 4;
			this.label18.Text = "Status";
			this.label18.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// label17
			// 
			this.label17.Location = new System.Drawing.Point(16, 48);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(48, 16);
			this.label17.TabIndex = 3;
			this.label17.Text = "Account";
			this.label17.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
			// 
			// txtAcct
			// 
			this.txtAcct.Location = new System.Drawing.Point(72, 46);
			this.txtAcct.Name = "txtAcct";
			this.txtAcct.Size = new System.Drawing.Size(152, 20);
			this.txtAcct.TabIndex = 6;
			this.txtAcct.Text = "";
			// 
			// txtPriv
			// 
			this.txtPriv.Location = new System.Drawing.Point(72, 70);
			this.txtPriv.Name = "txtPriv";
			this.txtPriv.Size = new System.Drawing.Size(152, 20);
			this.txtPriv.TabIndex = 7;
			this.txtPriv.Text = "";
			// 
			// txtStatus
			// 
			this.txtStatus.Location = new System.Drawing.Point(72, 94);
			this.txtStatus.Name = "txtStatus";
			this.txtStatus.Size = new System.Drawing.Size(152, 20);
			this.txtStatus.TabIndex = 8;
			this.txtStatus.Text = "";
			// 
			// UserFilter
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(368, 150);
			this.ControlBox = false;
			this.Controls.Add(this.txtStatus);
			this.Controls.Add(this.txtPriv);
			this.Controls.Add(this.txtAcct);
		
			this.Controls.Add(this.label19);
			this.Controls.Add(this.label18);
			this.Controls.Add(this.label17);
			this.Controls.Add(this.button1);
			this.Controls.Add(this.label1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "UserFilter";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "User list filters";
			this.ResumeLayout(false);
		}
		#endregion

		#region Private Fields
		private System.ComponentModel.Container components = null;
		private string m_strAcctFilter;
		private string m_strPrivFilter;
		private string m_strStatusFilter;
		#endregion
		#region Public Properties
		public string AcctFilter
		{
			set {m_strAcctFilter = value;}
			get {return m_strAcctFilter;}
		}
		public string PrivFilter
		{
			set {m_strPrivFilter = value;}
			get {return m_strPrivFilter;}
		}
		public string StatusFilter
		{
			set {m_strStatusFilter = value;}
			get {return m_strStatusFilter;}
		}
		#endregion

		/// <summary>
		/// The text boxes are read only here, so closing the form any other way leaves the
		/// properties as they were.
		/// </summary>
		private void button1_Click(object sender, System.EventArgs e)
		{
			m_strAcctFilter = txtAcct.Text;
			m_strPrivFilter = txtPriv.Text;
			m_strStatusFilter = txtStatus.Text;
			this.Close();
		}
	}
}
