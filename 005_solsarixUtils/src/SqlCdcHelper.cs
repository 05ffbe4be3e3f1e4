/*
 * Converts SQL Server change data capture values between their forms. Column update masks move
 * between hex strings and BitArrays. Log sequence numbers (LSNs) move between colon-separated log
 * text, hex strings, byte arrays and decimals. GetHexInt and GetHexChar handle single digits for
 * ToByteArray and ToHexString.
 */
using System;
using System.Collections;
using System.Linq;
using System.Text.RegularExpressions;

namespace solsarix.Utils
{
    public static class SqlCdcHelper
    {
        public static BitArray ToBitArrayUpdateMask(this string hexStringUpdateMask)
        {
            var hexString = hexStringUpdateMask.StartsWith("0x") ? hexStringUpdateMask.Substring(2) : hexStringUpdateMask;
            // Each hex digit becomes four bits, most significant first. The whole sequence is then
            // reversed, so index 0 is the lowest bit of the last digit. Example: "0x0A" gives
            // eight bits with bits 1 and 3 set. A non-hex character makes Convert.ToInt32 throw
            // FormatException.
            var bits = hexString
                .SelectMany(c => Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0'))
                .Select(c => c == '1')
                .Reverse()
                .ToArray();
            return new BitArray(bits);
        }

        public static string ToHexStringUpdateMask(this BitArray bitArrayUpdateMask)
        {
            var hexString = new char[(int)Math.Ceiling(bitArrayUpdateMask.Count / 4.0)];

            var val = 0;
            var firstNonZeroHexDigitIdx = hexString.Length;
            for (var i = 0; i < bitArrayUpdateMask.Count; i++)
            {
                // Bits are taken four at a time from index 0. Each full group, or the final
                // partial group, becomes one hex digit, written from the right end of the array.
                var bitStep = i % 4;
                if (bitArrayUpdateMask[i])
                    val += 1 << bitStep;

                if (bitStep == 3 || i == bitArrayUpdateMask.Count - 1)
                {
                    var hexStringIdx = hexString.Length - 1 - i / 4;
                    hexString[hexStringIdx] = val.ToString("X")[0];
                    if (val > 0)
                        firstNonZeroHexDigitIdx = hexStringIdx;
                    val = 0;
                }
            }

            // Leading zero digits are dropped, and one '0' is added back when an odd count
            // remains. Example: bits 1 and 3 of eight give "0A" and then "0x0A". A mask with no
            // bits set gives "0x".
            var prefix = (hexString.Length - firstNonZeroHexDigitIdx) % 2 == 1 ? new[] { '0', 'x', '0' } : new[] { '0', 'x' };

            return new string(prefix.Concat(hexString.Skip(firstNonZeroHexDigitIdx)).ToArray());
        }

        public static string ToHexStringLsnFormat(this string logFormatLsn)
        {
            // Removes NUL characters and colons, so "0000001a:00000100:0003" becomes
            // "0x0000001a000001000003".
            return "0x" + logFormatLsn.Replace("\0", "").Replace(":", "");
        }

        public static string ToLogLsnFormat(this string hexFormatLsn)
        {
            var lsn = hexFormatLsn.StartsWith("0x") ? hexFormatLsn.Substring(2) : hexFormatLsn;
            // Needs at least 16 characters after the prefix. The first two groups take eight
            // characters each, and the rest forms the third.
            return lsn.Substring(0, 8) + ":" + lsn.Substring(8, 8) + ":" + lsn.Substring(16);
        }

        public static byte[] ToByteArray(this string hexString)
        {
            // Accepts an optional 0x or 0X followed only by hex digits, with an even total length,
            // so the input holds whole bytes. Example: "0x1A2B" gives {0x1A, 0x2B}.
            if (!Regex.IsMatch(hexString, @"\A\b(0[xX])?[0-9a-fA-F]+\b\z") || hexString.Length % 2 == 1)
            {
                throw new FormatException("Provided argument is not a valid hexadecimal string.");
            }

            var prefix = hexString.StartsWith("0x", StringComparison.OrdinalIgnoreCase) ? 2 : 0;

            var numBytes = (hexString.Length - prefix) >> 1;
            var bytes = new byte[numBytes];

            for (int i = 0; i < numBytes; i++)
            {
                var hexOffsetIdx = (i << 1) + prefix;
                bytes[i] = (byte)((GetHexInt(hexString[hexOffsetIdx]) << 4) + (GetHexInt(hexString[hexOffsetIdx + 1])));
            }
            return bytes;
        }


        private static int GetHexInt(char value)
        {
            var intValue = (int)value;
            // Valid only for hex digits: '0'-'9' subtract 48, 'A'-'F' subtract 55 and 'a'-'f'
            // subtract 87. For example, 'B' (66) gives 11.
            return intValue - (intValue < 58 ? 48 : (intValue < 97 ? 55 : 87));
        }


        private static char GetHexChar(int value)
        {
            if (value < 10)
            {
                return (char)(value + '0');
            }
            else
            {
                return (char)(value - 10 + 'A');
            }
        }

        public static String ToHexString(this byte[] value, int startIndex, int length)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            // Rejects a negative start or a start past the end. Start 0 is allowed even then, so
            // an empty array with length 0 gets through.
            if ((startIndex < 0) || ((startIndex >= value.Length) && (startIndex > 0)))
            {
                throw new ArgumentOutOfRangeException("startIndex");
            }
            if (length < 0)
            {
                throw new ArgumentOutOfRangeException("length");
            }
            if (startIndex > value.Length - length)
            {
                throw new ArgumentException();
            }
            if (length == 0)
            {
                return string.Empty;
            }
            var charCount = (length * 2) + 2;
            var chars = new char[charCount];
            chars[0] = '0';
            chars[1] = 'x';
            var index = startIndex;
            for (int i = 2; i < charCount; i += 2)
            {
                byte current = value[index++];
                // Writes the high nibble, then the low nibble, in uppercase. For example, 0xAF
                // gives 'A' then 'F'.
                chars[i] = GetHexChar(current / 0x10);
                chars[i + 1] = GetHexChar(current % 0x10);
            }
            return new string(chars);
        }


