/*
 * Formats a long as a short string with a suffix for thousands (K), millions (M), billions (B),
 * trillions (T) and quadrillions (Q); one method keeps one decimal place and the other keeps two.
 */
using UnityEngine;

namespace ClickerCore
{
    public static class ExtensionMethods // See: https://msdn.microsoft.com/en-us/library/bb383977.aspx
    {
        /// <summary>
        /// Checks thresholds from largest to smallest, so the first match picks the suffix. The
        /// value is divided as a double, cast to float and printed with one decimal, so 1,560 gives
        /// "1.6 K". Anything below 1,000, negatives included, is printed as plain digits.
        /// </summary>
        public static string ToShortString(this long value) // See: https://msdn.microsoft.com/en-us/library/bb383974.aspx
        {
            if (value >= 1000000000000000)
                return ((float)(value / 1000000000000000.0)).ToString("F1") + " Q";

            if (value >= 1000000000000)
                return ((float)(value / 1000000000000.0)).ToString("F1") + " T";

            if (value >= 1000000000)
                return ((float)(value / 1000000000.0)).ToString("F1") + " B";

            if (value >= 1000000)
                return ((float)(value / 1000000.0)).ToString("F1") + " M";

            if (value >= 1000)
                return ((float)(value / 1000.0)).ToString("F1") + " K";

            return value.ToString();
        }

        public static string ToShortString2F(this long value) // See: https://msdn.microsoft.com/en-us/library/bb383974.aspx
        {
            if (value >= 1000000000000000)
                return ((float)(value / 1000000000000000.0)).ToString("F2") + " Q";

            if (value >= 1000000000000)
                return ((float)(value / 1000000000000.0)).ToString("F2") + " T";

            if (value >= 1000000000)
                return ((float)(value / 1000000000.0)).ToString("f2") + " B"; // ToString("f2") will round the number (12.349 bn = 12.35 bn), "0.xxx"

            if (value >= 1000000)
                return ((float)(value / 1000000.0)).ToString("F2") + " M";

            if (value >= 1000)
                return ((float)(value / 1000.0)).ToString("F2") + " K";

            return value.ToString();
        }
    }
}
