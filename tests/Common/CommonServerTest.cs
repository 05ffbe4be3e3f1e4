/*
 * Gives each web-service test its own SolsarixServer on a free local port. It clears
 * WebServiceHelper's static CurrentUserID, AllowedCookieNames and SSOLogin before the server
 * starts and again after it stops, so no test inherits another's user, cookie filter or SSO
 * handler. xUnit makes one instance per test and calls Dispose after it, which pairs this setup
 * with its teardown. Login builds credentials aimed at that server, and Count tallies the server's
 * request log.
 */
using System;
using solsarix.Addin.Common.DataModels;
using solsarix.Addin.Common.Utils;
using solsarix.Stubs;

namespace solsarix.Tests.Common
{
    /// <summary>
    /// A fresh web-service stand-in per test, and WebServiceHelper's process-wide state reset.
    /// </summary>
    public abstract class CommonServerTest : IDisposable
    {
        protected const string Alice = "alice@solsarix.example";
        protected static readonly Guid AliceID = new Guid("a0000000-0000-0000-0000-000000000001");
        protected const string E1 = "e0000000-0000-0000-0000-000000000001";
        protected const string E2 = "e0000000-0000-0000-0000-000000000002";

        protected readonly SolsarixServer Server;

        protected CommonServerTest()
        {
            // Reset runs before the server exists, so state left by a test class that does not
            // derive from this one is cleared too.
            Reset();
            Server = new SolsarixServer("http://localhost:" + SolsarixServer.FreePort() + "/");
            Server.Start();
        }

        public void Dispose()
        {
            Server.Stop();
            Reset();
        }

        static void Reset()
        {
            WebServiceHelper.CurrentUserID = Guid.Empty;
            WebServiceHelper.AllowedCookieNames = null;
            WebServiceHelper.SSOLogin = null;
        }

        protected LoginCredentials Login(string password = "alice-pass", string entityID = E1)
        {
            // The password goes in encrypted, as SecurityHelper.EncryptPassword produces it; the
            // default "alice-pass" signs in, and any other value makes the sign-in fail.
            return new LoginCredentials
            {
                UserName = Alice,
                EncryptedPassword = SecurityHelper.EncryptPassword(password),
                EntityID = entityID,
                ClientInfo = new ClientInfo { BaseURL = Server.BaseUrl, WebServiceURL = Server.WebServiceUrl }
            };
        }

        /// <summary>How many requests so far were exactly "METHOD /RestServices/path".</summary>
        protected int Count(string request)
        {
            int n = 0;
            foreach (string r in Server.Requests)
                if (r == request) n++;
            return n;
        }
    }
}
