/*
 * Places one call per provider through Local, the way the add-ins do. Call restarts the fixture's
 * Local logged in as a server user named after the provider, and that user's settings select the
 * provider; InitiatePhoneCall then goes through a service client. Successful calls are read back
 * from local.Server.PhoneCalls. Failed calls must show the error bubble and write the exception to
 * Local's log.
 */
using System;
using System.IO;
using System.Linq;
using solsarix.Tests.Local;
using Xunit;

namespace solsarix.Tests.Phones
{
	/// <summary>
	/// Each phone job as the program runs it: solsarix Local logged in as the server stand-in's user of
	/// one provider loads its PhoneSettings (Program.UpdatePhoneSettings), and the service operation
	/// InitiatePhoneCall, called as the add-ins call it, places the call.
	/// </summary>
	public class PhoneJobTests : IClassFixture<LocalFixture>
	{
		/// <summary>
		/// This is the bubble title shown when a call cannot be placed.
		/// </summary>
		private const string Failed = "solsarix Local was unable to create the requested phone call";
		private readonly LocalFixture local;

		public PhoneJobTests(LocalFixture local) { this.local = local; }

		private void Call(string user, string number)
		{
			local.Start(user + "@solsarix.example", user + "-pass", LocalFixture.E1);
			using (var client = local.Client())
				client.InitiatePhoneCall(number);
		}

		[Fact]
		public void BroadSoftCallReachesXsiOverHttpsWithBasicAuth()
		{
			Call("broadsoft", "+1 555 010 0100");
			var call = local.Server.PhoneCalls.Last();
			Assert.Equal(new[] { "BroadSoft", "bob.bs", "+1 555 010 0100" }, new[] { call.Server, call.User, call.Number });
		}

		[Fact]
		public void ThinkingPhonesCallReachesSoapService()
		{
			Call("thinkingphones", "555-010-0100");
			var call = local.Server.PhoneCalls.Last();
			Assert.Equal(new[] { "ThinkingPhones", "carol.tp", "555-010-0100" }, new[] { call.Server, call.User, call.Number });
		}

		[Fact]
		public void ThinkingPhonesErrorCodeShowsErrorBubble()
		{
			int calls = local.Server.PhoneCalls.Count;
			// The service rejects this number, so the bubble appears, the error is logged, and the
			// call count stays what it was before.
			Call("thinkingphones", "call me");
			Assert.True(LocalFixture.WaitForWindow(Failed));
			Assert.Contains("solsarix.Phones.PhoneException: Invalid phone number.", LocalFixture.Read(local.LogFile));
			Assert.Equal(calls, local.Server.PhoneCalls.Count);
		}

		[Fact]
		public void TapiCallGoesThroughDeviceWithDialOutPrefix()
		{
			string log = Path.GetTempFileName();
			Environment.SetEnvironmentVariable("SOLSARIX_TAPI_LOG", log);
			try
			{
				Call("tapi", "(555) 010-0100");
				// The line records the device name, a tab, then the dialed string. "(555)
				// 010-0100" loses its punctuation and gets 9 in front, giving 95550100100.
				Assert.Equal("Stand-in TAPI Line\t95550100100" + Environment.NewLine, File.ReadAllText(log));
			}
			finally
			{
				// The variable is cleared so calls in other tests write no TAPI log.
				Environment.SetEnvironmentVariable("SOLSARIX_TAPI_LOG", null);
				File.Delete(log);
			}
		}

		[Fact]
		public void AvayaCallIsNotSupportedAndShowsErrorBubble()
		{
			Call("avaya", "555-010-0100");
			Assert.True(LocalFixture.WaitForWindow(Failed));
			Assert.Contains("System.NotSupportedException", LocalFixture.Read(local.LogFile));
		}
	}
}
