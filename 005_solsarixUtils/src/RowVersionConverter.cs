/*
 * Converts between an 8-byte big-endian array and a ulong, reversing the bytes on little-endian
 * machines. Example: {0,0,0,0,0,0,1,0} maps to 256 and back.
 */
using System;
using System.Linq;
using System.Text;

namespace solsarix.Utils
{
    public static class RowVersionConverter
    {
        public static ulong ToULong(this byte[] data)
        {
            return BitConverter.ToUInt64(BitConverter.IsLittleEndian ? data.Reverse().ToArray() : data.ToArray(), 0);
        }

        public static byte[] ToBytes(this ulong data)
        {
            return BitConverter.IsLittleEndian ? BitConverter.GetBytes(data).Reverse().ToArray() : BitConverter.GetBytes(data);
        }
    }
}
