/*
 * Adapts BroadSoftClient to IPhoneProvider. Initialize builds the client from the property map,
 * and InitiateCall delegates to it, turning a false result into PhoneException. Listening is
 * unsupported, and incoming-call handlers are discarded.
 */
using System;
using System.Collections.Generic;
using solsarix.Phones;

namespace solsarix.Phones.Providers.BroadSoft
{
	public class BroadSoftProvider : IPhoneProvider
	{
		BroadSoftClient client;

		#region [ IPhoneProvider Properties ]
			public string ServerHost { get; set; }
			public int ServerPort { get; set; }

			/// <summary>
			/// The empty accessors drop every subscriber, so this event can never fire.
			/// </summary>
			public event IncomingCallHandler OnIncomingCall
			{
				add { }
				remove { }
			}

			public bool CanServerDial
			{
				get { return true; }
			}

			public bool CanLocalDial
			{
				get { return true; }
			}

			public bool CanAccept
			{
				get { return false; }
			}
		#endregion

		public void Initialize(Dictionary<string, string> properties)
		{
			if (!properties.ContainsKey("ServerHost") || string.IsNullOrWhiteSpace(properties["ServerHost"]))
				throw new InvalidOperationException("ServerHost property is required.");

			// The port defaults to 443 when absent or blank, and a non-numeric value throws
			// FormatException; a missing username or password key makes the indexer throw
			// KeyNotFoundException.
			if (properties.ContainsKey("ServerPort") && !string.IsNullOrWhiteSpace(properties["ServerPort"]))
				client = new BroadSoftClient(properties["ServerHost"], int.Parse(properties["ServerPort"]));
			else
				client = new BroadSoftClient(properties["ServerHost"], 443);

			client.Username = properties["username"];
			client.Password = properties["password"];
		}

		public void InitiateCall(string phoneNumber)
		{
			// Initialize must run first, because only it sets the client field.
			if (client == null) throw new InvalidOperationException("Provider not yet initialized.");
			if (!client.InitiateCall(phoneNumber))
				throw new PhoneException("The BroadSoft server did not place the call.");
		}

		public void BeginListenForCall()
		{
			throw new NotSupportedException();
		}

		public void EndListenForCall()
		{
			throw new NotSupportedException();
		}


		#region IDisposable Members

		public void Dispose() { }

		#endregion
	}
}
