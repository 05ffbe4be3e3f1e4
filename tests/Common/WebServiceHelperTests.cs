/*
 * Drives WebServiceHelper.CallService and its session helpers against the per-test SolsarixServer,
 * and reads the outcome from the server's request log, cookies and stored attachments. A call
 * sends the saved session. When the server rejects it, the helper signs in once and repeats the
 * call once: through POST Authenticate, or through the SSOLogin handler when the credentials carry
 * SSOInfo. A successful sign-in sets the static CurrentUserID, which the upload puts in place of
 * its [CurrentUserID] placeholder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Xml.Linq;
using Microsoft.Http;
using solsarix.Addin.Common.DataModels;
using solsarix.Addin.Common.Utils;
using solsarix.Stubs;
using Xunit;

namespace solsarix.Tests.Common
{
    public class WebServiceHelperTests : CommonServerTest
    {
        const string Authenticate = "POST /RestServices/Authenticate";

        // An expired session comes back as HTTP 401 or as a 200 whose Data/Message is
        // "1|Unauthorized": either one signs in once and retries once.
        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void AnExpiredSessionSignsInOnceAndRetries(bool unauthorizedAsOk)
        {
            // Switches the server between its two ways of rejecting a session; the assertions
            // below are the same for both.
            Server.UnauthorizedAsOk = unauthorizedAsOk;

            XElement result = WebServiceHelper.CallService(Login(), WebServiceHelper.GetInternalEntityIDs);

            Assert.Equal("ListResponse", result.Name.LocalName);
            Assert.Equal(new[] { E1, E2 }, result.Descendants("string").Select(s => s.Value));
            // One Authenticate and two lookups. A fresh test has no session, so the first lookup
            // is rejected; the sign-in then succeeds, and the single retry returns the list.
            Assert.Equal(1, Count(Authenticate));
            Assert.Equal(2, Count("GET /RestServices/Lookup/InternalEntityIDs"));
            Assert.Equal(AliceID, WebServiceHelper.CurrentUserID);
        }

        [Fact]
        public void ACallWithAValidSessionReturnsTheXmlWithoutSigningInAgain()
        {
            var creds = Login();
            WebServiceHelper.CallService(creds, WebServiceHelper.GetInternalEntityIDs);
            // Requests from the first call, its sign-in included, are skipped so only the second
            // call's traffic is compared.
            int before = Server.Requests.Count;

            XElement result = WebServiceHelper.CallService(creds, WebServiceHelper.GetInternalEntities, HttpMethod.GET);

            // Exactly one request and no Authenticate: the session from the first call is reused.
            // The path ends with the CurrentUserID that the sign-in set.
            Assert.Equal(new[] { "GET /RestServices/Lookup/InternalEntities/" + AliceID }, Server.Requests.Skip(before));
            Assert.Equal(new[] { "QA Staffing", "QA Healthcare" }, result.Descendants("SimpleKeyValuePair").Select(p => p.Element("Value").Value));
        }

        [Fact]
        public void AFailedLoginRaisesTheInvalidCredentialsError()
        {
            var ex = Assert.Throws<Exception>(() => WebServiceHelper.CallService(Login("wrong"), WebServiceHelper.GetInternalEntityIDs));

            Assert.Equal("Invalid solsarix login credentials. - Invalid user name or password.", ex.Message);
            // A failed sign-in is not followed by a retry, so the lookup appears once and
            // CurrentUserID stays empty.
            Assert.Equal(1, Count("GET /RestServices/Lookup/InternalEntityIDs"));
            Assert.Equal(Guid.Empty, WebServiceHelper.CurrentUserID);
        }

        // The login sets SolsarixAuth (the session) and ASP.NET_SessionId; only the named ones are
        // kept, and the retry after the login sends just those.
        [Theory]
        [InlineData(null, true, true)]
        [InlineData("SolsarixAuth", false, true)]
        [InlineData("ASP.NET_SessionId", true, false)]
        public void AllowedCookieNamesKeepsOnlyTheNamedCookies(string allowed, bool aspNetCookieSent, bool sessionSent)
        {
            WebServiceHelper.AllowedCookieNames = allowed == null ? null : new[] { allowed };

            // Record.Exception is used because whether the retry succeeds depends on the case:
            // without SolsarixAuth the retry is rejected and the call throws.
            Exception error = Record.Exception(() => WebServiceHelper.CallService(Login(), WebServiceHelper.GetInternalEntityIDs));

            // The last cookie header recorded is the retry's, the only request sent after the
            // sign-in set the cookies.
            string retryCookies = Server.RequestCookies.Last();
            Assert.Equal(1, Count(Authenticate));
            Assert.Equal(aspNetCookieSent, retryCookies.Contains("ASP.NET_SessionId="));
            Assert.Equal(sessionSent, retryCookies.Contains("SolsarixAuth="));
            // Dropping the session cookie leaves the retry unauthorized. That second rejection is
            // reported as an error rather than starting another sign-in, as the single
            // Authenticate shows.
            Assert.Equal(sessionSent ? null : "Call to Lookup/InternalEntityIDs resulted in HTTP Status: Unauthorized", error?.Message);
        }

        // As Local's AddinService.UploadAttachment calls it, starting without a session: the
        // retry after the login must carry the user's ID in the form, not the empty GUID.
        [Fact]
        public void AMultipartUploadReachesTheServerWithItsFormFields()
        {
            string file = Path.Combine(Path.GetTempPath(), "common-upload-" + Guid.NewGuid().ToString("N") + ".txt");
            File.WriteAllText(file, "resume text");
            var creds = Login();
            try
            {
                // The call starts without a session, so "[CurrentUserID]" must be replaced with
                // AliceID, which only the sign-in triggered by this call makes known; the form is
                // sent together with the file.
                XElement response = WebServiceHelper.CallService(creds, WebServiceHelper.UploadAttachment, HttpMethod.POST, null,
                    new HttpUrlEncodedForm(new Dictionary<string, string>
                    {
                        { "CreatedByID", "[CurrentUserID]" },
                        { "AttachmentTypeID", "1" },
                        { "Name", "Resume" },
                        { "Description", "from Word" },
                        { "AboutTypeID", "1" },
                        { "ReferenceID", "1001" },
                        { "EntityID", creds.EntityID }
                    }),
                    file, null, false);

                var stored = Assert.Single(Server.Attachments);
                Assert.Equal("MessageResponse", response.Name.LocalName);
                Assert.Equal(stored.AttachmentID, new Guid(response.Element("Data").Element("Message").Value));
                Assert.Equal(AliceID.ToString(), stored.CreatedByID);
                Assert.Equal(new[] { "1", "Resume", "from Word", "1", "1001", E1 },
                    new[] { stored.AttachmentTypeID, stored.Name, stored.Description, stored.AboutTypeID, stored.ReferenceID, stored.EntityID });
                Assert.Equal(Path.GetFileName(file), stored.FileName);
                Assert.Equal("resume text", System.Text.Encoding.UTF8.GetString(stored.Content));
            }
            finally
            {
                File.Delete(file);
            }
        }

        [Theory]
        [InlineData("RestServices", true)]          // 200
        [InlineData("Private/", true)]              // 403: the server still answered
        [InlineData("RestServices/Nope", false)]    // 401
        [InlineData(null, false)]                   // nothing listens
        public void IsServiceAvailableOnlyFor200And403(string path, bool available)
        {
            // A null path targets a free port that nothing listens on, so the connection itself
            // fails.
            string url = path != null ? Server.BaseUrl + path : "http://localhost:" + SolsarixServer.FreePort() + "/RestServices";

            Assert.Equal(available, WebServiceHelper.IsServiceAvailable(url));
        }

        [Theory]
        [InlineData(E2, true)]
        [InlineData("e0000000-0000-0000-0000-000000000099", false)]
        public void SwitchUserEntityMovesTheSessionToTheEntity(string entityID, bool switched)
        {
            var creds = Login();
            // The first call establishes the session on entity E1 before the switch.
            WebServiceHelper.CallService(creds, WebServiceHelper.GetInternalEntityIDs);
            creds.EntityID = entityID;

            Assert.Equal(switched, WebServiceHelper.SwitchUserEntity(creds));

            // GetUserInfo reports the session's entity: E2 after a switch, and still E1 when the
            // unknown entity was refused. Neither case needs a new sign-in.
            XElement info = WebServiceHelper.CallService(creds, WebServiceHelper.GetUserInfo, HttpMethod.POST);
            Assert.Equal(switched ? E2 : E1, info.Element("EntityID").Value);
            Assert.Equal(1, Count(Authenticate));
        }

        [Fact]
        public void SetSSOLoginTakesTheAuthCookieAsTheSession()
        {
            // CreateSession makes a server session for Alice on E2 directly, with no Authenticate
            // request.
            string session = Server.CreateSession(Alice, E2);
            var creds = new LoginCredentials
            {
                SSOInfo = new SSOInfo { ProviderID = "qa-idp", ProviderName = "Sign in with QA Identity" },
                ClientInfo = new ClientInfo { BaseURL = Server.BaseUrl, WebServiceURL = Server.WebServiceUrl }
            };

            // SetSSOLogin adopts the cookie as the session. It takes EntityID from the server,
            // leaves UserName empty and sets CurrentUserID.
            LoginCredentials result = WebServiceHelper.SetSSOLogin(creds, new Cookie(SolsarixServer.CookieName, session));

            Assert.Equal(E2, result.EntityID);
            Assert.Equal(Server.WebServiceUrl, result.ClientInfo.WebServiceURL);
            Assert.Null(result.UserName);
            Assert.Equal(AliceID, WebServiceHelper.CurrentUserID);
            Assert.Equal(0, Count(Authenticate));
        }

        // With SSOInfo and an SSOLogin handler an expired session goes back through SSO, never the
        // password login; a handler that fails stops the call.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void AnExpiredSSOSessionSignsInThroughTheHandler(bool handlerSucceeds)
        {
            var creds = Login();
            creds.SSOInfo = new SSOInfo { ProviderID = "qa-idp", ProviderName = "QA Identity" };
            int handled = 0;
            // The handler counts its calls. On success it installs a new session itself through
            // SetSSOLogin.
            WebServiceHelper.SSOLogin = c =>
            {
                handled++;
                if (handlerSucceeds)
                    WebServiceHelper.SetSSOLogin(c, new Cookie(SolsarixServer.CookieName, Server.CreateSession(Alice)));
                return handlerSucceeds;
            };

            // The call starts without a session, so the first rejection invokes the handler; a
            // false return makes CallService throw with the provider's name and ID.
            if (handlerSucceeds)
                Assert.Equal("ListResponse", WebServiceHelper.CallService(creds, WebServiceHelper.GetInternalEntityIDs).Name.LocalName);
            else
                Assert.Contains("SSO failed for provider QA Identity (qa-idp)", Assert.Throws<Exception>(() => WebServiceHelper.CallService(creds, WebServiceHelper.GetInternalEntityIDs)).Message);
            Assert.Equal(1, handled);
            Assert.Equal(0, Count(Authenticate));
        }
    }
}
