/*
 * Talks to the Xsi server over HTTPS with Basic authentication. InitiateCall goes through the
 * action-based ExecuteRequest, which builds a calls URL from host, port, username and action.
 * Subscribe and TerminateSubscription build event URLs through GetUrl. Every request ends in the
 * HttpWebRequest overload of ExecuteRequest, which adds auth, follows one redirect itself and
 * passes the status and body to ParseResponse, which picks a response type from the XML root
 * element. Subscribe stores the subscription ID and expiry that TerminateSubscription later needs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Net;
using System.Xml;
using System.IO;

namespace solsarix.Phones.Providers.BroadSoft
{
	internal delegate void BroadSoftEventHandler(BroadSoftResponse resp);


	enum BroadsoftUrls
	{
		Root,
		Subscribe,
		Subscription
	}

	class BroadSoftClient
	{
		protected const string ServiceRoot = "https://{0}:{1}/com.broadsoft.xsi-actions/v2.0/user/{2}/calls/{3}";

		static Dictionary<BroadsoftUrls, string> broadsoftUrlStrings;

		static BroadSoftClient()
		{
			broadsoftUrlStrings = new Dictionary<BroadsoftUrls, string>();
			// Root takes host and port; the other templates take the formatted root as {0} and one
			// more value as {1}.
			broadsoftUrlStrings[BroadsoftUrls.Root] = "https://{0}:{1}/com.broadsoft.xsi-events/v1.0/";
			broadsoftUrlStrings[BroadsoftUrls.Subscribe] = "{0}user/{1}";
			broadsoftUrlStrings[BroadsoftUrls.Subscription] = "{0}subscription/{1}";
		}

		public string Username { get; set; }
		public string Password { get; set; }
		public string ServerHost { get; protected set; }
		public int ServerPort { get; protected set; }
		public string CallbackUrl { get; set; }
		public int SubscriptionTimeout { get; set; }
		protected string SubscriptionID { get; set; }

		public BroadSoftClient(string host, int port = 443)
		{
			ServerHost = host;
			ServerPort = port;
			SubscriptionTimeout = 30 * 60 * 1000; // 30 minutes
		}

		public static void HandleCallbackPayload(string payload, BroadSoftEventHandler handler)
		{
		}

		public bool InitiateCall(string phoneNumber)
		{
			// Only 201 Created counts as success; for error statuses GetResponse throws
			// WebException instead of returning false.
			var resp = ExecuteRequest(
				"new",
				"POST",
				Tuple.Create<string, string>("address", phoneNumber)
			);

			// There is no content returned during this
			// method call. If the response is not an error,
			// then it was successful.
			return resp.StatusCode == HttpStatusCode.Created;
		}

		protected static BroadSoftResponse ParseResponse(HttpStatusCode statusCode, string response)
		{
			// An empty or whitespace body yields a bare BroadSoftResponse that carries only the
			// status.
			if (string.IsNullOrWhiteSpace(response))
				return new BroadSoftResponse { StatusCode = statusCode };

			XmlDocument xdoc = new XmlDocument();
			// With no resolver set, external DTDs and entities named in the body are not fetched.
			xdoc.XmlResolver = null;
			xdoc.Load(new StringReader(response));
			BroadSoftResponse resp = null;

			// The root element name picks the subclass, which then parses itself:
			// SubscribeResponse, Event, or the base type for anything else.
			switch (xdoc.DocumentElement.Name)
			{
				case "SubscribeResponse": resp = new SubscribeResponse(); break;
				case "Event": resp = new PhoneEvent(); break;
				default: resp = new BroadSoftResponse(); break;
			}

			resp.Parse(xdoc);
			// The status is set after Parse, so parsing cannot overwrite it.
			resp.StatusCode = statusCode;

			return resp;
		}

		protected BroadSoftResponse ExecuteRequest(HttpWebRequest request, string body = null)
		{
			// We want to force authentication headers.
			GenerateAuth(request);

			// Set some reasonable boundaries to wait until[fail]
			request.Timeout = 10000;
			// Redirects are handled below rather than by the framework, and the timeout above of
			// 10000 ms is 10 seconds per request.
			request.AllowAutoRedirect = false;
			WriteBody(request, body);

			// response to execute the request
			var httpResponse = (HttpWebResponse)request.GetResponse();
			if (httpResponse.StatusCode == HttpStatusCode.MovedPermanently
				|| httpResponse.StatusCode == HttpStatusCode.Found)
			{
				// At most one redirect is followed. A relative Location resolves against the
				// original URI, the same method is kept, and the body is written again to the new
				// request.
				var location = new Uri(request.RequestUri, httpResponse.Headers["Location"]);
				httpResponse.Close();
				var redirectedRequest = (HttpWebRequest)WebRequest.Create(location);
				redirectedRequest.Method = request.Method;

				// Credentials only go along when the redirect stays on the same scheme, host and port.
				if (Uri.Compare(location, request.RequestUri, UriComponents.SchemeAndServer, UriFormat.Unescaped, StringComparison.OrdinalIgnoreCase) == 0)
					GenerateAuth(redirectedRequest);
				WriteBody(redirectedRequest, body);
				httpResponse = (HttpWebResponse)redirectedRequest.GetResponse();
			}

			var status = httpResponse.StatusCode;
			string responseBody = null;

			using (var sr = new StreamReader(httpResponse.GetResponseStream()))
			{
				responseBody = sr.ReadToEnd();
				httpResponse.Close();
				sr.Close();
			}

			// there is no response returned content for the initate request.

			return ParseResponse(status, responseBody);
		}

		protected BroadSoftResponse ExecuteRequest(string action, string method, params Tuple<string, string>[] arguments)
		{
			// Example: host h, port 443, user u, action "new" and the argument (address, "555
			// 1234") give ".../user/u/calls/new?address=555%201234". Values are escaped but names
			// are not, and a null value becomes empty.
			string url = string.Format(ServiceRoot, this.ServerHost, this.ServerPort, this.Username, action);

			if (arguments.Length > 0)
			{
				var sb = new StringBuilder(url).Append("?");
				string seperator = "";

				foreach (var arg in arguments)
				{
					sb.Append(string.Format("{0}{1}={2}", seperator, arg.Item1, Uri.EscapeDataString(arg.Item2 ?? "")));
					seperator = "&";
				}

				url = sb.ToString();
			}

			var request = (HttpWebRequest)WebRequest.Create(url);
			request.Method = method;

			return ExecuteRequest(request);
		}

		// The body goes last: headers can't change once the request stream is written.
		private static void WriteBody(HttpWebRequest request, string body)
		{
			// A null body leaves the request stream unopened, as with InitiateCall and
			// TerminateSubscription.
			if (body == null) return;
			using (var sw = new StreamWriter(request.GetRequestStream()))
				sw.Write(body);
		}

		private void GenerateAuth(HttpWebRequest wr)
		{
			// Username and password are joined as "user:pass" and ASCII-encoded, so any non-ASCII
			// character becomes '?' before Base64 encoding.
			wr.Headers.Add(
				"Authorization", string.Format(
				"Basic {0}", Convert.ToBase64String(Encoding.ASCII.GetBytes(string.Format("{0}:{1}", this.Username, this.Password))))
			);
		}

		private string GetUrl(BroadsoftUrls url, params string[] parameters)
		{
			string root = string.Format(broadsoftUrlStrings[BroadsoftUrls.Root], this.ServerHost, this.ServerPort);

			// The formatted root is placed before the caller's values, so Subscribe for user u
			// yields the root followed by "user/u".
			return string.Format(broadsoftUrlStrings[url], (new string[] { root }).Concat(parameters).ToArray());
		}

		public bool Subscribe(string target = null)
		{
			// An empty target subscribes the client's own Username.
			var request = WebRequest.Create(GetUrl(BroadsoftUrls.Subscribe, string.IsNullOrEmpty(target) ? this.Username : target));
			request.Method = "POST";

			// Please note the use of tabs and line feeds.
			// Broadsoft seems to have issues processing those
			// request.
			var resp = ExecuteRequest((HttpWebRequest)request, string.Format(
					@"<Subscribe xmlns=""http://schema.broadsoft.com/xsi-events"">
					<event>Basic Call</event>
					<contact transport=""http"">
						<uri>{0}</uri>
					</contact>
					<expires>{1}</expires>
					<applicationId>http://www.solsarix.com/broadsoft/</applicationId>
				</Subscribe>", this.CallbackUrl, this.SubscriptionTimeout));

			// An empty body or any other root element returns false and leaves SubscriptionID as
			// it was; on success the server's expiry replaces the requested SubscriptionTimeout.
			if (resp is SubscribeResponse)
			{
				var subResp = resp as SubscribeResponse;
				this.SubscriptionID = subResp.SubscriptionID;
				this.SubscriptionTimeout = subResp.ExpirationMS;
				return true;
			}

			return false;
		}

		public void TerminateSubscription()
		{
			// Does nothing until a successful Subscribe has stored an ID.
			if (string.IsNullOrEmpty(this.SubscriptionID)) return;

			var req = (HttpWebRequest)WebRequest.Create(this.GetUrl(BroadsoftUrls.Subscription, this.SubscriptionID));
			req.Method = "DELETE";

			ExecuteRequest(req);
		}
	}
}
