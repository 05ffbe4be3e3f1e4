using System;
using System.Linq;
using System.Text;
using System.Threading;
using solsarix.Tests.Local;

namespace solsarix.Tests.Word
{
    /// <summary>
    /// A page that names an upload (FromFile=the server's stored name) can be expected only once the server stand-in has
    /// named it: set as the server's Log, this puts that page's script (LocalFixture.ExpectPage) in Local's working folder
    /// when the server records the upload, before it answers. Dispose sets the Log back.
    /// </summary>
    internal sealed class UploadPages : System.IO.TextWriter
    {
        private readonly LocalFixture local;
        private readonly Func<string, string> page;
        private string url, log;

        /// <param name="page">The URL of the page for a stored name.</param>
        public UploadPages(LocalFixture local, Func<string, string> page)
        {
            this.local = local;
            this.page = page;
            local.Server.Log = this;
        }

        public override Encoding Encoding { get { return Encoding.UTF8; } }

        public override void WriteLine(string line)
        {
            if (line.StartsWith("RECORDED upload "))
                log = local.ExpectPage(url = page(local.Server.Uploads.Last().StoredName));
        }

        /// <summary>Waits until Local has opened the page of an upload.</summary>
        public bool Opened()
        {
            for (var until = DateTime.Now.AddSeconds(20); DateTime.Now < until; Thread.Sleep(100))
                if (log != null) return LocalFixture.WaitForLine(log, url, 20);
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            local.Server.Log = null;
            base.Dispose(disposing);
        }
    }
}
