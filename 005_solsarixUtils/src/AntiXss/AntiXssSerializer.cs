/*
 * Json.NET converter that runs incoming strings, and string arrays or lists, through FixXss during
 * deserialization, using the Mode and RemoveStyling set in the constructor. Writing is switched
 * off through CanWrite, so serialization falls back to Json.NET's default handling and WriteJson
 * is not called.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace solsarix.Utils.AntiXss
{
	public class AntiXssSerializer : JsonConverter
	{
		public AntiXssSerializer (FixXssMode mode, bool removeStyling)
		{
			Mode = mode;
			RemoveStyling = removeStyling;
		}

		public FixXssMode Mode { get; set; }
		public bool RemoveStyling { get; set; }

		public override bool CanConvert(Type objectType)
       		=> objectType == typeof(string) || objectType.GetInterfaces().Any(t => t == typeof(IEnumerable<string>));

		public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
		{
			if (objectType == typeof(string))
			{
				return reader.Value?.ToString().FixXss(Mode, RemoveStyling);
			}

			//If the objectType is an array of strings or is a list 
			if (objectType.GetInterfaces().Any(t => t == typeof(IEnumerable<string>)))
			{
				if (reader.TokenType != JsonToken.Null)
				{
					var strs = JArray.Load(reader).ToObject<string[]>();
					// An empty JSON array comes back as null, not as an empty collection.
					if (strs == null || strs.Length == 0)
					{
						return null;
					}

					var fixeds = strs.Select(v => v.FixXss(Mode, RemoveStyling));

					// Targets such as string[], IEnumerable<string> or IList<string> get an array,
					// while a List<string> target gets a list.
					if (objectType.IsAssignableFrom(typeof(string[])))
					{
						return fixeds.ToArray();
					}

					return fixeds.ToList();
				}
			}

			return null;
		}


		public override bool CanWrite => false;
		
		public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
		{
			throw new NotSupportedException();
		}
	}
}
