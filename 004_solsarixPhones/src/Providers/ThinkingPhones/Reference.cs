using System.Web.Services;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace solsarix.Phones.Providers.ThinkingPhones {
    using System.Xml.Serialization;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void simplePlaceCallCompletedEventHandler(object sender, simplePlaceCallCompletedEventArgs e);
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.7.3056.0")]
    public delegate void simplePlaceCallWithCallbackCompletedEventHandler(object sender, simplePlaceCallWithCallbackCompletedEventArgs e);
}
