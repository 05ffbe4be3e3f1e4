/*
 * Holds connection settings for an AES server and manages a DMCC ServiceProvider. Initialize reads
 * credentials and options from the property map. CreateServiceProvider builds the provider once
 * and wires its session-response and connection-down events. The session-response handler stores
 * the session ID that the connection-down handler later passes to Reconnect. Dialing and call
 * listening throw NotSupportedException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Avaya.ApplicationEnablement.DMCC;
using solsarix.Phones;
using solsarix.Phones.Extensions;

namespace solsarix.Phones.Providers.Avaya
{
	public class AvayaProvider : IPhoneProvider
	{
        /// <summary>
        /// Shared by CreateServiceProvider and the session handlers; null means none has been built
        /// yet or the last session start reported an error.
        /// </summary>
        protected global::Avaya.ApplicationEnablement.DMCC.IServiceProvider serviceProvider;

        #region [ Avaya-Specific Properties ]
            private string username { get; set; }

            private string password { get; set; }

            private string aesusername { get; set; }

            private string aespassword { get; set; }

            private string aeshostname { get; set; }

            private int aesport { get; set; }

            private bool useSSL { get; set; }

            private bool allowCertificateMismatch { get; set; }
        #endregion

        #region [ Events ]
            public event IncomingCallHandler OnIncomingCall;
        #endregion

		#region [ IPhoneProvider Properties ]
			public bool CanServerDial
			{
				get { return true; }
			}

			public bool CanLocalDial
			{
				get { return false; }
			}

			public bool CanAccept
			{
				get { return true; }
			}
		#endregion

        // SessionID from AES determined when a session
		// is initiated.
		private string sessionID { get; set; }


        #region [ Methods ]

            public void Initialize(Dictionary<string, string> properties)
            {
                // Required keys are checked in this order, and the first missing or empty one
                // throws ArgumentException; fields for keys checked earlier are already assigned
                // by then.
                if (!properties.DoIfSet("username", e => username = e))
                    throw new ArgumentException("username is required.");

                if (!properties.DoIfSet("password", e => password = e))
                    throw new ArgumentException("password is required.");

                if (!properties.DoIfSet("AESUsername", e => aesusername = e))
                    throw new ArgumentException("AESUsername is required.");

                if (!properties.DoIfSet("AESPassword", e => aespassword = e))
                    throw new ArgumentException("AESPassword is required.");

                if (!properties.DoIfSet("AESHostname", e => aeshostname = e))
                    throw new ArgumentException("AESHostname is required.");

                // Optional keys fall back only when absent or empty: port 4721, no SSL,
                // certificate mismatch allowed. A present but malformed value, such as AESPort
                // "abc", makes int.Parse or bool.Parse throw FormatException.
                if (!properties.DoIfSet("AESPort", e => aesport = int.Parse(e)))
                    aesport = 4721;

                if (!properties.DoIfSet("UseSSL", e => useSSL = bool.Parse(e)))
                    useSSL = false;

                if (!properties.DoIfSet("AllowCertificateMismatch", e => allowCertificateMismatch = bool.Parse(e)))
                    allowCertificateMismatch = true;
            }

            /// <summary>
            /// Always throws, in line with CanLocalDial returning false.
            /// </summary>
            public void InitiateCall(string phoneNumber)
            {
                throw new NotSupportedException();
            }

            /// <summary>
            /// Builds the provider only while the field is null, so the handlers are attached once
            /// per instance; an error in the session response nulls the field, and the next call
            /// here builds a fresh one.
            /// </summary>
            protected void CreateServiceProvider()
            {
                if (serviceProvider == null)
                {
                    serviceProvider = new global::Avaya.ApplicationEnablement.DMCC.ServiceProvider();
                    serviceProvider.OnStartApplicationSessionResponse += serviceProvider_OnStartApplicationSessionResponse;
                    serviceProvider.OnServerConnectionDownEvent += serviceProvider_OnServerConnectionDownEvent;
                }
            }

            #region [ Service Provider Events ]
                private void serviceProvider_OnMissedAtLeastOneKeepAliveEvent(object sender, ServiceProvider.MissedAtLeastOneKeepAliveEventArgs e)
                {
                }

                private void serviceProvider_OnServerConnectionDownEvent(object sender, ServiceProvider.ServerConnectionDownEventArgs e)
                {
                    // Reuses the session ID kept from the last successful session response; before
                    // any such response it is still null.
                    e.getServiceProvider.Reconnect(sessionID, null);
                }

                private void serviceProvider_OnStartApplicationSessionResponse(object sender, ServiceProvider.StartApplicationSessionResponseArgs e)
                {
                    // A non-blank error clears both the provider and the session ID before
                    // throwing PhoneException, so neither CreateServiceProvider nor the reconnect
                    // handler reuses the failed session.
                    if (!string.IsNullOrWhiteSpace(e.getError))
                    {
                        serviceProvider = null;
                        sessionID = null;
                        throw new PhoneException(e.getError);
                    }

                    sessionID = e.getSessionId;
                }
            #endregion

            #region [ Listen For Calls ]
                /// <summary>
                /// Both listening methods always throw, so nothing in this class ever raises
                /// OnIncomingCall.
                /// </summary>
                public void BeginListenForCall()
                {
                    throw new NotSupportedException();
                }

                public void EndListenForCall()
                {
                    throw new NotSupportedException();
                }
            #endregion

            #region [ Dispose ]
                public void Dispose()
                {
                }
            #endregion
        #endregion
    }
}
