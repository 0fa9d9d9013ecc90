using System;
using System.IO;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace xbot
{
	/// <summary>
	/// Publishes this machine's address for the web side, which sends commands back through
	/// c:\xbotwebcommand.txt (Form1.tmrWebCommand_Tick).
	/// </summary>
	public class DHCPCapture
	{
		public DHCPCapture()
		{
		}

		/// <summary>
		/// Writes the first IPv4 address of a network interface other than loopback to
		/// c:\xbotwebaddress.txt, replacing what was there.
		/// </summary>
		public static void UpdateXbotWebAddress()
		{
			try
			{
				foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
				{
					if (nic.NetworkInterfaceType == NetworkInterfaceType.Loopback)
						continue;
					foreach (UnicastIPAddressInformation ip in nic.GetIPProperties().UnicastAddresses)
					{
						if (ip.Address.AddressFamily == AddressFamily.InterNetwork)
						{
							File.WriteAllText("c:\\xbotwebaddress.txt", ip.Address.ToString());
							return;
						}
					}
				}
			}
			catch (Exception ex)
			{
				throw new Exception("Failed to update the xbot web address.", ex);
			}
			throw new Exception("Failed to update the xbot web address: no IPv4 address found.");
		}
	}
}
