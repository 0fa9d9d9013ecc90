/*
 * Shows whisper traffic in a read-only black-and-green log box and takes typed replies. Pressing
 * Send, or Enter since btnSend is the AcceptButton, moves the text box contents into the public
 * WhisperMessage field and clears the box. The form does nothing more with that string, so other
 * code must read it. The Close button and the View menu's Close item only hide the window, which
 * keeps its contents for reuse, while a real close is allowed to go through.
 */
namespace xbot
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Runtime.InteropServices;

	public class WhisperForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtMessage;
		public System.Windows.Forms.RichTextBox xWhisperWindow;

		/// <summary>
		/// Holds the last sent text; it starts empty and is overwritten, not appended to, on each
		/// Send.
		/// </summary>
		public string WhisperMessage;
		private System.Windows.Forms.Button btnSend;
		[DllImport("User32.dll")]	
		    public static extern int GetSystemMenu(int hWnd, int bRevert);

		[DllImport("User32.dll")]
		    public static extern int RemoveMenu(int hMenu, int nPosition, int wFlags);

		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuClearWindow;
		private System.Windows.Forms.MenuItem mnuClose;

	
		private System.ComponentModel.Container components = null;

		public WhisperForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			WhisperMessage = "";
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(WhisperForm));
			this.btnSend = new System.Windows.Forms.Button();
			this.txtMessage = new System.Windows.Forms.TextBox();
			this.xWhisperWindow = new System.Windows.Forms.RichTextBox();
			this.button1 = new System.Windows.Forms.Button();
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuClearWindow = new System.Windows.Forms.MenuItem();
			this.mnuClose = new System.Windows.Forms.MenuItem();
			this.SuspendLayout();
			this.btnSend.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.btnSend.Location = new System.Drawing.Point(552, 129);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(56, 24);
			this.btnSend.TabIndex = 6;
			this.btnSend.Text = "Send";
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			this.txtMessage.AcceptsReturn = true;
			this.txtMessage.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.txtMessage.Location = new System.Drawing.Point(8, 131);
			this.txtMessage.Name = "txtMessage";
			this.txtMessage.Size = new System.Drawing.Size(536, 20);
			this.txtMessage.TabIndex = 5;
			this.txtMessage.Text = "";
			this.xWhisperWindow.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right;
			this.xWhisperWindow.BackColor = System.Drawing.Color.Black;
			this.xWhisperWindow.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.xWhisperWindow.ForeColor = System.Drawing.Color.Lime;
			this.xWhisperWindow.HideSelection = false;
			this.xWhisperWindow.ImeMode = System.Windows.Forms.ImeMode.NoControl;
			this.xWhisperWindow.Location = new System.Drawing.Point(8, 8);
			this.xWhisperWindow.Name = "xWhisperWindow";
			this.xWhisperWindow.ReadOnly = true;
			this.xWhisperWindow.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.Vertical;
			this.xWhisperWindow.Size = new System.Drawing.Size(688, 115);
			this.xWhisperWindow.TabIndex = 7;
			this.xWhisperWindow.Text = "";
			this.button1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.button1.Location = new System.Drawing.Point(640, 129);
			this.button1.Name = "button1";
			this.button1.Size = new System.Drawing.Size(56, 24);
			this.button1.TabIndex = 8;
			this.button1.Text = "Close";
			this.button1.Click += new System.EventHandler(this.button1_Click);
			this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						this.menuItem1});
			this.menuItem1.Index = 0;
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.mnuClearWindow,
																					  this.mnuClose});
			this.menuItem1.Text = "View";
			this.mnuClearWindow.Index = 0;
			this.mnuClearWindow.Text = "Clear Window";
			this.mnuClearWindow.Click += new System.EventHandler(this.mnuClearWindow_Click);
			this.mnuClose.Index = 1;
			this.mnuClose.Shortcut = System.Windows.Forms.Shortcut.CtrlW;
			this.mnuClose.Text = "Close";
			this.mnuClose.Click += new System.EventHandler(this.mnuClose_Click);
			this.AcceptButton = this.btnSend;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(704, 169);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.button1,
																		  this.xWhisperWindow,
																		  this.btnSend,
																		  this.txtMessage});
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.mainMenu1;
			this.Name = "WhisperForm";
			this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
			this.Text = "Xbot Whisper Window";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.WhisperForm_Closing);
			this.Load += new System.EventHandler(this.WhisperForm_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void button1_Click(object sender, System.EventArgs e)
		{
			Hide();	
		}

		private void btnSend_Click(object sender, System.EventArgs e)
		{
			WhisperMessage = txtMessage.Text;
			txtMessage.Text = "";
			txtMessage.Focus();
		}

		private void mnuClearWindow_Click(object sender, System.EventArgs e)
		{
			xWhisperWindow.Clear();
		}

		private void mnuClose_Click(object sender, System.EventArgs e)
		{
			Hide();
		}

		private void mnuMinimize_Click(object sender, System.EventArgs e)
		{
		
		}

		private void WhisperForm_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			e.Cancel = false;
		}

		private void WhisperForm_Load(object sender, System.EventArgs e)
		{
			// Once the window handle exists at load, strips two entries from this window's system
			// menu through user32.
			int systemMenu  =  GetSystemMenu(Handle.ToInt32(), 0);	
			RemoveMenu(systemMenu, 6, 1024);
			RemoveMenu(systemMenu, 5, 1024);
		}	
	}
}
