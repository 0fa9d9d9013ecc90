using System.IO;
using System.Net;
using System.Net.Sockets;
using xbot;
using Xunit;

namespace Xbot.Tests
{
	public class WebAddressTests
	{
		[Fact]
		public void CaptureWritesThisMachinesIPv4AddressForTheWebSide()
		{
			// TestDb supplies the working directory and database settings; the address file is
			// read from a fixed path.
			using (TestDb db = new TestDb())
			{
				DHCPCapture.UpdateXbotWebAddress();
				IPAddress address = IPAddress.Parse(File.ReadAllText("c:\\xbotwebaddress.txt"));
				Assert.Equal(AddressFamily.InterNetwork, address.AddressFamily);
				Assert.False(IPAddress.IsLoopback(address));
			}
		}
	}
}
