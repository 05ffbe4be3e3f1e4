/*
 * Runs the Word add-in in a host process against a Local of its own for each test, driving it with
 * text commands and reading back the ribbon state. Tests stop and start that Local to see how the
 * ribbon reacts when the service disappears and comes back. The snippet gallery test creates
 * Locals with or without a login. WordHostProcess.Control picks one control's line out of the
 * output, so assertions compare its enabled state, image and tooltip.
 */
using System.IO;
using solsarix.Tests.Local;
using Xunit;

namespace solsarix.Tests.Word
{
    /// <summary>Word add-in jobs that need a Local of their own: start-up (finding Local, or not) and other logins.</summary>
    public class WordStartTests
    {
        [Fact]
        public void StartupConnectsToLocalAndEnablesTheRibbon()
        {
            using (var local = new LocalFixture())
            {
                // Docs prepares a folder containing resume.txt for the host to open.
                var dir = WordTests.Docs(local, "resume.txt");
                // The ribbon loads after Startup's check, so its look changes at the first ping.
                var output = WordHostProcess.Run(local, dir, new[] { "resume.txt" }, "wait 6000", "ribbon");
                Assert.Equal("btnDashboard: enabled image=Dashboard tip=\"Go to Dashboard.\"", WordHostProcess.Control(output, "btnDashboard"));
                Assert.StartsWith("btnNewCandidate: enabled", WordHostProcess.Control(output, "btnNewCandidate"));
            }
        }

        [Fact]
        public void WithoutLocalTheDashboardWarnsAndItsClickRetries()
        {
            using (var local = new LocalFixture())
            {
                // The Local is stopped before Word starts, so start-up cannot reach it.
                local.Stop();
                var dir = WordTests.Docs(local, "resume.txt");
                using (var word = new WordHostProcess(local, dir, "resume.txt"))
                {
                    var output = word.Send("wait 6000", "ribbon");
                    // The dashboard stays enabled, showing a warning image, so it can still be
                    // clicked, while New Candidate is disabled.
                    Assert.Equal("btnDashboard: enabled image=Exclamation tip=\"Unable to communicate with solsarix Local.\"", WordHostProcess.Control(output, "btnDashboard"));
                    Assert.StartsWith("btnNewCandidate: disabled", WordHostProcess.Control(output, "btnNewCandidate"));

                    local.Start();
                    // The click itself retries the connection, so no wait is needed before reading
                    // the ribbon.
                    output = word.Send("click btnDashboard", "ribbon");
                    Assert.Equal("btnDashboard: enabled image=Dashboard tip=\"Go to Dashboard.\"", WordHostProcess.Control(output, "btnDashboard"));
                    Assert.StartsWith("btnNewCandidate: enabled", WordHostProcess.Control(output, "btnNewCandidate"));
                }
            }
        }

        [Fact]
        public void WhenLocalIsStoppedTheDashboardWarnsAndANewLocalIsFoundAtTheNextPing()
        {
            using (var local = new LocalFixture())
            {
                var dir = WordTests.Docs(local, "resume.txt");
                using (var word = new WordHostProcess(local, dir, "resume.txt"))
                {
                    Assert.Equal("btnDashboard: enabled image=Dashboard tip=\"Go to Dashboard.\"", WordHostProcess.Control(word.Send("wait 6000", "ribbon"), "btnDashboard"));
                    local.Stop();
                    // Two waits give the add-in time to notice the stop before the ribbon is read.
                    var output = word.Send("wait 6000", "wait 6000", "ribbon");
                    Assert.Equal("btnDashboard: enabled image=Exclamation tip=\"Unable to communicate with solsarix Local.\"", WordHostProcess.Control(output, "btnDashboard"));

                    local.Start();
                    // There is no click this time, so the restarted Local must be found by a ping
                    // during the wait.
                    output = word.Send("wait 6000", "ribbon");
                    Assert.Equal("btnDashboard: enabled image=Dashboard tip=\"Go to Dashboard.\"", WordHostProcess.Control(output, "btnDashboard"));
                    Assert.StartsWith("btnNewCandidate: enabled", WordHostProcess.Control(output, "btnNewCandidate"));
                }
            }
        }

        [Theory]
        [InlineData(null, null, null, "SnippetsError")]
        [InlineData("nosnippets@solsarix.example", "nosnippets-pass", "e0000000-0000-0000-0000-000000000003", "SnippetsEmpty")]
        public void TheSnippetGalleryShowsOneItemWithoutLoginOrWithoutSnippets(string user, string password, string entityId, string image)
        {
            // Null user, password and entity create a Local with no login, which gives the error
            // image. The login without snippets gives the empty image.
            using (var local = LocalFixture.Create(user, password, entityId))
            {
                var output = WordHostProcess.Run(local, WordTests.Docs(local, "letter.txt"), new[] { "letter.txt" }, "gallery galSnippets", "wait 3000", "ribbon");
                // Only the text after the last ribbon command is checked, and carriage returns are
                // removed so line endings do not affect the match.
                var ribbon = output.Substring(output.LastIndexOf("> ribbon"));
                Assert.Contains("\n  item \"\" image=" + image + "\n", ribbon.Replace("\r", ""));
                // Exactly one gallery item line must appear, which is the placeholder.
                Assert.Single(ribbon.Split('\n'), l => l.StartsWith("  item "));
            }
        }
    }
}
