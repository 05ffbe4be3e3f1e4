using System;

namespace solsarix.Phones
{
	/// <summary>
	/// Factory for creating IPhoneProvider instances.  Use
	/// an instance of a factory implementation to create your provider
	/// types.
	/// </summary>
	public interface IPhoneProviderFactory
	{
		/// <summary>
		/// Returns a new IPhoneProvider requested.
		/// </summary>
		/// <param name="type">Type of PhoneProvider requested ('Shoretel 11', 'Avaya 6.1', 'M5', 'Broadsoft', etc)</param>
		/// <returns></returns>
		IPhoneProvider CreateProvider(string type);
	}
}
