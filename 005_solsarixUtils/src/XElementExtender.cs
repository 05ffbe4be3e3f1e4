using System;
using System.Linq;
using System.Xml.Linq;

namespace solsarix.Utils
{
    public static class XElementExtender
    {
        /// <summary>
        /// Returns the value typecasted to <typeparamref name="T"/>
        /// </summary>
        /// <typeparam name="T">Type</typeparam>
        /// <param name="element">XML Element</param>
        /// <param name="attributeName">Attribute name</param>
        /// <returns>typecasted  <typeparamref name="T"/> value</returns>
        public static T GetAttributeValue<T>(
            this XElement element,
            string attributeName,
            T defaultValue = default(T)) {

            XAttribute attributeValue = element.Attribute(attributeName);

            if (attributeValue == null)
            {
                return defaultValue;
            }

            try
            {
                // if type is nullable
                if (typeof (T).IsGenericType && !typeof (T).GetGenericArguments().First().IsEnum)
                    return
                        (T) Convert.ChangeType(
                            attributeValue.Value, typeof (T).GetGenericArguments().First());

                // if type is enum
                if ((Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T)).IsEnum)
                    return
                        (T)Enum.Parse(Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T), attributeValue.Value, true);

                // for all other types
                return
                        (T)Convert.ChangeType(attributeValue.Value, typeof(T));
            }
            catch
            {
                return defaultValue;
            }
        }
    }
}