        public static String ToHexString(this byte[] value)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }

            return ToHexString(value, 0, value.Length);
        }

        public static byte[] ToByteArrayLsn(this decimal lsn)
        {
            // Splits the decimal into three parts by powers of ten. Example: 25000000042000001
            // gives VLF 25, block offset 420 and slot 1.
            var vlfSequenceNumber = (long)Math.Floor(lsn / 1000000000000000);
            lsn -= (decimal)vlfSequenceNumber * 1000000000000000;
            var logBlockOffset = (long)Math.Floor(lsn / 100000);
            lsn -= (decimal)logBlockOffset * 100000;
            var slotNumber = (int)lsn;

            var lsnVlf = BitConverter.GetBytes(vlfSequenceNumber);
            var lsnBloc = BitConverter.GetBytes(logBlockOffset);
            var lsnSlt = BitConverter.GetBytes(slotNumber);

            // Builds ten bytes: four for the VLF number, four for the block offset and two for the
            // slot. On a little-endian machine each part is written most significant byte first.
            // Each part must fit its width to round-trip through ToDecimalLsn.
            var lsnBytes = new byte[10];
            lsnBytes[0] = lsnVlf[3];
            lsnBytes[1] = lsnVlf[2];
            lsnBytes[2] = lsnVlf[1];
            lsnBytes[3] = lsnVlf[0];
            lsnBytes[4] = lsnBloc[3];
            lsnBytes[5] = lsnBloc[2];
            lsnBytes[6] = lsnBloc[1];
            lsnBytes[7] = lsnBloc[0];
            lsnBytes[8] = lsnSlt[1];
            lsnBytes[9] = lsnSlt[0];

            return lsnBytes;
        }

        public static decimal ToDecimalLsn(this byte[] lsn)
        {
            var vlfSequenceNumber = new byte[4];
            var logBlockOffset = new byte[4];
            var slotNumber = new byte[2];

            vlfSequenceNumber[3] = lsn[0];
            vlfSequenceNumber[2] = lsn[1];
            vlfSequenceNumber[1] = lsn[2];
            vlfSequenceNumber[0] = lsn[3];
            logBlockOffset[3] = lsn[4];
            logBlockOffset[2] = lsn[5];
            logBlockOffset[1] = lsn[6];
            logBlockOffset[0] = lsn[7];
            slotNumber[1] = lsn[8];
            slotNumber[0] = lsn[9];

            // Reverses that layout and scales back: VLF × 10^15 plus offset × 100000 plus slot.
            // Needs at least ten bytes.
            decimal lsnDecimal = (decimal)BitConverter.ToUInt32(vlfSequenceNumber, 0) * 1000000000000000;
            lsnDecimal += BitConverter.ToUInt32(logBlockOffset, 0) * 100000L;
            lsnDecimal += BitConverter.ToUInt16(slotNumber, 0);

            return lsnDecimal;
        }
    }
}
