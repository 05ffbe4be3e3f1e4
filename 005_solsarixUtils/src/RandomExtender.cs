/*
 * Extends Random to make random ASCII strings. By default the characters are printable, codes 32
 * to 126; on request any code from 0 to 127 is used. The overload without a length picks one from
 * 16 to 256.
 */
using System;
using System.Text;

namespace solsarix.Utils
{
	public static class RandomExtender
	{
	    public static string NextString(this Random r, int length, bool includeNonPrintableAsciiSymbols = false){
            var bytes = new byte[length];
	        for (int i = 0; i < bytes.Length; i++)
	            bytes[i] = includeNonPrintableAsciiSymbols ? (byte)r.Next(0, 128) : (byte)r.Next(32, 127);
            return new ASCIIEncoding().GetString(bytes);
	    }
        public static string NextString(this Random r, bool includeNonPrintableAsciiSymbols = false) {
            return NextString(r, r.Next(16, 257), includeNonPrintableAsciiSymbols);
	    }
	}
}
