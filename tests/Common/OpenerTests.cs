using System;
using solsarix.Addin.Common.Utils;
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
                var ex = Assert.Throws<Exception>(() => Opener.OpenSolsarixPage("Candidate", "view", "1001", ""));
                Assert.Equal("Can't open any pages until a BaseURL is set in the Opener.", ex.Message);
            }
            finally
            {
                Opener.BaseURL = old;
            }
        }
    }
}
