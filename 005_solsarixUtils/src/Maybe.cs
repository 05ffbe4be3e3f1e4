using System.Collections.Generic;

namespace solsarix.Utils
{
	public static class Maybe
	{
		public class Error
		{
			public Error(params string[] messages)
			{
				Messages = messages;
			}

			public IEnumerable<string> Messages { get; }
		}
	}
}
