using System;
using System.Collections;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using xbot;
using Xunit;

namespace Xbot.Tests
{
	/// <summary>
	/// The program's own Form1, shown as Main creates it, in a throwaway working directory with a
	/// local database (TestDb) and an xbotconfig.xml that points the bot, account "xbot" with home
	/// channel "Home", at a chat server stand-in started on a free port. Private handlers and
	/// fields are reached through reflection where a user would click or type.
	/// </summary>
	public class BotHarness : IDisposable
	{
		public const string Bot = "xbot";
		public const string Home = "Home";

		private TestDb m_db;
		private Form1 m_form;
		private int m_nPort;
		private Process m_server;
		private ArrayList m_users = new ArrayList();

		public TestDb Db
		{
			get{return m_db;}
		}

		public XbotConfig Settings
		{
			get{return (XbotConfig)Get("xbotSettings");}
		}

		public string Display
		{
			get{return ((RichTextBox)Get("xdisplay")).Text;}
		}

		public string Log
		{
			get
			{
				using (FileStream fs = new FileStream("c:\\xbotchat.log", FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					return new StreamReader(fs).ReadToEnd();
			}
		}

		/// <summary>
		/// Settings are name/value pairs written to xbotconfig.xml before Form1 starts; prepare,
		/// if given, fills the database first.
		/// </summary>
		public BotHarness(Action<TestDb> prepare, params string[] settings)
		{
			m_db = new TestDb();
			if (prepare != null)
				prepare(m_db);
			m_nPort = FreePort();
			StartServer();

			ArrayList pairs = new ArrayList(new string[] {"AccountName", Bot, "HomeChannel", Home, "ConnectionIP", "127.0.0.1", "ConnectionPort", m_nPort.ToString()});
			pairs.AddRange(settings);
			StringBuilder xml = new StringBuilder("<XBOTConfig>");
			for (int i = 0; i < pairs.Count; i += 2)
				xml.Append("<Settings><SettingName>" + pairs[i] + "</SettingName><SettingValue>" + pairs[i + 1] + "</SettingValue></Settings>");
			File.WriteAllText("xbotconfig.xml", xml.Append("</XBOTConfig>").ToString());

			m_form = new Form1();
			m_form.Show();
			Pump(() => m_form.Visible, 5000);
		}

		public BotHarness(params string[] settings) : this(null, settings)
		{
		}

		/// <summary>
		/// Connects through the Connection menu and waits until the bot is in its home channel.
		/// </summary>
		public void Connect()
		{
			Click("mnuConnect_Click");
			WaitJoined();
		}

		public void WaitJoined()
		{
			Assert.True(Pump(() => Label("lblChannel") == Home && InList(Bot), 15000), Display);
		}

		public string Label(string name)
		{
			return ((Control)Get(name)).Text;
		}

		/// <summary>
		/// Names in the channel list, top first.
		/// </summary>
		public string[] List
		{
			get
			{
				ListView lv = (ListView)Get("lvInChannel");
				string[] names = new string[lv.Items.Count];
				for (int i = 0; i < names.Length; i++)
					names[i] = lv.Items[i].Text;
				return names;
			}
		}

		public bool InList(string name)
		{
			return Array.IndexOf(List, name) > -1;
		}

		/// <summary>
		/// Selects only these accounts in the channel list.
		/// </summary>
		public void Select(params string[] names)
		{
			foreach (ListViewItem item in ((ListView)Get("lvInChannel")).Items)
				item.Selected = Array.IndexOf(names, item.Text) > -1;
		}

		/// <summary>
		/// Types text in the main window's message box and presses Send.
		/// </summary>
		public void Type(string text)
		{
			((TextBox)Get("txtMessage")).Text = text;
			Click("button1_Click");
		}

		/// <summary>
		/// Runs an entry of the Action drop-down on the selected accounts, with text in the
		/// message box.
		/// </summary>
		public void Action(string action, string text, params string[] accounts)
		{
			Select(accounts);
			((ComboBox)Get("drpAction")).SelectedItem = action;
			((TextBox)Get("txtMessage")).Text = text;
			Click("btnAction_Click");
		}

		/// <summary>
		/// Clicks an entry of the channel list's context menu for the selected accounts.
		/// </summary>
		public void Context(string handler, string text, params string[] accounts)
		{
			Select(accounts);
			((TextBox)Get("txtMessage")).Text = text;
			Click(handler);
		}

		/// <summary>
		/// Runs the action and answers Yes to the confirmation it asks for.
		/// </summary>
		public void AnswerYes(System.Action action)
		{
			System.Windows.Forms.Timer t = new System.Windows.Forms.Timer();
			t.Interval = 200;
			t.Tick += delegate
			{
				foreach (Form f in new ArrayList(Application.OpenForms))
					if (f.Modal)
						f.DialogResult = DialogResult.Yes;
			};
			t.Start();
			try
			{
				action();
			}
			finally
			{
				t.Dispose();
			}
		}

		/// <summary>
		/// Logs another account on with the logon bytes the bot uses and joins it to a channel,
		/// by default the bot's home channel.
		/// </summary>
		public ChatUser User(string name, string channel = Home)
		{
			ChatUser user = new ChatUser(m_nPort, name, channel);
			m_users.Add(user);
			WaitFor(user, "1007 CHANNEL");
			return user;
		}

		public void WaitFor(ChatUser user, string text, int ms = 10000)
		{
			Assert.True(Pump(() => user.Text.Contains(text), ms), user.Name + " did not get: " + text + "\n" + user.Text + "\n--- display:\n" + Display);
		}

		public void WaitDisplay(string text, int ms = 10000)
		{
			Assert.True(Pump(() => Display.Contains(text), ms), "display lacks: " + text + "\n" + Display);
		}

		/// <summary>
		/// Stops the chat server, as when it goes away; StartServer brings it back on the same port.
		/// </summary>
		public void StopServer()
		{
			m_server.Kill();
			m_server.WaitForExit();
		}

		public void StartServer()
		{
			string root = Path.GetDirectoryName(new Uri(typeof(BotHarness).Assembly.CodeBase).LocalPath);
			while (!File.Exists(Path.Combine(root, "xbot.slnx")))
				root = Path.GetDirectoryName(root);
			ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Path.Combine(root, "stubs/chatserver/bin/Debug/net48/chatserver.exe") + "\" " + m_nPort);
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			m_server = Process.Start(psi);
			m_server.StandardOutput.ReadLine();
		}

		/// <summary>
		/// Pumps the window's messages until the condition holds or the time is up.
		/// </summary>
		public static bool Pump(Func<bool> until, int ms)
		{
			Stopwatch sw = Stopwatch.StartNew();
			while (!until() && sw.ElapsedMilliseconds < ms)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			return until();
		}

		public void Wait(int ms)
		{
			Pump(() => false, ms);
		}

		public object Get(string field)
		{
			return Field(m_form, field);
		}

		public void Click(string handler)
		{
			Invoke(m_form, handler, null, EventArgs.Empty);
		}

		public static object Field(object obj, string field)
		{
			return obj.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(obj);
		}

		public static object Invoke(object obj, string method, params object[] args)
		{
			foreach (MethodInfo mi in obj.GetType().GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
				if (mi.Name == method && mi.GetParameters().Length == args.Length)
					return mi.Invoke(obj, args);
			throw new MissingMethodException(obj.GetType().Name, method);
		}

		private static int FreePort()
		{
			TcpListener l = new TcpListener(IPAddress.Loopback, 0);
			l.Start();
			int port = ((IPEndPoint)l.LocalEndpoint).Port;
			l.Stop();
			return port;
		}

		public void Dispose()
		{
			foreach (ChatUser user in m_users)
				user.Dispose();
			try
			{
				IDbCommand cmd = (IDbCommand)Get("m_cmd");
				if (cmd != null)
					cmd.Connection.Close();
			}
			catch
			{
			}
			((Form)Get("whisperform")).Dispose();
			((Form)Get("debugform")).Dispose();
			m_form.Dispose();
			Application.DoEvents();
			try
			{
				m_server.Kill();
			}
			catch
			{
			}
			m_db.Dispose();
		}
	}

	/// <summary>
	/// A second account on the chat server: a plain TCP client; what it receives is collected.
	/// </summary>
	public class ChatUser : IDisposable
	{
		private string m_strName;
		private TcpClient m_client;
		private StringBuilder m_received = new StringBuilder();

		public string Name
		{
			get{return m_strName;}
		}

		public string Text
		{
			get{lock (m_received) return m_received.ToString();}
		}

		public ChatUser(int port, string name, string channel)
		{
			m_strName = name;
			m_client = new TcpClient("127.0.0.1", port);
			Thread reader = new Thread(Read);
			reader.IsBackground = true;
			reader.Start();
			Send("\x03\x04" + name + "\r\npw");
			Send("/join " + channel);
		}

		public void Send(string line)
		{
			byte[] bytes = Encoding.ASCII.GetBytes(line + "\r\n");
			m_client.GetStream().Write(bytes, 0, bytes.Length);
		}

		private void Read()
		{
			try
			{
				StreamReader reader = new StreamReader(m_client.GetStream(), Encoding.ASCII);
				string line;
				while ((line = reader.ReadLine()) != null)
					lock (m_received) m_received.Append(line + "\n");
			}
			catch
			{
			}
		}

		public void Dispose()
		{
			m_client.Close();
		}
	}
}
