/*
 * Builds providers the way Local does and checks their setting validation and call failures
 * without a server. Create turns alternating key/value arguments into a settings dictionary, asks
 * PhoneProviderFactory for the type named by "provider", and hands all the settings to Initialize.
 * A validation error therefore surfaces from Create itself, while call errors surface from
 * InitiateCall.
 */
using System;
using System.Collections.Generic;
using solsarix.Phones;
using Xunit;

namespace solsarix.Tests.Phones
{
	/// <summary>
	/// Providers as Local joins them: the "provider" setting names the type for PhoneProviderFactory,
	/// Initialize takes all settings, InitiateCall places the call.
	/// </summary>
	public class PhoneProviderTests
	{
		internal static IPhoneProvider Create(params string[] keyValues)
		{
			var settings = new Dictionary<string, string>();
			// Arguments are read two at a time as key then value; a repeated key makes
			// Dictionary.Add throw.
			for (int i = 0; i < keyValues.Length; i += 2)
				settings.Add(keyValues[i], keyValues[i + 1]);
			var provider = new PhoneProviderFactory().CreateProvider(settings["provider"]);
			provider.Initialize(settings);
			return provider;
		}

		private const string Tapi = "solsarix.Phones.Providers.Tapi.TapiProvider";
		private const string Avaya = "solsarix.Phones.Providers.Avaya.AvayaProvider";

		[Fact]
		public void TapiUnknownLineFailsTheCall()
		{
			// An unknown line name passes Initialize; it fails only when InitiateCall looks the
			// line up.
			using (var p = Create("provider", Tapi, "DialOutPrefix", "", "TapiProviderName", "No Such Line"))
				Assert.Equal("Unable to find tapi provider.", Assert.Throws<InvalidOperationException>(() => p.InitiateCall("5550100")).Message);
		}

		[Fact]
		public void TapiEmptyLineNameFailsInitialize()
		{
			// An empty line name is rejected already in Initialize.
			Assert.Equal("Tapi Provider Name must have a value.", Assert.Throws<InvalidOperationException>(() => Create("provider", Tapi, "DialOutPrefix", "9", "TapiProviderName", "")).Message);
		}

		[Fact]
		public void AvayaFillsDefaultsOfOptionalKeys()
		{
			var p = Create("provider", Avaya, "username", "u", "password", "p", "AESUsername", "au", "AESPassword", "ap", "AESHostname", "localhost");
			// Reads non-public instance properties by name through reflection to see the defaults
			// that Initialize filled in.
			Func<string, object> field = name => p.GetType().GetProperty(name, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(p);
			// When the optional keys are left out, the port is 4721, SSL is off and certificate
			// mismatch is allowed.
			Assert.Equal(new object[] { 4721, false, true }, new[] { field("aesport"), field("useSSL"), field("allowCertificateMismatch") });
		}

		[Theory]
		[InlineData("username")]
		[InlineData("password")]
		[InlineData("AESUsername")]
		[InlineData("AESPassword")]
		[InlineData("AESHostname")]
		public void AvayaRequiresEachKey(string missing)
		{
			var settings = new List<string> { "provider", Avaya, "username", "u", "password", "p", "AESUsername", "au", "AESPassword", "ap", "AESHostname", "localhost" };
			// The value after the named key is blanked. For example, "password" sits at index 4,
			// so index 5 becomes empty.
			settings[settings.IndexOf(missing) + 1] = "";
			Assert.Equal(missing + " is required.", Assert.Throws<ArgumentException>(() => Create(settings.ToArray())).Message);
		}

		[Fact]
		public void BroadSoftWithoutServerHostFailsInitialize()
		{
			// A ServerHost of only whitespace counts as missing.
			Assert.Equal("ServerHost property is required.", Assert.Throws<InvalidOperationException>(() => Create("provider", "solsarix.Phones.Providers.BroadSoft.BroadSoftProvider", "ServerHost", " ", "username", "bob.bs", "password", "bs-secret")).Message);
		}

		[Fact]
		public void FactoryRejectsUnknownTypeName()
		{
			// A type name that cannot be resolved makes the factory throw TypeLoadException.
			Assert.Throws<TypeLoadException>(() => new PhoneProviderFactory().CreateProvider("solsarix.Phones.Providers.NoSuchProvider"));
		}
	}
}
