// Stand-in for the Avaya AE Services DMCC .NET SDK (Avaya.ApplicationEnablement.DMCC), which is
// not served here: only the members solsarix.Phones' AvayaProvider names. There is no AE Services
// server behind it; a reconnect answers with the session it was asked to resume.
using System;

namespace Avaya.ApplicationEnablement.DMCC
{
	public interface IServiceProvider
	{
		event EventHandler<ServiceProvider.StartApplicationSessionResponseArgs> OnStartApplicationSessionResponse;
		event EventHandler<ServiceProvider.ServerConnectionDownEventArgs> OnServerConnectionDownEvent;
	}

	public class ServiceProvider : IServiceProvider
	{
		public event EventHandler<StartApplicationSessionResponseArgs> OnStartApplicationSessionResponse;
		public event EventHandler<ServerConnectionDownEventArgs> OnServerConnectionDownEvent;

		public void Reconnect(string sessionId, object userState)
		{
			var handler = OnStartApplicationSessionResponse;
			if (handler != null)
				handler(this, new StartApplicationSessionResponseArgs(sessionId, string.IsNullOrEmpty(sessionId) ? "No session to resume." : null));
		}

		public class StartApplicationSessionResponseArgs : EventArgs
		{
			public StartApplicationSessionResponseArgs(string sessionId, string error) { getSessionId = sessionId; getError = error; }
			public string getSessionId { get; private set; }
			public string getError { get; private set; }
		}

		public class ServerConnectionDownEventArgs : EventArgs
		{
			public ServerConnectionDownEventArgs(ServiceProvider provider) { getServiceProvider = provider; }
			public ServiceProvider getServiceProvider { get; private set; }
		}

		public class MissedAtLeastOneKeepAliveEventArgs : EventArgs
		{
		}
	}
}
