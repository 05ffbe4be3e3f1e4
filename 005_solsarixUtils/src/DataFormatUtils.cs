using System;
using System.Drawing;

namespace solsarix.Utils
{
    public static class ColorExtender
    {
        /// <summary>
        /// Converts a System.Drawing.Color to "#RRGGBB" format to use in a css file.
        /// </summary>
        /// <param name="c">The color to covert to a </param>
        /// <returns></returns>
        public static string ToHex(this System.Drawing.Color c)
        {
            // Alpha is dropped, e.g. R=255, G=128, B=0 gives "#FF8000".
            return String.Format("#{0:X2}{1:X2}{2:X2}", c.R, c.G, c.B);
        }

        /// <summary>
        /// This function will detect whether a color is dark or not.  This is required
        /// as some calculations require a difference foreground color depending on 
        /// depending of whether it is dark or not.
        /// </summary>
        /// <param name="c">The color to check.</param>
        /// <returns></returns>
        public static bool IsDark(this System.Drawing.Color c)
        {
            // Weighted brightness on a 0-255 scale. Pure red gives about 76 and counts as dark;
            // grey 180 gives 180 and does not.
            var luminance = (c.R * 0.299) + (c.G * 0.587) + (c.B * 0.114);
            return luminance < 180;
        }

        /// <summary>
        /// This function returns the distance between 2 colors.  This is in
        /// the range 0-765.
        /// 
        /// The 3 dimension calc is taken from here - 
        /// http://www.compuphase.com/cmetric.htm
        /// </summary>
        /// <param name="c1">The color to calculate the distance to.</param>
        /// <param name="c2">The color to calculate the distance to.</param>
        /// <returns></returns>
        public static double ColorDistance(this System.Drawing.Color c1, System.Drawing.Color c2)
        {
            long rmean = ((long)c1.R + (long)c2.R) / 2;
            long r = (long)c1.R - (long)c2.R;
            long g = (long)c1.G - (long)c2.G;
            long b = (long)c1.B - (long)c2.B;
            // The red and blue weights shift with the mean red, and >>8 divides by 256. Black
            // against white gives 162308 + 260100 + 162562 = 584970, whose square root is about
            // 764.8.
            return Math.Sqrt((((512 + rmean) * r * r) >> 8) + 4 * g * g + (((767 - rmean) * b * b) >> 8));
        }
    }

    public static class ColorHexExtender
    {
        public static string ToHex(this int c)
        {
            // FromArgb reads the int as 0xAARRGGBB, and alpha is dropped, so 0x336699 gives
            // "#336699".
            return ColorExtender.ToHex(Color.FromArgb(c));
        }
    }
}
