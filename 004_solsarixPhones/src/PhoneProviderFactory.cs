using System;
using System.Threading.Tasks;
using System.Runtime.Remoting;


namespace solsarix.Phones
{
    public class PhoneException : Exception
    {
        public PhoneException(string message) : base(message) { }
        public PhoneException(string message, Exception inner) : base(message, inner) { }
    }

    public class CallInfo
    {
        public string PhoneNumber { get; set; }
        public string DestinationNumber { get; set; }

        public CallInfo() { }
    }

    public class PhoneProviderFactory : IPhoneProviderFactory
    {
        // the type passed in should strictly be the type name
        public IPhoneProvider CreateProvider(string type)
        {
            // type must be the namespace-qualified name, e.g.
            // "solsarix.Phones.Providers.NoneProvider", of a public IPhoneProvider type with a
            // parameterless constructor, or creation or the cast throws.
            return (IPhoneProvider)Activator.CreateInstance("solsarix.Phones", type).Unwrap();
        }
    }
}
