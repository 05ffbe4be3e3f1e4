using System.Linq;
using Xunit;

namespace solsarix.Tests.Local
{
    /// <summary>Local with other logins, and the solsarix: links a second start hands to the running Local.</summary>
    public class LinkAndLoginTests
    {
        [Fact]
        public void WithoutALoginVerifyFailsWithTheCredentialsBubble()
        {
            using (var local = LocalFixture.Create(null, null, null))
            using (var client = local.Client())
            {
                Assert.Null(client.GetCurrentLoginInfo());
                Assert.False(client.VerifyServiceConnectionAndLogin());
                Assert.True(LocalFixture.WaitForWindow("Your solsarix credentials are invalid. Click here to update."));
            }
        }

        [Fact]
        public void ACallWithoutAPhoneProviderShowsTheErrorBubble()
        {
            using (var local = LocalFixture.Create("none@solsarix.example", "none-pass", LocalFixture.E1))
            using (var client = local.Client())
            {
                client.InitiatePhoneCall("555-010-0101");
                Assert.True(LocalFixture.WaitForWindow("solsarix Local was unable to create the requested phone call"));
            }
        }

        [Fact]
        public void ACallLinkIsPlacedByTheRunningLocal()
        {
            using (var local = new LocalFixture())
            {
                Assert.Equal(0, local.RunAgain("solsarix:call?pn=555-010-0101"));
                var call = local.Server.PhoneCalls.Single();
                Assert.Equal(new[] { "BroadSoft", "alice.bs", "555-010-0101" }, new[] { call.Server, call.User, call.Number });
            }
        }
    }
}
