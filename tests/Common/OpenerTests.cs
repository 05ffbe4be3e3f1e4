/*
 * Checks Opener, which builds a page address from its static BaseURL and hands it to the browser.
 * Each test saves BaseURL and restores it in finally, because the value is process-wide and other
 * tests read it.
 */
using System;
using System.IO;
using solsarix.Addin.Common.Utils;
using solsarix.Tests.Local;
using Xunit;

namespace solsarix.Tests.Common
{
    public class OpenerTests
    {
        [Fact]
        public void NoPageOpensBeforeABaseURLIsSet()
        {
            string old = Opener.BaseURL;
            Opener.BaseURL = string.Empty;
            try
            {
                // With an empty BaseURL, OpenSolsarixPage throws a plain Exception before anything
                // is launched.
                var ex = Assert.Throws<Exception>(() => Opener.OpenSolsarixPage("Candidate", "view", "1001", ""));
                Assert.Equal("Can't open any pages until a BaseURL is set in the Opener.", ex.Message);
            }
            finally
            {
                Opener.BaseURL = old;
            }
        }

        [Fact]
        public void APageOpensUnderTheBaseURLWithOnlyTheQueryEncoded()
        {
            // The browser is Mono's first try: a script named as the URL in the working folder (LocalFixture.ExpectPage).
            string old = Opener.BaseURL, cwd = Directory.GetCurrentDirectory(), dir = Path.Combine(Path.GetTempPath(), "solsarix-opener-" + Guid.NewGuid().ToString("N"));
            // Expected address for ("Candidate", "view", "42,43", "a=1&b=2"): the type is
            // lower-cased, the ID list keeps its comma, and only op4 is escaped, so "=" becomes
            // %3d and "&" becomes %26.
            string url = "http://localhost:8080/solsarix/Recruiter/?op1=candidate&op2=view&op3=42,43&op4=a%3d1%26b%3d2";
            Directory.CreateDirectory(dir);
            Directory.SetCurrentDirectory(dir);
            Opener.BaseURL = "http://localhost:8080/solsarix";
            try
            {
                string log = LocalFixture.ExpectPage(dir, url);
                Opener.OpenSolsarixPage("Candidate", "view", "42,43", "a=1&b=2");
                Assert.True(LocalFixture.WaitForLine(log, url), LocalFixture.Read(log));
            }
            finally
            {
                Opener.BaseURL = old;
                Directory.SetCurrentDirectory(cwd);
                Directory.Delete(dir, true);
            }
        }
    }
}
