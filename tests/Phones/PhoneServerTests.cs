/*
 * Tests two phone clients directly against a SolsarixServer that each test instance starts in its
 * constructor and stops in Dispose, so every test begins with an empty PhoneCalls list. The first
 * class gives the server a separate HTTPS port and points the client at localhost on that port.
 * The second class points the library's call-origination service URL setting at the server before
 * any provider is built, then checks that each service error code becomes a PhoneException with
 * its message.
 */
using System;
using System.Linq;
using solsarix.Phones.Providers.Switchvox;
using solsarix.Stubs;
using Xunit;

namespace solsarix.Tests.Phones
{
	/// <summary>
	/// SwitchvoxClient, a public call of the library that no provider uses, against the server
	/// stand-in's Switchvox JSON API over HTTPS (account dave.sv, extension 100, account_id 1107).
	/// </summary>
	public class SwitchvoxClientTests : IDisposable
	{
		private readonly SolsarixServer server;
		private readonly SwitchvoxClient client;

		public SwitchvoxClientTests()
		{
			// FreePort is called once for HTTPS and once for HTTP; the HTTPS port is passed as the
			// third argument.
			int https = SolsarixServer.FreePort();
			server = new SolsarixServer("http://localhost:" + SolsarixServer.FreePort() + "/", null, https);
			server.Start();
			client = new SwitchvoxClient("dave.sv", "sv-secret", "localhost:" + https);
		}

		public void Dispose() { server.Stop(); }

		[Fact]
		public void MakeCallPlacesCallWithAccountIdOfGetMyInfo()
		{
			client.MakeCall("100", "5550100");
			var call = server.PhoneCalls.Single();
			// From holds the extension passed as the first argument, and Number holds the dialed
			// number.
			Assert.Equal(new[] { "Switchvox", "dave.sv", "100", "5550100" }, new[] { call.Server, call.User, call.From, call.Number });
		}

		[Fact]
		public void ServerErrorMessageBecomesTheException()
		{
			// The server's error text is thrown unchanged as a plain Exception, and no call is
			// recorded.
			Assert.Equal("dial_first 200 is not your extension.", Assert.Throws<Exception>(() => client.MakeCall("200", "5550100")).Message);
			Assert.Empty(server.PhoneCalls);
		}

		[Fact]
		public void BlankNumberSendsNoCall()
		{
			// A number of only whitespace records no call and throws nothing.
			client.MakeCall("100", " ");
			Assert.Empty(server.PhoneCalls);
		}
	}
}

namespace solsarix.Tests.Phones
{
	using solsarix.Phones;

	/// <summary>
	/// ThinkingPhonesProvider's code table against the stand-in's SOAP service (the URL setting is
	/// pointed at it, as Local's config does).
	/// </summary>
	public class ThinkingPhonesCodeTests : IDisposable
	{
		private readonly SolsarixServer server;

		public ThinkingPhonesCodeTests()
		{
			server = new SolsarixServer("http://localhost:" + SolsarixServer.FreePort() + "/");
			server.Start();
			// The Settings type is reached by name through reflection, and its Default instance is
			// changed through the SettingsBase indexer, so providers built later in this process
			// use the server's URL.
			var settings = (System.Configuration.SettingsBase)typeof(PhoneProviderFactory).Assembly.GetType("solsarix.Phones.Properties.Settings").GetProperty("Default").GetValue(null);
			settings["solsarix_Phones_Providers_ThinkingPhones_ThinkingPhonesService_SimpleCallOriginationService"] = server.BaseUrl + "tpn-portlet/services/SimpleCallOriginationService";
		}

		public void Dispose() { server.Stop(); }

		[Theory]
		[InlineData("nobody", "tp-secret", "carol.tp", "Web service user not found.")]
		[InlineData("tp-ws", "wrong", "carol.tp", "Web service user not authorized.")]
		[InlineData("tp-ws", "tp-secret", "dave", "Web service not authorized to invoke call on behalf of this user.")]
		public void ThinkingPhonesCodeBecomesPhoneException(string wsUser, string wsPassword, string uid, string message)
		{
			// The three cases are an unknown service user, a wrong password, and a uid the service
			// user may not act for; each must yield its own message.
			var p = PhoneProviderTests.Create("provider", "solsarix.Phones.Providers.ThinkingPhones.ThinkingPhonesProvider", "ServiceUsername", wsUser, "ServicePassword", wsPassword, "username", uid);
			Assert.Equal(message, Assert.Throws<PhoneException>(() => p.InitiateCall("5550100")).Message);
			// A rejected request records no call.
			Assert.Empty(server.PhoneCalls);
		}
	}
}
