/*
 * Places outbound calls through a SOAP call-origination web service. Initialize creates the
 * service proxy and stores the service credentials and the user id. InitiateCall sends these with
 * the number in a simplePlaceCall request and turns any non-zero result code into a
 * PhoneException. Listening and Dispose do nothing.
 */
using System;
using System.Collections.Generic;
using System.Web;

namespace solsarix.Phones.Providers.ThinkingPhones
{
	public class ThinkingPhonesProvider : IPhoneProvider
	{
		private SimpleCallOriginationService thinkingPhonesService;
		private string serviceUsername;
		private string servicePassword;
		private string userUsername;
		
		public event IncomingCallHandler OnIncomingCall { add { } remove { } }
		public bool CanServerDial { get { return true; } }
		public bool CanLocalDial { get { return true; } }
		public bool CanAccept { get { return false; } }

		/// <summary>
		/// ServiceUsername and username must be present and non-empty, or ArgumentException is
		/// thrown. ServicePassword only has to exist as a key; if it is missing, the indexer throws
		/// KeyNotFoundException.
		/// </summary>
		public void Initialize(Dictionary<string, string> properties)
		{
			thinkingPhonesService = new SimpleCallOriginationService();
			
			if (!properties.ContainsKey("ServiceUsername") || string.IsNullOrEmpty(properties["ServiceUsername"]))
				throw new ArgumentException("ServiceUsername is required");
			serviceUsername = properties["ServiceUsername"];

			servicePassword = properties["ServicePassword"];

			if (!properties.ContainsKey("username") || string.IsNullOrEmpty(properties["username"]))
				throw new ArgumentException("username is required");
			userUsername = properties["username"];
		}

		public void InitiateCall(string phoneNumber)
		{
			// Initialize must run first; otherwise the proxy is null and this call throws.
			var request = new simplePlaceCall
			{
				wsUser = serviceUsername,
				wsPassword = servicePassword,
				uid = userUsername,
				number = phoneNumber
			};

			var response = thinkingPhonesService.simplePlaceCall(request);
			// Zero means success. Known codes map to fixed messages, and any other code, such as
			// 47, becomes "Unknown error 47".
			if (response.code != 0)
			{
				string message = string.Empty;
				switch (response.code)
				{
					case 41: message = "Web service user not found."; break;
					case 42: message = "Web service user not authorized."; break;
					case 43: message = "Anonymous access forbidden."; break;
					case 44: message = "Tenant security violation."; break;
					case 45: message = "Web service not authorized to invoke call on behalf of this user."; break;
					case 50: message = "Unkown error occurred. Please try again."; break;
					case 51: message = "Invalid web service user."; break;
					case 52: message = "Invalid phone number."; break;
					case 54: message = "You are not currently authorized to use this service."; break;
					case 55: message = "No device found."; break;
					case 60: message = "Error creating phone call. Please try again."; break;
					default: message = string.Format("Unknown error {0}", response.code); break;
				}

				throw new PhoneException(message);
			}
		}

		/// <summary>
		/// Unlike the other providers, this does nothing rather than throwing, though
		/// OnIncomingCall is never raised.
		/// </summary>
		public void BeginListenForCall()
		{
		}
		public void EndListenForCall()
		{
		}

		public void Dispose() { }
	}
}
