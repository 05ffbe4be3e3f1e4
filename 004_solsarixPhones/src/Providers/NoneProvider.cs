/*
 * Implements IPhoneProvider as a provider with no calling. Every capability flag is false,
 * Initialize and Dispose do nothing, and the three call methods throw NotImplementedException, so
 * callers must check the flags before calling them.
 */
using System;
using System.Collections.Generic;

namespace solsarix.Phones.Providers
{
    public class NoneProvider : IPhoneProvider
    {
        /// <summary>
        /// Handlers are discarded, so this event is never raised.
        /// </summary>
        public event IncomingCallHandler OnIncomingCall { add { } remove { } }
        public bool CanServerDial { get { return false; } }
        public bool CanLocalDial { get { return false; } }
        public bool CanAccept { get { return false; } }

        public void Initialize(Dictionary<string, string> properties) { }
        public void InitiateCall(string phoneNumber) { throw new NotImplementedException(); }
        public void BeginListenForCall() { throw new NotImplementedException(); }
        public void EndListenForCall() { throw new NotImplementedException(); }

        public void Dispose() { }
    }
}
