// Stand-in for the game's chat server, which is not on these machines. It speaks the plain text
// chat protocol the bot (xbot: Form1.Logon, Form1.SendToSocket, Parser.Parse) writes and reads:
// bytes 3 and 4, an account line and a password line, then slash commands and chat text; every
// answer is one "NNNN WORD ..." line ending CRLF. Accounts and passwords are not checked.
// Start: mono chatserver.exe [port]   (listens on 127.0.0.1, port 6112 when none is given)
using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace chatserver
{
	public class ChatClient
	{
		private string m_strName = "";
		private Socket m_socket;
		private ChatChannel m_channel;
		private ArrayList m_arrSquelched = new ArrayList();

		public ChatClient(Socket s)
		{
			m_socket = s;
		}

		public string Name
		{
			get {return(m_strName);}
			set {m_strName=value;}
		}

		public ChatChannel Channel
		{
			get {return(m_channel);}
			set {m_channel=value;}
		}

		/// <summary>
		/// Lower-case names of the accounts this client has squelched.
		/// </summary>
		public ArrayList Squelched
		{
			get {return(m_arrSquelched);}
		}

		public void Send(string strLine)
		{
			try
			{
				m_socket.Send(Encoding.ASCII.GetBytes(strLine + "\r\n"));
			}
			catch
			{
				// a dead connection is cleaned up by its own reading thread
			}
		}
	}

	public class ChatChannel
	{
		private string m_strName = "";
		private ArrayList m_arrMembers = new ArrayList();
		private ArrayList m_arrBans = new ArrayList();
		private ChatClient m_operator;
		private ChatClient m_heir;

		public ChatChannel(string strName)
		{
			m_strName = strName;
		}

		public string Name
		{
			get {return(m_strName);}
		}

		public ArrayList Members
		{
			get {return(m_arrMembers);}
		}

		/// <summary>
		/// Lower-case names of the banned accounts; they go with the channel when it empties.
		/// </summary>
		public ArrayList Bans
		{
			get {return(m_arrBans);}
		}

		public ChatClient Operator
		{
			get {return(m_operator);}
			set {m_operator=value;}
		}

		public ChatClient Heir
		{
			get {return(m_heir);}
			set {m_heir=value;}
		}
	}

	public class ChatServer
	{
		// Kicked and banned users are moved here; nobody gets operator status in it.
		private const string VOID_CHANNEL = "Void";

		private static object m_lock = new object();
		private static ArrayList m_arrClients = new ArrayList();
		private static ArrayList m_arrChannels = new ArrayList();

		static void Main(string[] args)
		{
			int nPort = 6112;
			if (args.Length > 0)
				nPort = Convert.ToInt32(args[0]);

			TcpListener listener = new TcpListener(IPAddress.Loopback, nPort);
			listener.Start();
			Console.WriteLine("chatserver listening on 127.0.0.1:" + nPort);

			while (true)
			{
				Thread t = new Thread(new ParameterizedThreadStart(Serve));
				t.IsBackground = true;
				t.Start(listener.AcceptSocket());
			}
		}

		private static void Serve(object o)
		{
			Socket s = (Socket)o;
			ChatClient c = new ChatClient(s);
			string strAccount = "";

			try
			{
				// ReadLine accepts CRLF and LF line ends.
				StreamReader reader = new StreamReader(new NetworkStream(s), Encoding.ASCII);
				string strLine;
				while ((strLine = reader.ReadLine()) != null)
				{
					strLine = strLine.TrimStart(new char[] {'\x03', '\x04'}).Trim();
					if (strLine == "")
						continue;

					lock (m_lock)
					{
						if (c.Name != "")
							Handle(c, strLine);
						else if (strAccount == "")
							strAccount = strLine;
						else
							Logon(c, strAccount);
					}
				}
			}
			catch
			{
				// the connection is gone
			}

			lock (m_lock)
			{
				LeaveChannel(c);
				m_arrClients.Remove(c);
			}
			try
			{
				s.Close();
			}
			catch
			{
			}
		}

		private static void Logon(ChatClient c, string strAccount)
		{
			// A second logon with a name in use gets "name#2", "name#3", ...
			string strName = strAccount;
			for (int n = 2; FindClient(strName) != null; n++)
				strName = strAccount + "#" + n;

			c.Name = strName;
			m_arrClients.Add(c);
			c.Send("2010 NAME " + c.Name);
		}

		private static void Handle(ChatClient c, string strLine)
		{
			if (strLine.Substring(0, 1) != "/")
			{
				if (c.Channel == null)
					Error(c, "You are not in a channel.");
				else
				{
					foreach (ChatClient m in c.Channel.Members)
						if (m != c && !m.Squelched.Contains(c.Name.ToLower()))
							m.Send("1005 TALK " + c.Name + " " + Flags(m, c) + " \"" + strLine + "\"");
				}
				return;
			}

			string strCmd;
			string strRest;
			SplitFirst(strLine, out strCmd, out strRest);
			string strName;
			string strText;
			SplitFirst(strRest, out strName, out strText);
			ChatClient target = FindClient(strName);

			switch (strCmd.ToLower())
			{
				case "/join":
					if (strRest == "")
						Error(c, "What channel do you want to join?");
					else
						Join(c, strRest);
					break;

				case "/rejoin":
					if (c.Channel == null)
						Error(c, "You are not in a channel.");
					else
						Join(c, c.Channel.Name);
					break;

				case "/w":
					if (target == null)
						Error(c, "That user is not logged on.");
					else if (strText == "")
						Error(c, "What do you want to say?");
					else
					{
						if (!target.Squelched.Contains(c.Name.ToLower()))
							target.Send("1004 WHISPER " + c.Name + " " + Flags(target, c) + " \"" + strText + "\"");
						c.Send("1010 WHISPER " + target.Name + " " + Flags(c, target) + " \"" + strText + "\"");
					}
					break;

				case "/emote":
				case "/me":
					if (c.Channel == null)
						Error(c, "You are not in a channel.");
					else
					{
						foreach (ChatClient m in c.Channel.Members)
							if (!m.Squelched.Contains(c.Name.ToLower()))
								m.Send("1023 EMOTE " + c.Name + " " + Flags(m, c) + " \"" + strRest + "\"");
					}
					break;

				case "/whoami":
					Info(c, "You are " + c.Name + ", using a Chat client in the channel " + ChannelName(c) + ".");
					break;

				case "/whois":
					if (target == null)
						Error(c, "That user is not logged on.");
					else
						Info(c, target.Name + " is using a Chat client in the channel " + ChannelName(target) + ".");
					break;

				case "/profile":
					if (target == null)
						Error(c, "That user is not logged on.");
					else
						Info(c, target.Name + " has no profile.");
					break;

				case "/squelch":
				case "/unsquelch":
					if (target == null)
						Error(c, "That user is not logged on.");
					else
					{
						c.Squelched.Remove(target.Name.ToLower());
						if (strCmd.ToLower() == "/squelch")
							c.Squelched.Add(target.Name.ToLower());
						c.Send("1009 USER " + target.Name + " " + Flags(c, target));
						if (strCmd.ToLower() == "/squelch")
							Info(c, target.Name + " has been squelched.");
						else
							Info(c, target.Name + " has been unsquelched.");
					}
					break;

				case "/kick":
				case "/ban":
				case "/unban":
				case "/designate":
				case "/resign":
					if (c.Channel == null || c.Channel.Operator != c)
						Error(c, "You are not a channel operator.");
					else
						OperatorCommand(c, strCmd.ToLower(), strName, strText);
					break;

				default:
					Error(c, "That is not a valid command.");
					break;
			}
		}

		private static void OperatorCommand(ChatClient c, string strCmd, string strName, string strReason)
		{
			ChatChannel ch = c.Channel;
			ChatClient target = null;
			foreach (ChatClient m in ch.Members)
				if (m.Name.ToLower() == strName.ToLower())
					target = m;

			if (strReason != "")
				strReason = " (" + strReason + ")";

			if (strCmd == "/resign")
			{
				ch.Operator = null;
				foreach (ChatClient m in ch.Members)
					m.Send("1009 USER " + c.Name + " " + Flags(m, c));
				PassOperator(ch, c);
			}
			else if (target == c)
				Error(c, "You cannot do that to yourself.");
			else if (strCmd == "/unban")
			{
				if (!ch.Bans.Contains(strName.ToLower()))
					Error(c, "That user is not banned.");
				else
				{
					ch.Bans.Remove(strName.ToLower());
					InfoAll(ch, strName + " was unbanned by " + c.Name + ".");
				}
			}
			else if (strCmd == "/ban" && strName != "")
			{
				// Accounts that are not in the channel, or not logged on, can be banned too.
				if (!ch.Bans.Contains(strName.ToLower()))
					ch.Bans.Add(strName.ToLower());
				if (target != null)
					strName = target.Name;
				InfoAll(ch, strName + " was banned by " + c.Name + strReason + ".");
				if (target != null)
					MoveTo(target, VOID_CHANNEL);
			}
			else if (target == null)
				Error(c, "That user is not in this channel.");
			else if (strCmd == "/kick")
			{
				InfoAll(ch, target.Name + " was kicked out of the channel by " + c.Name + strReason + ".");
				MoveTo(target, VOID_CHANNEL);
			}
			else
			{
				ch.Heir = target;
				Info(c, target.Name + " is your new designated heir.");
			}
		}

		private static void Join(ChatClient c, string strChannel)
		{
			ChatChannel ch = FindChannel(strChannel);
			if (ch != null && ch == c.Channel && ch.Members.Count > 1)
			{
				// Rejoining a channel with others in it keeps the place and operator status;
				// alone, the rejoiner makes the channel anew below (operator, no bans).
				foreach (ChatClient m in ch.Members)
					if (m != c)
						m.Send("1003 LEAVE " + c.Name + " " + Flags(m, c));
				Enter(c);
			}
			else if (ch != null && ch.Bans.Contains(c.Name.ToLower()))
				Error(c, "You are banned from that channel.");
			else
				MoveTo(c, strChannel);
		}

		private static void MoveTo(ChatClient c, string strChannel)
		{
			LeaveChannel(c);

			ChatChannel ch = FindChannel(strChannel);
			if (ch == null)
			{
				ch = new ChatChannel(strChannel);
				m_arrChannels.Add(ch);
				if (strChannel.ToLower() != VOID_CHANNEL.ToLower())
					ch.Operator = c;
			}
			ch.Members.Add(c);
			c.Channel = ch;
			Enter(c);
		}

		private static void Enter(ChatClient c)
		{
			c.Send("1007 CHANNEL \"" + c.Channel.Name + "\"");
			foreach (ChatClient m in c.Channel.Members)
			{
				c.Send("1001 USER " + m.Name + " " + Flags(c, m) + " [CHAT]");
				if (m != c)
					m.Send("1002 JOIN " + c.Name + " " + Flags(m, c) + " [CHAT]");
			}
		}

		private static void LeaveChannel(ChatClient c)
		{
			ChatChannel ch = c.Channel;
			if (ch == null)
				return;

			foreach (ChatClient m in ch.Members)
				if (m != c)
					m.Send("1003 LEAVE " + c.Name + " " + Flags(m, c));
			ch.Members.Remove(c);
			c.Channel = null;

			if (ch.Members.Count == 0)
				m_arrChannels.Remove(ch);
			else if (ch.Operator == c)
			{
				ch.Operator = null;
				PassOperator(ch, c);
			}
		}

		/// <summary>
		/// Gives operator status to the designated heir if still in the channel, else to the
		/// longest present member other than former.
		/// </summary>
		private static void PassOperator(ChatChannel ch, ChatClient former)
		{
			ChatClient next = ch.Heir;
			if (next == null || next == former || !ch.Members.Contains(next))
			{
				next = null;
				foreach (ChatClient m in ch.Members)
					if (next == null && m != former)
						next = m;
			}
			ch.Heir = null;
			if (next == null)
				return;

			ch.Operator = next;
			foreach (ChatClient m in ch.Members)
				m.Send("1009 USER " + next.Name + " " + Flags(m, next));
		}

		/// <summary>
		/// Flags of who as viewer sees them: 0002 operator, 0000 other; 34 / 32 when viewer has
		/// squelched who.
		/// </summary>
		private static string Flags(ChatClient viewer, ChatClient who)
		{
			bool bOperator = (who.Channel != null && who.Channel.Operator == who);
			if (viewer.Squelched.Contains(who.Name.ToLower()))
				return bOperator ? "34" : "32";
			return bOperator ? "0002" : "0000";
		}

		private static void Info(ChatClient c, string strText)
		{
			c.Send("1018 INFO \"" + strText + "\"");
		}

		private static void InfoAll(ChatChannel ch, string strText)
		{
			foreach (ChatClient m in ch.Members)
				Info(m, strText);
		}

		private static void Error(ChatClient c, string strText)
		{
			c.Send("1019 ERROR \"" + strText + "\"");
		}

		private static string ChannelName(ChatClient c)
		{
			if (c.Channel == null)
				return "(none)";
			return c.Channel.Name;
		}

		private static ChatClient FindClient(string strName)
		{
			foreach (ChatClient m in m_arrClients)
				if (m.Name.ToLower() == strName.ToLower())
					return m;
			return null;
		}

		private static ChatChannel FindChannel(string strName)
		{
			foreach (ChatChannel ch in m_arrChannels)
				if (ch.Name.ToLower() == strName.ToLower())
					return ch;
			return null;
		}

		private static void SplitFirst(string strText, out string strFirst, out string strRest)
		{
			int nSpace = strText.IndexOf(" ");
			if (nSpace == -1)
			{
				strFirst = strText;
				strRest = "";
			}
			else
			{
				strFirst = strText.Substring(0, nSpace);
				strRest = strText.Substring(nSpace + 1).Trim();
			}
		}
	}
}
