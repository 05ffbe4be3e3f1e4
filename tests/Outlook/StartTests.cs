/*
 * Uses a LocalFixture owned by this one test, because stopping Local here would disturb classes
 * that share a fixture. Once Local is stopped, a job warns and leaves Connect shown. After Local
 * restarts, Connect reconnects and linking mail 1 reaches contact 2001.
 */
using solsarix.Tests.Local;
using Xunit;

namespace solsarix.Tests.Outlook
{
    /// <summary>Outlook add-in jobs that need a Local of their own: losing Local and finding a new one.</summary>
    public class OutlookStartTests
    {
        [Fact]
        public void WhenLocalIsStoppedAJobWarnsAndConnectFindsANewLocal()
        {
            using (var local = new LocalFixture())
            using (var outlook = new OutlookHostProcess(local, null, "EnableAutomaticLinking=False"))
            {
                local.Stop();
                var output = outlook.Send("select 5", "dialog OK", "click btnOpenSolsarix");
                Assert.Contains("requires solsarix Local to be running", output);
                Assert.Contains("btnConnect on", output.Substring(output.LastIndexOf("ribbon")));

                local.Start();
                outlook.Send("click btnConnect", "select 1", "click btnLink");
                Assert.Contains("solsarixAboutTypeID=2 solsarixReferenceID=2001", outlook.Mail(1));
            }
        }
    }
}
