/*
 * Places calls through a PBX's JSON API over HTTPS. MakeCall first asks the server for the
 * caller's account id with a getMyInfo request, then sends a users.call request. Both go through
 * MakeRequest, which validates the request, POSTs a JSON envelope with Basic credentials and a
 * shared cookie container, and unwraps the typed response. The request classes supply the method
 * name and the parameter object, and the response classes map the JSON fields for Json.NET.
 */
using System;
using System.Web;
using System.Net;
using System.IO;
using Newtonsoft.Json;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace solsarix.Phones.Providers.Switchvox
{
	public class SwitchvoxClient
	{
		private string username;
		private string password;
		private string pbx;
		/// <summary>
		/// The credential is registered only for the /json URI, which is the same URI every request
		/// targets. The cookie container is reused, so cookies the server sets carry over between
		/// calls.
		/// </summary>
		private CredentialCache credentialCache = new CredentialCache(); 
		private CookieContainer cookieContainer = new CookieContainer();

		public SwitchvoxClient(string username, string password, string pbxAddress)
		{
			this.username = username;
			this.password = password;
			pbx = pbxAddress;
			credentialCache.Add(new Uri(string.Format("https://{0}/json", pbx)), "Basic", new NetworkCredential(this.username, this.password));
		}

		private HttpWebRequest GetAuthenticatedRequest()
		{
			var request = (HttpWebRequest)WebRequest.Create(string.Format("https://{0}/json", pbx));
			request.Credentials = credentialCache;

			// After the first successful authentication, later requests to this URI send the
			// Authorization header up front instead of waiting for a challenge.
			request.PreAuthenticate = true;

			request.CookieContainer = cookieContainer;

			return request;
		}

		/// <summary>
		/// Returns null without contacting the server when Validate fails. Otherwise it returns the
		/// deserialized response, or throws when the server's errors object is present.
		/// </summary>
		private SwitchvoxResponse<TResponse> MakeRequest<TResponse>(SwitchvoxRequest request) 
		{
			if (!request.Validate())
				return null;
			var webRequest = GetAuthenticatedRequest();

			webRequest.Method = "POST";

			var requestWriter = new StreamWriter(webRequest.GetRequestStream());

			//Message format:
			//{"request" : {"method" : "switchvox.users.call", "parameters" : {"dial_first":"100","dial_second":"5550100","account_id":1}}}
			var switchvoxRequest = new { request = new { method = request.Method, parameters = request.Parameters } };

			requestWriter.Write(JsonConvert.SerializeObject(switchvoxRequest));
			// Closing the writer flushes the JSON and closes the request stream, which must happen
			// before GetResponse sends the request.
			requestWriter.Close();


			var response = webRequest.GetResponse();

			using (var responseReader = new StreamReader(response.GetResponseStream()))
			{
				var jsonResponse = responseReader.ReadToEnd();

				// The anonymous template makes Json.NET read the top-level "response" property, so
				// {"response":{"result":{...}}} yields Result typed as TResponse.
				var switchvoxResponse = JsonConvert.DeserializeAnonymousType(jsonResponse, new { response =  new SwitchvoxResponse<TResponse>() });

				if (switchvoxResponse.response.Error != null)
					throw new Exception(switchvoxResponse.response.Error.Error.Message);

				return switchvoxResponse.response;
			}
		}

		/// <summary>
		/// Makes a getMyInfo round trip and reads result.extension.account_id. The value is not
		/// cached, so each MakeCall issues two requests.
		/// </summary>
		protected string GetAccountID()
		{
			var request = new SwitchvoxGetInfoRequest();
			var response = MakeRequest<SwitchvoxGetInfoResponse>(request);
			return response.Result.Extension.AccountID;
		}

		/// <summary>
		/// source becomes dial_first and destination becomes dial_second. A null timeout is left
		/// out of the JSON.
		/// </summary>
		public void MakeCall(string source, string destination, int? timeout = null)
		{
			var request = new SwitchvoxCallRequest();
			request.Parameters = new SwitchvoxCallRequestParameters
			{
				AccountID = GetAccountID(),
				DialFirst = source,
				DialSecond = destination,
				Timeout = timeout
			};

			MakeRequest<SwitchvoxCallResponse>(request);
		}
	}

	internal abstract class SwitchvoxRequest
	{
		public abstract bool Validate();

		public virtual string Method { get; protected set; }
		public object Parameters { get; protected set; }
	}
	/// <summary>
	/// This typed Parameters hides the object-typed one but stores into the same base property.
	/// That lets MakeRequest, which only sees SwitchvoxRequest, serialize it.
	/// </summary>
	internal abstract class SwitchvoxRequest<TParams> : SwitchvoxRequest
	{
		public new TParams Parameters { get { return (TParams)base.Parameters; } set { base.Parameters = value; } }
	}

	#region Request and Response objects
	public class SwitchvoxCallRequestParameters
	{
		[JsonProperty("dial_first")]
		public string DialFirst { get; set; }

		[JsonProperty("dial_second")]
		public string DialSecond { get; set; }

		/// <summary>
		/// Ignored when null, so account_id, caller_id_name and timeout appear only when set.
		/// dial_first and dial_second are always written, as null if unset.
		/// </summary>
		[JsonProperty("account_id", NullValueHandling = NullValueHandling.Ignore)]
		public string AccountID { get; set; }

		[JsonProperty("caller_id_name", NullValueHandling = NullValueHandling.Ignore)]
		public string CallerIDName { get; set; }

		[JsonProperty("timeout", NullValueHandling = NullValueHandling.Ignore)]
		public int? Timeout { get; set; }
	}
	internal class SwitchvoxCallRequest : SwitchvoxRequest<SwitchvoxCallRequestParameters>
	{
		public override string Method
		{
			get
			{
				return "switchvox.users.call";
			}
		}

		/// <summary>
		/// All three fields must be non-blank. Parameters must already be assigned, or this throws.
		/// </summary>
		public override bool Validate()
		{
			if (string.IsNullOrWhiteSpace(Parameters.DialFirst))
				return false;
			if (string.IsNullOrWhiteSpace(Parameters.DialSecond))
				return false;
			if (string.IsNullOrWhiteSpace(Parameters.AccountID))
				return false;

			return true;
		}
	}
	internal class SwitchvoxResponse<TResponse>
	{
		[JsonProperty("method")]
		public string Method { get; set; }

		[JsonIgnore]
		public bool Succeeded { get; protected set; }

		[JsonProperty("result")]
		public TResponse Result { get; set; }

		/// <summary>
		/// MakeRequest treats any non-null errors object as failure and throws with
		/// errors.error.message.
		/// </summary>
		[JsonProperty("errors")]
		public SwitchvoxErrorResponse Error { get; set; }
	}

	internal class SwitchvoxErrorResponse
	{
		[JsonProperty("error")]
		public SwitchvoxError Error { get; set; }

		public class SwitchvoxError
		{
			[JsonProperty("message")]
			public string Message { get; set; }
			[JsonProperty("code")]
			public int Code { get; set; }
		}

	}

	internal class SwitchvoxCallResponse
	{
		[JsonProperty("call_info")]
		public SwitchvoxCallInfo CallInfo { get; set; }

		public class SwitchvoxCallInfo
		{
			[JsonProperty("dialed_first")]
			public string DialedFirst { get; set; }
			[JsonProperty("dialed_second")]
			public string DialedSecond { get; set; }
		}
	}

	internal class SwitchvoxGetInfoResponse
	{
		[JsonProperty("extension")]
		public SwitchvoxExtension Extension { get; set; }

		public class SwitchvoxExtension
		{
			[JsonProperty("account_id")]
			public string AccountID { get; set; }
		}
	}

	/// <summary>
	/// Serializes as an empty JSON object, so getMyInfo sends "parameters": {}.
	/// </summary>
	class EmptyRequestParameters {
	}
	class SwitchvoxGetInfoRequest : SwitchvoxRequest<EmptyRequestParameters>
	{
		public SwitchvoxGetInfoRequest() { Parameters = new EmptyRequestParameters(); }
		public override string Method
		{
			get
			{
				return "switchvox.users.getMyInfo";
			}
		}

		public override bool Validate()
		{
			return true;
		}
	}
	#endregion
}
