/*
 * Defines the contract each softphone provider meets: Initialize takes the configuration map
 * first, the capability flags tell callers whether server dialing, local dialing and answer
 * notifications apply, and incoming calls arrive through OnIncomingCall between BeginListenForCall
 * and EndListenForCall. Providers are IDisposable, so their owners dispose them when done.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace solsarix.Phones
{
	/// <summary>
	/// Handlers receive the raising provider as well as the call, so one handler can serve several
	/// providers and still tell them apart.
	/// </summary>
	public delegate void IncomingCallHandler(IPhoneProvider provider, CallInfo call);

	/// <summary>
	/// Sofphones which wish to participate in the phone call functionality shall
	/// implement this interface
	/// </summary>
	public interface IPhoneProvider : IDisposable
	{
		/// <summary>
		/// Generic Event that Softphone can rely upon when calling ListenForCall
		/// </summary>
		event IncomingCallHandler OnIncomingCall;

		/// <summary>
		/// Returns whether or not the softphone CAN support server initated
		/// calls
		/// </summary>
		bool CanServerDial { get; }

		/// <summary>
		/// Returns whether or not the softphone CAN support local agent dialing
		/// </summary>
		bool CanLocalDial { get; }

		/// <summary>
		/// Returns whether or not the softphone provider can notify us of events
		/// surrounding the answering of a phone
		/// </summary>
		bool CanAccept { get; }

		/// <summary>
		/// Configuration properties that can be read from
		/// inside the softphone.
		/// </summary>
		/// <param name="properties"></param>
		void Initialize(Dictionary<string, string> properties);

		/// <summary>
		/// Initiates a phone call via an agent desktop softphone.
		/// </summary>
		/// <param name="phoneNumber"></param>
		void InitiateCall(string phoneNumber);

		/// <summary>
		/// Call BeginListenForCall when the phone has logged in, and
		/// needs to prepare itself for notification of incoming calls.
		/// </summary>
		void BeginListenForCall();

		/// <summary>
		/// Call when the phone has logged out, and needs to stop
		/// listening for calls.
		/// </summary>
		void EndListenForCall();
	}
}
