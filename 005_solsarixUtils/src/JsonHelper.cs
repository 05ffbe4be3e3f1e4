/*
 * Tells whether a JSON token is a scalar: true for Boolean, Integer, Float, String and Guid
 * tokens, and false for all others, including Null.
 */
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace solsarix.Utils
{
    public static class JsonHelper
    {
        public static bool IsPrimitiveJson(JToken obj)
        {
            return !(obj.Type != JTokenType.Boolean
                     && obj.Type != JTokenType.Integer
                     && obj.Type != JTokenType.Float
                     && obj.Type != JTokenType.String)
                    || obj.Type == JTokenType.Guid;
        }
    }
}
