/*
 * Starts separate instances of solsarix Local through LocalFixture: with no saved login, with a
 * user who has no phone provider, or with the default login. The tests check the tray bubbles and
 * what a second start with a solsarix: link makes the running instance do. The last test reaches
 * the private static Program.IsWithinBaseUrl by reflection, to pin down which openpage targets may
 * open.
 */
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
            // Three nulls start Local with no user, password or entity saved, so there is no login
            // to return.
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
                // RunAgain returns the second process's exit code. The call is placed by the
                // already running instance and recorded by its server.
                Assert.Equal(0, local.RunAgain("solsarix:call?pn=555-010-0101"));
                var call = local.Server.PhoneCalls.Single();
                Assert.Equal(new[] { "BroadSoft", "alice.bs", "555-010-0101" }, new[] { call.Server, call.User, call.Number });
            }
        }

        [Fact]
        public void AnOpenPageLinkOpensThePageUnderTheBaseUrl()
        {
            using (var local = new LocalFixture())
            {
                // Expected page: the subdir goes under BaseUrl, and all four op parameters appear
                // in order, with absent ones empty. op1 keeps its %26 escape, and a trailing &
                // remains.
                string url = local.Server.BaseUrl + "Candidates/View?op1=a%26b&op2=&op3=42&op4=&";
                string log = local.ExpectPage(url);
                // The link is quoted so it reaches the second start as one argument even though it
                // contains &.
                Assert.Equal(0, local.RunAgain("\"solsarix:openpage?subdir=Candidates/View&op1=a%26b&op3=42\""));
                Assert.True(LocalFixture.WaitForLine(log, url), LocalFixture.Read(log));
            }
        }

        [Theory]
        [InlineData("http://localhost:8080/solsarix/Candidates/View?op1=1", true)]
        [InlineData("HTTP://LOCALHOST:8080/SOLSARIX/x", true)]
        [InlineData("http://localhost:8080/other/x", false)]
        [InlineData("http://localhost:8081/solsarix/x", false)]
        [InlineData("http://user@localhost:8080/solsarix/x", false)]
        [InlineData("file:///solsarix/x", false)]
        public void AnOpenPageLinkMayOnlyLeadUnderTheBaseUrl(string target, bool allowed)
        {
            // The rule solsarix:openpage applies before it hands the page to the browser.
            var rule = typeof(solsarix.Local.Program).GetMethod("IsWithinBaseUrl", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
            // Scheme, host and path are compared without regard to case, but scheme, host, port
            // and the path prefix must match, and any user info is refused.
            Assert.Equal(allowed, rule.Invoke(null, new object[] { new System.Uri(target), new System.Uri("http://localhost:8080/solsarix/") }));
        }
    }
}
