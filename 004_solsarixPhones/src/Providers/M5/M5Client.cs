/*
 * Declares internal response, call-state and direction enums, a status-update delegate, and two
 * empty classes.
 */
namespace solsarix.Phones.Providers.M5
{
	internal enum ResponseType
	{
		Success,
		Error
	}

	internal enum CallState
	{
		Ringing,
		Pending,
		Holding,
		Connected,
		Deleted
	}

	internal enum CallDirection
	{
		Out,
		In
	}

	internal delegate void CallStatusUpdateHandler(M5Client client, M5StatusResponse statusResponse);

	internal class M5Client
	{
	}

	internal class M5StatusResponse
	{
	}
}
