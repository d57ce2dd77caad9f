/*
 * Starts the gift server in-process on a free loopback port and points the game at it through the
 * GAME_SERVER environment variable. It then checks a loading dialog while the request is pending,
 * a treasure reward for a valid code, and separate messages for a reused or wrong code. A port
 * nothing listens on gives a generic error.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

public class GiftTests
{
	static int FreePort()
	{
		// Binding to port 0 makes the system choose an unused port, which is read back and
		// released for the caller.
		TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
		probe.Start();
		int port = ((IPEndPoint)probe.LocalEndpoint).Port;
		probe.Stop();
		return port;
	}

	[Fact]
	public void GiftCodesRedeemOnceAndReportUsedWrongAndUnreachableServers()
	{
		int port = FreePort();
		new Thread(() => GiftServer.Program.Main(new[] { "" + port, "ABC123", "XYZ789" })) { IsBackground = true }.Start();
		// Polls up to 50 times at 100 ms, about five seconds, and continues whether or not the
		// server answered.
		for (int i = 0; i < 50 && !Listening(port); i++) Thread.Sleep(100);
		Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
		try
		{
			Session game = new Session();
			string screen = game.Do("click gift", "type code ABC123", "click redeem", "screen");
			Assert.Contains("panels: loading dialog, main panel, gift panel\n", screen);
			screen = game.Do("wait 0.1", "screen");
			Assert.Contains("panels: main panel, gift panel, result dialog\n", screen);
			Assert.Contains("label result: Redeemed: 100 treasure\n", screen);
			Assert.Equal(100, Data.Self.Treasure);
			Assert.DoesNotContain("result dialog", game.Do("wait 3", "screen"));
			Assert.Contains("label result: This code was already used\n", game.Do("click redeem", "wait 0.1", "screen"));
			Assert.Contains("label result: Wrong code\n", game.Do("type code NOPE", "click redeem", "wait 0.1", "screen"));
			Assert.Equal(100, Data.Self.Treasure);
			// A second probed port has no listener, so the request fails and the generic error is
			// shown.
			Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + FreePort());
			Assert.Contains("label result: Unknown error\n", game.Do("type code XYZ789", "click redeem", "wait 0.1", "screen"));
		}
		finally
		{
			// Clearing the variable in finally means later sessions no longer read this server
			// address.
			Environment.SetEnvironmentVariable("GAME_SERVER", null);
		}
	}

	static bool Listening(int port)
	{
		try { new TcpClient("127.0.0.1", port).Dispose(); return true; }
		catch (SocketException) { return false; }
	}
}
